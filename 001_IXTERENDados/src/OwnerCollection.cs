/*
 * A configuration collection of OwnerElement entries, exposed by ProcSection as its "owner" child
 * and managed with add, remove and clear elements in XML. Items are keyed by the element's hash
 * code rather than by an attribute, so the class offers no removal by name, only by index.
 */
using System.Configuration;

namespace IXTEREN.Dados
{

    public class OwnerCollection : ConfigurationElementCollection
    {
        public OwnerCollection()
        {
            OwnerElement pItem = (OwnerElement)this.CreateNewElement();
        }

        public void Add(OwnerElement pItem)
        {
            this.BaseAdd(pItem);
        }

        public void Clear()
        {
            this.BaseClear();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new OwnerElement();
        }

        /// <summary>
        /// The key comes from GetHashCode, not from the owner attribute, so entries cannot be
        /// looked up by their owner text.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement elem)
        {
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

        public OwnerElement this[int index]
        {
            get
            {
                return (OwnerElement)this.BaseGet(index);
            }
            // Replaces the item at the index: it removes any existing element there, then inserts
            // the new one at the same position.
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
