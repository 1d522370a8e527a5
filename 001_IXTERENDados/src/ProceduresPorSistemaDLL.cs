using System;
using System.Text.RegularExpressions;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Holds the procedures of one dll together with its aliases, prefix and installation list.
    /// </summary>
    public class ProceduresPorSistemaDLL
    {
        ArrayProcedures listaProcedures;

        public ProceduresPorSistemaDLL()
        {
            this.listaProcedures = new ArrayProcedures();
        }
        public ProceduresPorSistemaDLL(string[] udls)
        {
            this.listaProcedures = new ArrayProcedures();
            this.Udls = udls;
        }

        public ProceduresPorSistemaDLL(string[] udls, string dll) : this(udls)
        {
            this.Dll = dll;
        }

        public ProceduresPorSistemaDLL(string pPrefixo, string[] pUdl, string pDll) : this()
        {
            this.Udls = pUdl;
            this.Dll = pDll;
            this.Prefixo = pPrefixo;
            // Splitting an empty string yields one empty element, so Inst is never null or
            // zero-length here.
            this.Inst = string.Empty.Split(';');

        }

        public ProceduresPorSistemaDLL(string pPrefixo, string[] pUdl, string pDll, string pInst) : this()
        {
            this.Udls = pUdl;
            this.Dll = pDll;
            this.Prefixo = pPrefixo;
            // Installations come as a semicolon list, for example "A;B" giving two entries; a null
            // pInst throws.
            this.Inst = pInst.Split(';');
        }

        /// <summary>
        /// Propriedade que retorna a lista de vinculo de procedimentos.
        /// </summary>
        public ArrayProcedures ListaProcedures
        {
            get { return listaProcedures; }
        }

        public string Dll { get; set; }

        public string Prefixo { get; set; }

        public string[] Udls { get; set; }

        public string[] Inst { get; set; }

        /// <summary>
        /// Captures the word after "Catalog=" up to the semicolon; a value without a trailing
        /// semicolon does not match.
        /// </summary>
        private static Regex regPegaDB = new Regex(@"Catalog\s*=\s*(?<db>\w*)\s*;", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        ///     Procura a string da conexão de acordo com o udl informado como parametro
        ///     e em seguida pega apenas o nome do banco de dados.
        /// </summary>
        /// <param name="pUDL">Udl para acha a conexão de banco</param>
        /// <param name="pInstalacao">Instalacao da udl informado caso não tenha definido retorna o ownar.</param>
        /// <returns>Nome do banco de dados.</returns>
        public string pegaNomeDB(string pUDL, string pInstalacao)
        {
            string strConnBanco = FactoryDados.CreateDadosParaLogin(pUDL, pInstalacao).StringConexao();
            // When the pattern fails the group value is empty, so an empty database name is
            // returned instead of an error.
            return regPegaDB.Match(strConnBanco).Groups["db"].Value;
        }

        /// <summary>
        /// Retorna o nome do "owner" cadastrado no .config para uma determinada instalação
        /// </summary>
        /// <param name="pUDL">Udl referente ao ambiente</param>
        /// <param name="pInstalacao">Instalacao da udl informado caso não tenha definido retorna o ownar.</param>
        /// <returns>Nome do "owner" cadastrado no .config</returns>
        public string pegaNomeOwner(string pUDL, string pInstalacao)
        {
            string Retorno = string.Empty;
            try
            {
                // The installation is looked up twice; both lookups must agree for Owner to be
                // read.
                if (Instalacoes.Ambientes(pInstalacao, pUDL) != null)
                    Retorno = Instalacoes.Ambientes(pInstalacao, pUDL).Owner;
                // "dbo" is the fallback both for a blank owner and for any exception.
                if (Retorno == string.Empty) Retorno = "dbo";

            }            
            catch (Exception)
            {
                Retorno = "dbo";
            }
            return Retorno;
        }

        /// <summary>
        /// Retorna o nome do "owner" e "linkedServer" cadastrados no .config para uma determinada instalação.
        /// </summary>
        /// <param name="pUDL">Udl referente ao ambiente</param>
        /// <param name="pInstalacao">Instalacao da udl informado caso não tenha definido retorna o ownar.</param>
        /// <returns>Nome do "owner" cadastrado no .config</returns>
        public string pegaNomeOwner(string pUDL, string pInstalacao, out string pLinkedServer)
        {
            string Retorno = string.Empty;
            try
            {
                Instalacao i = Instalacoes.Ambientes(pInstalacao, pUDL);
                if (i != null)
                  Retorno = i.Owner;
                
                if (Retorno == string.Empty)
                    Retorno = "dbo";

                // When no installation is found, i is null, this throws, and the catch returns
                // "dbo" with an empty linked server.
                pLinkedServer = i.LinkedServer;

            }
            catch (Exception)
            {
                Retorno = "dbo";
                pLinkedServer = string.Empty;
            }
            return Retorno;
        }

        /// <summary>
        /// Método que retorna uma string a partir do array de procedimento contidos na instância da classe.
        /// </summary>
        /// <returns>Retorna uma string com os scripts de procedimentos contidos na classe.</returns>
        public System.Text.StringBuilder Scripts(bool pSomenteDiferenca, string pUdl, string pInstalacao)
        {
            //ordena os procedimentos.
            this.ListaProcedures.Sort();
            return this.ListaProcedures.Scripts(pSomenteDiferenca, pUdl, pInstalacao);
        }

        /// <summary>
        /// Método que retorna uma string de apresentação da classe.
        /// </summary>
        /// <returns>Retorna uma string contendo o nome do sistema da Dll e o nome da Dll.</returns>
        public override string ToString()
        {
            // Throws if Udls is null; a null Dll is left out.
            String strRetorno = string.Join(";", this.Udls);
            if (this.Dll != null)
            {
                strRetorno = strRetorno + "; " + this.Dll;
            }
            return strRetorno;
        }

        /// <summary>
        /// Método que retorna uma string a partir do array de Udls contidas na instância da classe.
        /// </summary>
        /// <returns>Retorna uma string com as Udls contidas na classe.</returns>
        public string UdlsToString()
        {
            string sRetorno = string.Empty;
            // Every alias is followed by ";", so the result ends with a separator, for example
            // "A;B;".
            foreach (string s in this.Udls)
            {
                sRetorno += s + ";";
            }
            return sRetorno;
        }
    }
}
