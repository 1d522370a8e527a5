/*
 * A configuration collection of ProcElement entries, exposed by ProcSection as its "proc" child
 * and edited with add, remove and clear XML elements. Like OwnerCollection, it keys items by the
 * element's hash code, so it supports removal by index only.
 */
using System.Configuration;

namespace IXTEREN.Dados
{
    public class ProcCollection : ConfigurationElementCollection
    {

        public ProcCollection()
        {
            ProcElement pItem = (ProcElement)this.CreateNewElement();
        }

        public void Add(ProcElement pItem)
        {            
            this.BaseAdd(pItem);
        }

        public void Clear()
        {
            this.BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ProcElement();
        }

         protected override object GetElementKey(ConfigurationElement elem)
        {
            // The key is the element's hash code rather than its pref, udl or dll attribute, so
            // entries are never looked up by name.
            return elem.GetHashCode();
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

        public ProcElement this[int index]
        {
            get
            {
                return (ProcElement)this.BaseGet(index);
            }
            // Replaces the item at the index: it removes the existing element, then inserts the
            // new one at the same position, which keeps the order of the items.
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
