/*
 * A single "owner" configuration entry that holds one required owner attribute; the second
 * constructor sets it directly when built in code.
 */
using System.Configuration;

namespace IXTEREN.Dados
{
    public class OwnerElement : ConfigurationElement
    {
        public OwnerElement()
        {
        }

        public OwnerElement(string pOwner)
        {
            this.Owner = pOwner;
        }

        [ConfigurationProperty("owner", IsRequired = true)]
        public string Owner
        {
            get
            {
                // The stored value is returned through ToString.
                return this["owner"].ToString();
            }
            set
            {
                this["owner"] = value;
            }
        }
    }
}
