/*
 * Resolves named database commands against a shared, lazily loaded list of access rules and builds
 * the error texts used when a lookup or execution fails. DocConfig loads the list once into
 * CriarProc.ListaRegraAcesso. DevolverParameterXML then searches that list first by command plus
 * this instance's alias, and by command alone if that finds nothing, and it checks how many values
 * were supplied. The message helpers and type converters serve subclasses that run the matched
 * rule.
 */
using IXTEREN.Dados.Infraestrutura;
using IXTEREN.Util;
using System;
using System.Data;
using System.Xml.Serialization;

namespace IXTEREN.Dados
{
    public class DALDadosRegraAcesso
    {
        /// <summary>
        /// One lock is shared by every instance, because the rule list it guards is a single static
        /// cache.
        /// </summary>
        static private Object objetoSinc = new object();
        String sAlias;
        String sAliasAux;

        public DALDadosRegraAcesso(String pAlias)
        {
            this.sAlias = pAlias;
            // Rule lookups compare against this suffixed form, so alias "ABC" is searched as
            // "ABC;".
            this.sAliasAux = pAlias + ";";
        }

        /// <summary>
        /// Each message helper uses the format that also names the installation only when
        /// Ambiente.CodigoAmbienteBD() returns a non-empty code. Otherwise it uses the alias-only
        /// format.
        /// </summary>
        protected String NaoDisponivelNasRegrasDeAcesso(String pComando)
        {
            if (String.IsNullOrEmpty(Ambiente.CodigoAmbienteBD()))
                return string.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_INDISPONIVEL_ALIAS, pComando, this.sAlias);
            else
                return string.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_INDISPONIVEL_ALIAS_INSTALACAO, pComando, this.sAlias, Ambiente.CodigoAmbienteBD());
        }

        protected String ComandoInvalido(String pComando)
        {
            return String.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_COMANDO_INVALIDO, pComando);
        }

        protected String FalhaNaExecucaoComando(String pComando, String msgOriginal)
        {
            // The original error text is placed after a line break so that it follows the
            // localized prefix on its own line.
            if (String.IsNullOrEmpty(Ambiente.CodigoAmbienteBD()))
                return string.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_FALHA_ALIAS, pComando, this.sAlias, System.Environment.NewLine + msgOriginal);
            else
                return string.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_FALHA_ALIAS_INSTALACAO, pComando, this.sAlias, Ambiente.CodigoAmbienteBD(), System.Environment.NewLine + msgOriginal);
        }

        protected String FalhaNaExecucaoScript(String msgOriginal)
        {
            if (String.IsNullOrEmpty(Ambiente.CodigoAmbienteBD()))
                return string.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_SCRIPT_ALIAS, this.sAlias, System.Environment.NewLine + msgOriginal);
            else
                return string.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_SCRIPT_ALIAS_INSTALACAO, this.sAlias, Ambiente.CodigoAmbienteBD(), System.Environment.NewLine + msgOriginal);
        }

        /// <summary>
        /// Matching is exact and case-sensitive. "Guid" maps to Guid, but "guid", like any
        /// unrecognized name or null, falls through to String.
        /// </summary>
        protected DbType StrToDbType(String pValue)
        {
            if (pValue == "string")
                return DbType.String;
            else if (pValue == "int")
                return DbType.Int32;
            else if (pValue == "int64")
                return DbType.Int64;
            else if (pValue == "datetime")
                return DbType.DateTime;
            else if (pValue == "bool" || pValue == "boolean")
                return DbType.Boolean;
            else if (pValue == "Guid")
                return DbType.Guid;
            else if (pValue == "double")
                return DbType.Double;
            else if (pValue == "binary")
                return DbType.Binary;

            return DbType.String;
        }

        /// <summary>
        /// Any value other than "output" yields Input, including null, empty or "input". Only
        /// "output" gives InputOutput.
        /// </summary>
        protected ParameterDirection StrToParamDirection(String pValue)
        {
            if ((pValue == "input") || (pValue != "output"))
                return ParameterDirection.Input;

            return ParameterDirection.InputOutput;
        }

        protected Regra DevolverParameterXML(String pCmd, object[] pValor, string pDiretorio = "")
        {
            int i;
            RegraAcessoLista ListaConfig = this.DocConfig(pDiretorio);
            // The alias-specific search uses the full order of ID and then alias, so a rule tied
            // to this alias is picked over a generic rule with the same ID.
            i = ListaConfig.BuscarIndex(pCmd, this.sAliasAux);

            if (i < 0)
                i = ListaConfig.BuscarIndex(pCmd);

            // Counts must match exactly. Two declared parameters with three values supplied throws
            // PARAMETROINVALIDO.
            if (ListaConfig[i].Parametros.Count != pValor.Length)
            {
                throw new Exception(JDErro.DesErro(JDErro.PARAMETROINVALIDO, string.Format(App_GlobalResources.GlobalDados.ERRO_REGRAACESSO_PARAMETROS_INVALIDOS, pCmd, ListaConfig[i].Parametros.Count.ToString(), pValor.Length.ToString())));
            }
            return ListaConfig[i];
        }

        protected RegraAcessoLista DocConfig(string pDiretorio = "")
        {
            // When no directory is given, the AppDomain value JDSQL_BASE_PATH is used if it is
            // present.
            if (string.IsNullOrEmpty(pDiretorio))
            {
                Object oPath = AppDomain.CurrentDomain.GetData("JDSQL_BASE_PATH");

                if (oPath != null)
                    pDiretorio = oPath.ToString();
            }

            FactoryDados.Logger.Trace("DALDadosRegraAcesso.DocConfig - Início - Dir {Dir}", pDiretorio);

            // This is a double-checked load. The unlocked read serves the common case, and the
            // second check under the lock stops two threads from both loading the rules. Once the
            // list is loaded, later calls ignore pDiretorio.
            if (CriarProc.ListaRegraAcesso != null)
                return CriarProc.ListaRegraAcesso;

            lock (objetoSinc)
            {
                if (CriarProc.ListaRegraAcesso != null)
                    return CriarProc.ListaRegraAcesso;

                CriarProc.GerarRegraAcessoXML(pDiretorio);
                return CriarProc.ListaRegraAcesso;
            }
        }

        protected bool comandoValido(string pCmd)
        {
            // The prefix test ignores case, so "jd_x" passes. Strings shorter than three
            // characters, such as "JD", fail.
            return pCmd.Length >= 3 && pCmd.Substring(0, 3).ToUpper() == "JD_";
        }

        protected bool comandoValidoXML(string pCmd)
        {
            // This uses the default directory. An empty rule list rejects every command.
            RegraAcessoLista ListaConfig = this.DocConfig();

            if (ListaConfig.Count == 0)
                return false;

            if (ListaConfig.BuscarIndex(pCmd) < 0)
                return false;

            return true;
        }
    }
}
