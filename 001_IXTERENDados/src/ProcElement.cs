/*
 * A single "proc" configuration entry. It needs the pref and udl attributes and can also carry dll
 * and inst. The constructors let code build entries with or without a dll, and Inst reads as an
 * empty string when it is absent.
 */
using System.Configuration;

namespace IXTEREN.Dados
{
    public class ProcElement : ConfigurationElement
    {
        public ProcElement()
        {
        }

        public ProcElement(string pref, string udl)
        {
            this.Pref = pref;
            this.Udl = udl;
        }

        public ProcElement(string pref, string udl, string dll) : this(pref, udl)
        {
            this.Dll = dll;
        }

        /// <summary>
        /// Optional, but the getter still calls ToString on the stored value.
        /// </summary>
        [ConfigurationProperty("dll", IsRequired = false)]
        public string Dll
        {
            get
            {
                return this["dll"].ToString();
            }
            set
            {
                this["dll"] = value;
            }
        }

        [ConfigurationProperty("inst", IsRequired = false)]
        public string Inst
        {
            // Unlike the other getters, this one guards against a missing value and returns
            // string.Empty instead of calling ToString on null.
            get
            {
                if (this["inst"] == null)
                    return string.Empty;
                return this["inst"].ToString();
            }
            set
            {
                this["inst"] = value;
            }
        }

        /// <summary>
        /// Required, together with udl: every proc entry must name both of them.
        /// </summary>
        [ConfigurationProperty("pref", IsRequired = true)]
        public string Pref
        {
            get
            {
                return this["pref"].ToString();
            }
            set
            {
                this["pref"] = value;
            }
        }

        [ConfigurationProperty("udl", IsRequired = true)]
        public string Udl
        {
            get
            {
                return this["udl"].ToString();
            }
            set
            {
                this["udl"] = value;
            }
        }
    }
}
