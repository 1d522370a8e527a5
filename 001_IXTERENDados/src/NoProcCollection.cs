/*
 * A configuration collection of NoProcElement entries, keyed by each entry's dll attribute.
 * Because the collection type is AddRemoveClearMap, the configuration XML can use add, remove and
 * clear elements for it. ProcSection exposes it as its "noproc" child.
 */
using System.Configuration;

namespace IXTEREN.Dados
{
    public class NoProcCollection : ConfigurationElementCollection
    {
        public NoProcCollection()
        {
            NoProcElement pItem = (NoProcElement)this.CreateNewElement();            
        }

        public void Add(NoProcElement pItem)
        {
            this.BaseAdd(pItem);
        }

        public void Clear()
        {
            this.BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new NoProcElement();
        }

        /// <summary>
        /// The key is the element's Dll string, so Remove(name) expects a dll value, not a position
        /// or another attribute.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return (element as NoProcElement).Dll;
        }

        public void Remove(string name)
        {
            this.BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            this.BaseRemoveAt(index);
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        public NoProcElement this[int index]
        {
            get
            {
                return (NoProcElement)this.BaseGet(index);
            }
            // The setter replaces in place: it removes whatever occupies the index, then inserts
            // the new element at that same index, so the other items keep their order.
            set
            {
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }
                this.BaseAdd(index, value);
            }
        }
    }
}
