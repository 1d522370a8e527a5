/*
 * Static helpers that find the configuration file, read access settings and query an alias's
 * catalog. The config file path is stored once, taken from the AppDomain key APP_CONFIG_FILE or
 * given explicitly; later attempts to set it leave it unchanged. DirConfig uses that path to find
 * the udl directory: it reads DiretorioUdls from an appsettings JSON file, or else falls back to
 * UtilWebConfig. Access settings come from ManagerAppSettings with defaults, and
 * TpRecuperacaoUsuarioDB also looks in acesso.ini files and caches what it finds. The table and
 * column queries open an IDALDados through FactoryDados and use legacy catalog names when the
 * server version is below 5.
 */
using IXTEREN.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.IO;

namespace IXTEREN.Dados
{
    public class Ambiente
    {
        public const string NOME_ARQUIVO_INI_ACESSO = "ACESSO.ini";
        public static string SistemaPadrao = "BPOBACKEND";
        public const string PARAMETRO_TIPO_DE_ACESSO_BASE = "TPACESSODB";
        public const string PARAMETRO_RECUPERACAO_PARAMETROS_BASE = "TPPARAMDB";
        public const string PARAMETRO_MODELO_ACESSO_BASE = "MODACESSODB";
        public const string PARAMETRO_CODIGO_INSTALACAO = "CODAMBIENTE";
        public const string PARAMETRO_DIRETORIO_DA_UDL = "DiretorioUdls";

        public static tpCliDB tpcliac = tpCliDB.SQL;
        /// <summary>
        /// Cache for TpRecuperacaoUsuarioDB; an empty value counts as not loaded, so the lookup
        /// runs again on each call until it finds something.
        /// </summary>
        private static string tppesdb = null;
        /// <summary>
        /// Cached DiretorioUdls value from the JSON config; an empty value again means not loaded.
        /// </summary>
        private static string udlDir = null;
        /// <summary>
        /// The first non-empty value set by either SetaArquivoConfig overload is kept for the
        /// process; later calls return without changing it.
        /// </summary>
        private static string configFile = null;

        public static void SetaArquivoConfig()
        {
            if (!string.IsNullOrEmpty(configFile))
            {
                FactoryDados.Logger.Trace("Arquivo config já inicializado ao tentar realizar definicao implicita {ConfigFile}", configFile);
                return;
            }
            object theConfigFile = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE");
            // When the AppDomain key is not set, configFile stays null and the next call tries
            // again.
            if (theConfigFile != null)
            {
                configFile = Convert.ToString(theConfigFile);
                FactoryDados.Logger.Trace("Arquivo config inicializado por definição implicita {ConfigFile}", configFile);
            }
        }

        public static void SetaArquivoConfig(string arquivoConfig)
        {
            if (!string.IsNullOrEmpty(configFile))
            {
                FactoryDados.Logger.Trace("Arquivo config já inicializado ao tentar realizar definição explicita {ConfigFile}", configFile);
                return;
            }
            // Also writes the AppDomain key, so code that reads APP_CONFIG_FILE sees the same
            // path.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", arquivoConfig);
            configFile = arquivoConfig;
            FactoryDados.Logger.Trace("Arquivo config inicializado por definição explicita {ConfigFile}", configFile);
        }

        /// <summary>
        /// For an "appsettings*.json" config, this returns the DiretorioUdls value itself, and only
        /// when Directory.Exists is true for that path. Otherwise it returns the directory part of the
        /// path that UtilWebConfig gives back, or empty.
        /// </summary>
        public static string DirConfig
        {
            get
            {
                SetaArquivoConfig();
                // Requires configFile to be set by now, because with null Path.GetFileName returns
                // null and StartsWith throws. Example: "appsettings.Development.json" takes the
                // JSON route, while "web.config" goes to the fallback below.
                if (Path.GetFileName(configFile).StartsWith("appsettings") && configFile.EndsWith(".json"))
                {
                    // The directory from JSON is used only if it exists on disk; otherwise the
                    // UtilWebConfig fallback is tried.
                    string jsonConfigUDLPath = GetUDLPath(configFile);
                    if (!string.IsNullOrEmpty(jsonConfigUDLPath) && Directory.Exists(jsonConfigUDLPath))
                    {
                        return jsonConfigUDLPath;
                    }
                }

                string diretorio = UtilWebConfig.RetornarDiretorioAppSettingsWebConfig(configFile);
                if (string.IsNullOrEmpty(diretorio))
                {
                    return string.Empty;
                }

                // Returns the folder of the returned path; for example a\b\file.config gives a\b.
                return Path.GetDirectoryName(diretorio);
            }
        }

        private static string GetUDLPath(string configFile)
        {
            if (!string.IsNullOrEmpty(udlDir))
            {
                FactoryDados.Logger.Trace("Diretorio udl já inicializado, retornando {UdlDir}", udlDir);
                return udlDir;
            }

            FactoryDados.Logger.Trace("Diretorio udl não inicializado, buscando em {ConfigFile}", configFile);
            // Reads and parses the whole file, but TryGetValue matches only the exact top-level
            // key DiretorioUdls; nested sections are not searched.
            string jsonContent = File.ReadAllText(configFile);
            if (JObject.Parse(jsonContent).TryGetValue(PARAMETRO_DIRETORIO_DA_UDL, out JToken udlPath))
            {
                udlDir = udlPath.ToObject<string>();
                FactoryDados.Logger.Trace("Encontrou diretorio udl {UdlDir}", udlDir);
                return udlDir;
            }

            FactoryDados.Logger.Warn("Não encontrou diretorio udl {UdlDir}", udlDir);
            return string.Empty;
        }

        public static string ModeloAcessoDB()
        {
            string modeloAcesso = ManagerAppSettings.GetValue(PARAMETRO_MODELO_ACESSO_BASE);
            // A missing or empty setting defaults to DIRETO, and TpParametrosBaseServidorDB below
            // defaults to UDL in the same way.
            if (string.IsNullOrEmpty(modeloAcesso))
            {
                modeloAcesso = "DIRETO";
            }

            return modeloAcesso;
        }

        public static string TpParametrosBaseServidorDB()
        {
            string tpParamDB = ManagerAppSettings.GetValue(PARAMETRO_RECUPERACAO_PARAMETROS_BASE);
            if (string.IsNullOrEmpty(tpParamDB))
            {
                tpParamDB = "UDL";
            }

            return tpParamDB;
        }

        [Obsolete("Retorna sempre vazio")]
        public static string CodigoAmbienteBD()
        {
            return string.Empty;
        }

        public static string TpRecuperacaoUsuarioDB()
        {
            if (string.IsNullOrEmpty(tppesdb))
            {
                // Lookup order: the TPACESSODB app setting; otherwise acesso.ini in the current
                // directory, then in the DiretorioUdls directory, and otherwise in DirConfig.
                string tpPesq = ManagerAppSettings.GetValue(PARAMETRO_TIPO_DE_ACESSO_BASE);
                if (string.IsNullOrEmpty(tpPesq))
                {
                    tppesdb = string.Empty;
                    string arquivoAcessoINI = Path.Combine(Arquivos.GetCorrenteDirectory(), "acesso.ini");

                    if (!File.Exists(arquivoAcessoINI))
                    {
                        string diretorioUdlDir = ManagerAppSettings.GetValue(PARAMETRO_DIRETORIO_DA_UDL);
                        if (!string.IsNullOrEmpty(diretorioUdlDir))
                        {
                            // Once DiretorioUdls is set, DirConfig is not consulted, even if no
                            // acesso.ini exists in that folder.
                            arquivoAcessoINI = Path.Combine(diretorioUdlDir, "acesso.ini");
                        }
                        else
                        {
                            // When DirConfig is empty, Path.Combine gives just "acesso.ini", which
                            // resolves against the process working directory.
                            string arquivoinipastacore = Path.Combine(DirConfig, "acesso.ini");
                            if (File.Exists(arquivoinipastacore))
                            {
                                arquivoAcessoINI = arquivoinipastacore;
                            }
                        }
                    }

                    if (File.Exists(arquivoAcessoINI))
                    {
                        // Reads key TPACESSODB from section ACESSO and caches whatever LerChave
                        // returns; if no file is found, tppesdb stays empty.
                        tppesdb = new Ini(arquivoAcessoINI).LerChave("ACESSO", PARAMETRO_TIPO_DE_ACESSO_BASE);
                    }
                }
                else
                {
                    tppesdb = tpPesq;
                }
            }

            return tppesdb;
        }

        /// <summary>
        /// Limpar arquivos em cache de geração de  alias
        /// </summary>
        public static void LimpaCacheInstalacao()
        {
            Instalacoes.LimpaCacheInstalacao();
        }

        /// <summary>
        /// Obter as colunas de uma determinada tabela.
        /// </summary>
        /// <param name="pAlias">Nome alias</param>
        /// <param name="pTabela">Nome da tabela</param>
        public static DataSet RetornaColunasDeUmaTabela(string pAlias, string pTabela)
        {
            // Passes an empty installation code to the three-argument overload; the other
            // single-alias overloads below do the same.
            return RetornaColunasDeUmaTabela(string.Empty, pAlias, pTabela);
        }

        /// <summary>
        /// Obter as colunas de uma determinada tabela.
        /// </summary>
        /// <param name="pCodInstalacao">Código do ambiente</param>
        /// <param name="pAlias">Nome alias</param>
        /// <param name="pTabela">Nome da tabela</param>
        public static DataSet RetornaColunasDeUmaTabela(string pCodInstalacao, string pAlias, string pTabela)
        {
            IDALDados dalDados = FactoryDados.CreateDALDados(pAlias, pCodInstalacao);
            int sqlVersao = Convert.ToInt32(dalDados.ObterVersaoSQL());
            // The table name is put into the SQL text with its single quotes doubled, so O'X
            // becomes 'O''X'. A null name searches for an empty name.
            string sqlBuscaTable = "select C.NAME as COLUNAS from SYS.OBJECTS as O inner join SYS.COLUMNS as C ON O.OBJECT_ID = C.OBJECT_ID where\tO.NAME = '" + (pTabela ?? string.Empty).Replace("'", "''") + "' order by C.NAME";

            if (sqlVersao < 5)
            {
                // Below version 5, sysobjects/syscolumns and their ID column are used instead;
                // this query has no type filter to rewrite.
                sqlBuscaTable = sqlBuscaTable.Replace("SYS.OBJECTS", "SYSOBJECTS").Replace("SYS.COLUMNS", "SYSCOLUMNS").Replace(".OBJECT_ID", ".ID");
            }
            // Returns one row per column, in a COLUNAS field, ordered by column name.
            return dalDados.GetDataSet("JD_Consulta", sqlBuscaTable);
        }

        /// <summary>
        /// Obter as tabelas de um determinada Alias.
        /// </summary>
        /// <param name="pAlias">Nome Alias</param>
        public static DataSet RetornaTabelasDoAlias(string pAlias)
        {
            return RetornaTabelasDoAlias(string.Empty, pAlias);
        }

        /// <summary>
        /// Obter as tabelas de um determinada Alias.
        /// </summary>
        /// <param name="pCodInstalacao">Código do ambiente</param>
        /// <param name="pAlias">Nome Alias</param>
        public static DataSet RetornaTabelasDoAlias(string pCodInstalacao, string pAlias)
        {
            IDALDados dalDados = FactoryDados.CreateDALDados(pAlias, pCodInstalacao);
            int sqlVersao = Convert.ToInt32(dalDados.ObterVersaoSQL());
            // O.TYPE = 'U' limits the result to user tables; in the legacy catalog the same code
            // is read from XTYPE.
            string sqlBuscaTable = "select O.NAME as TABELA from SYS.OBJECTS as O where O.TYPE = 'U' order by O.NAME";

            if (sqlVersao < 5)
            {
                sqlBuscaTable = sqlBuscaTable.Replace("SYS.OBJECTS", "SYSOBJECTS").Replace(".TYPE", ".XTYPE");
            }

            return dalDados.GetDataSet("JD_Consulta", sqlBuscaTable);
        }

        /// <summary>
        /// Obter tabelas e colunas de um determinado Alias.
        /// </summary>
        /// <param name="pAlias">Nome Alias</param>
        public static DataSet RetornaTabelasEColunasDeUmAlias(string pAlias)
        {
            return RetornaTabelasEColunasDeUmAlias(string.Empty, pAlias);
        }

        /// <summary>
        /// Obter tabelas e colunas de um determinado Alias.
        /// </summary>
        /// <param name="pCodInstalacao">Código do ambiente</param>
        /// <param name="pAlias">Nome Alias</param>
        public static DataSet RetornaTabelasEColunasDeUmAlias(string pCodInstalacao, string pAlias)
        {
            IDALDados dalDados = FactoryDados.CreateDALDados(pAlias, pCodInstalacao);
            int sqlVersao = Convert.ToInt32(dalDados.ObterVersaoSQL());
            // The INNER JOIN drops tables that have no columns, and the result has one row per
            // table and column, ordered by table and then column.
            string sqlBuscaTable = "select O.NAME as TABELA, C.NAME as COLUNAS from SYS.OBJECTS as O INNER JOIN SYS.COLUMNS as C ON O.OBJECT_ID = C.OBJECT_ID where O.TYPE = 'U' order by O.NAME, C.NAME";

            if (sqlVersao < 5)
            {
                sqlBuscaTable = sqlBuscaTable.Replace("SYS.OBJECTS", "SYSOBJECTS").Replace("SYS.COLUMNS", "SYSCOLUMNS").Replace(".OBJECT_ID", ".ID").Replace(".TYPE", ".XTYPE");
            }

            return dalDados.GetDataSet("JD_Consulta", sqlBuscaTable);
        }
    }
}
