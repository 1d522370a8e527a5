/*
 * Holds one procedure group described in code rather than in configuration: a prefix, an array of
 * EnumAlias values, a dll name and an installations string. All three constructors go through
 * InicializaClasse, which leaves Dll and Instalacoes as empty strings when the caller omits them.
 * UdlsArrayString turns the alias array into plain strings for consumers that expect string UDL
 * names.
 */
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Dados
{
    public class ProcDLL
    {
        private string _Dll;
        private string _Instalacoes;
        private EnumSigla _Prefixo;
        private EnumAlias[] _Udl;

        public ProcDLL(EnumSigla pPrefixo, EnumAlias[] pUdl)
        {
            InicializaClasse(pPrefixo, pUdl, string.Empty, string.Empty);
        }        

        public ProcDLL(EnumSigla pPrefixo, EnumAlias[] pUdl, string pDll)
        {
            InicializaClasse(pPrefixo, pUdl, pDll, string.Empty);
        }

        public ProcDLL(EnumSigla pPrefixo, EnumAlias[] pUdl, string pDll, string pInstalacoes)
        {
            InicializaClasse(pPrefixo, pUdl, pDll, pInstalacoes);
        }

        /// <summary>
        /// Every constructor funnels through here so that all four fields are set by the same path.
        /// </summary>
        private void InicializaClasse(EnumSigla pPrefixo, EnumAlias[] pUdl, string pDll, string pInstalacoes)
        {
            this.Udls = pUdl;
            this.Prefixo = pPrefixo;
            this.Dll = pDll;
            this.Instalacoes = pInstalacoes;
        }

        public string Dll
        {
            get { return _Dll; }
            set { _Dll = value; }
        }

        public string Instalacoes
        {
            get { return _Instalacoes; }
            set { _Instalacoes = value; }
            
        }

        public EnumSigla Prefixo
        {
            get { return _Prefixo; }
            set { _Prefixo = value; }
        }
        
        public EnumAlias[] Udls
        {   get { return _Udl; }
            set { _Udl = value; }
        }

        /// <summary>
        /// Builds a new array on every read by converting each EnumAlias through ToDefaultValue,
        /// keeping the order of the aliases. If Udls was set to null, the foreach throws a
        /// NullReferenceException.
        /// </summary>
        public string[] UdlsArrayString
        {
            get 
            {
                List<string> l = new List<string>();
                foreach (EnumAlias ea in _Udl)
                {
                    l.Add(ea.ToDefaultValue());
                }
                return l.ToArray();
            }
        }
    }
}
