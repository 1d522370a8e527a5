/*
 * The configuration section that groups the three collections: noproc entries keyed by dll, owner
 * entries and proc entries. Each one is read from its named child element. None of them is marked
 * as the default collection, so each must appear under its own tag.
 */
using System.Configuration;

namespace IXTEREN.Dados
{
    public class ProcSection : ConfigurationSection
    {
        [ConfigurationProperty("noproc", IsDefaultCollection = false)]
        public NoProcCollection NoProc => (NoProcCollection)base["noproc"];

        [ConfigurationProperty("owner", IsDefaultCollection = false, IsRequired = false)]
        public OwnerCollection Owner => (OwnerCollection)base["owner"];

        [ConfigurationProperty("proc", IsDefaultCollection = false)]
        public ProcCollection Proc => (ProcCollection)base["proc"];
    }
}
