/*
 * Holds database connection settings for each installation in a static cache keyed by installation
 * code plus alias, and normalizes installation codes before lookup. Ambientes reads the cache and
 * uses the environment's code from Ambiente.CodigoAmbienteBD() when no code is passed. These
 * methods never add entries, and LimpaCacheInstalacao empties the cache.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Connection settings for one installation and alias: server, database, credentials, owner,
    /// linked server and SQL version.
    /// </summary>
    public class Instalacao
    {
        string codigoAmbiente;
        string alias;
        string descricao;
        string servidor;
        string baseDados;
        string usuario;
        string senha;
        string owner;
        string linkedServer;
        VersaoSql versaoSQL;

        public string CodigoAmbiente
        {
            get { return codigoAmbiente; }
            set { codigoAmbiente = value; }
        }
        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }
        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
        public string Servidor
        {
            get { return servidor; }
            set { servidor = value; }
        }
        public string BaseDados
        {
            get { return baseDados; }
            set { baseDados = value; }
        }
        public string Usuario
        {
            get { return usuario; }
            set { usuario = value; }
        }
        public string Senha
        {
            get { return senha; }
            set { senha = value; }
        }
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        public string LinkedServer
        {
            get { return linkedServer; }
            set { linkedServer = value; }
        }
        public VersaoSql VersaoSQL
        {
            get { return versaoSQL; }
            set { versaoSQL = value; }
        }
    }

    public static class Instalacoes
    {
        /// <summary>
        /// Keys are the adjusted code followed by the alias. For example, "4" and "ABC" give
        /// "4ABC".
        /// </summary>
        public static Dictionary<String, Instalacao> DadosAmbiente;

        /// <summary>
        /// Trims the code and drops leading zeros only when the whole code parses as an integer. "
        /// 004 " becomes "4", while "0AB" stays "0AB". Null or empty input is returned unchanged.
        /// </summary>
        internal static string AjustarCodigoInstalacao(String pCodigoInstalacao)
        {
            if (!String.IsNullOrEmpty(pCodigoInstalacao))
            {
                pCodigoInstalacao = pCodigoInstalacao.Trim();

                int iCodInstalacao;
                // Tratamento para instalações com 0 a esquerda, ou seja o codigo 004 vira 4
                if (pCodigoInstalacao.StartsWith("0") && Int32.TryParse(pCodigoInstalacao, out iCodInstalacao))
                    pCodigoInstalacao = iCodInstalacao.ToString();
            }

            return pCodigoInstalacao;
        }

        public static Boolean ExisteInstalacaoAmbienteConfigurado(String pCodigoInstalacao)
        {
            // Only an exact empty string is replaced by the environment code. Null is kept as it
            // is and yields false.
            if (pCodigoInstalacao == string.Empty)
                pCodigoInstalacao = Ambiente.CodigoAmbienteBD();

            // sendo empty é pq não tem instalação...
            return !String.IsNullOrEmpty(pCodigoInstalacao);
        }

        public static Instalacao Ambientes(String pCodigoInstalacao, String pAlias)
        {
            // Both branches normalize the code, so callers passing "004" and "4" reach the same
            // entry. If both codes are null, the key is just the alias.
            pCodigoInstalacao = (!String.IsNullOrEmpty(pCodigoInstalacao) ? AjustarCodigoInstalacao(pCodigoInstalacao) : AjustarCodigoInstalacao(Ambiente.CodigoAmbienteBD()));

            if (DadosAmbiente == null)
                DadosAmbiente = new Dictionary<String, Instalacao> { };

            if (DadosAmbiente.ContainsKey(pCodigoInstalacao + pAlias))
                return DadosAmbiente[pCodigoInstalacao + pAlias];
            else
                return null;
        }

        public static void LimpaCacheInstalacao()
        {
            // Clears the dictionary in place, so the same instance stays available for later
            // additions.
            if (DadosAmbiente != null)
                DadosAmbiente.Clear();
        }
    }
}
