/*
 * A single "noproc" configuration entry that carries only a required dll attribute, which
 * NoProcCollection uses as its key.
 */
using System.Configuration;

namespace IXTEREN.Dados
{
    public class NoProcElement : ConfigurationElement
    {
        public NoProcElement()
        {
        }

        public NoProcElement(string dll)
        {
            this.Dll = dll;
        }

        [ConfigurationProperty("dll", IsRequired = true)]
        public string Dll
        {
            get
            {
                // The value is read through ToString, so it always comes back as a string whatever
                // was stored.
                return this["dll"].ToString();
            }
            set
            {
                this["dll"] = value;
            }
        }
    }
}
