/*
 * Static factory for the data layer: it builds DALDados objects, login-data objects, installation
 * descriptions and user/password objects, and holds one shared NLog logger. Most overloads read
 * the parameter-source type from Ambiente.TpParametrosBaseServidorDB() and the installation code
 * from Ambiente.CodigoAmbienteBD() when the caller leaves them out, then forward to a fuller
 * overload. CreateDadosInstalacao() lists .udl files, and for each file name the
 * single-installation overload parses that alias's connection string into an Instalacao and stores
 * the SQL version reported by a new DALDados. The Obsolete overloads forward to newer ones and
 * drop the parameters their messages name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using IXTEREN.Util;
using NLog;

namespace IXTEREN.Dados
{
    public class FactoryDados
    {
        /// <summary>
        /// Guards creation and replacement of _logger; both the lazy getter and the internal setter
        /// take it.
        /// </summary>
        private static readonly object _lock = new object();

        static Logger _logger;
        public static Logger Logger
        {
            get
            {
                // Reads without the lock first; the second null check inside the lock means two
                // threads that both see null still create only one logger.
                if (_logger != null)
                {
                    return _logger;
                }

                lock (_lock)
                {
                    if (_logger == null)
                        _logger = LogManager.GetCurrentClassLogger();
                }


                return _logger;

            }
            internal set 
            {
                lock (_lock)
                {
                    _logger = value;
                }
            }
        }

        /// <summary>
        /// Only sets the logger while none exists and the argument is not null; once Logger has
        /// been read, the getter has already stored GetCurrentClassLogger(), so later SetLogger
        /// calls do nothing.
        /// </summary>
        public static void SetLogger(Logger logger)
        {
            if (_logger != null)
            {
                return;
            }

            if(logger == null)
            {
                return;
            }

            Logger = logger;
        }

        /// <summary>
        /// Returns one Instalacao per distinct .udl file name, keyed by that name without
        /// extension; any parameter-source type other than UDL or EXTERNO throws
        /// InvalidOperationException before any folder is read.
        /// </summary>
        public static Dictionary<string, Instalacao> CreateDadosInstalacao()
        {
            if (Ambiente.TpParametrosBaseServidorDB() != "UDL" &&
                Ambiente.TpParametrosBaseServidorDB() != "EXTERNO")
            {
                throw new InvalidOperationException(String.Format(App_GlobalResources.GlobalDados.ERRO_FACTORYDADOS_TIPO_CONEXAO, Ambiente.TpParametrosBaseServidorDB()));
            }

            var retorno = new Dictionary<string, Instalacao>();
            var udls = new List<string>();
            // The assembly folder is scanned before the configured folder, and only the file name
            // reaches the inner call, so a name found in both folders produces a single entry.
            var pastaApp = Arquivos.GetDirectory(Assembly.GetExecutingAssembly());
            udls.AddRange(System.IO.Directory.GetFiles(pastaApp, "*.udl"));

            // The folder comes from the DiretorioUdls app setting, falling back to
            // Ambiente.DirConfig; when both are empty only the assembly folder is used, and with
            // no files found the dictionary is returned empty.
            var pastaConfig = ManagerAppSettings.GetValue("DiretorioUdls");
            if (string.IsNullOrEmpty(pastaConfig))
                pastaConfig = Ambiente.DirConfig;
            if (!string.IsNullOrEmpty(pastaConfig))
                udls.AddRange(System.IO.Directory.GetFiles(pastaConfig, "*.udl"));

            if (udls.Count > 0)
            {
                foreach (var instalacao in udls)
                {
                    var key = System.IO.Path.GetFileNameWithoutExtension(instalacao);
                    if (!retorno.ContainsKey(key))
                        retorno.Add(key, CreateDadosInstalacao(key, string.Empty));
                }
            }
            return retorno;
        }
        public static Instalacao CreateDadosInstalacao(string pAlias, string pCodigoInstalacao)
        {
            // In AMBIENTE mode the installation comes from Instalacoes.Ambientes and no connection
            // string is parsed.
            if (Ambiente.TpParametrosBaseServidorDB() == "AMBIENTE")
            {
                return Instalacoes.Ambientes(pCodigoInstalacao, pAlias);
            }
            // Captures each name=value pair, where neither side may contain '=' or ';'. For "Data
            // Source=SRV;Initial Catalog=DB" this yields the pairs (Data Source, SRV) and (Initial
            // Catalog, DB), which RetornaValorPorGrupo then looks up by name.
            Regex regConnection = new Regex(@"(?<name>[^=;]*)=(?<val>[^=;]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            MatchCollection matches = regConnection.Matches(CreateDadosParaLogin(pAlias, pCodigoInstalacao).StringConexao());
            Instalacao instalacoes = new Instalacao
            {
                CodigoAmbiente = pCodigoInstalacao,
                Alias = pAlias,
                Servidor = RetornaValorPorGrupo("Data Source", matches),
                BaseDados =RetornaValorPorGrupo("Initial Catalog", matches),
                Descricao =string.Empty,
                LinkedServer =string.Empty,
                Owner = string.Empty
            };
            // User and password from the parsed string go through UsuSenhaCrip, and its Usuario()
            // and SenhaCripyt results are what the Instalacao stores.
            UsuSenhaCrip usuSenha = new UsuSenhaCrip { aUsuario = RetornaValorPorGrupo("User ID", matches), 
                                                       aSenha = RetornaValorPorGrupo("Password", matches) };
            instalacoes.Usuario = usuSenha.Usuario();
            instalacoes.Senha = usuSenha.SenhaCripyt;
            // Creates a DALDados for the same alias and installation code and stores what its
            // ObterVersaoSQL() returns.
            DALDados dall = new DALDados(pAlias, pCodigoInstalacao);
            instalacoes.VersaoSQL = dall.ObterVersaoSQL();
            return instalacoes;
        }

        /// <summary>
        /// Returns the value of the first pair whose captured name equals pGrupo exactly, including
        /// case and any spaces around it, or an empty string when none does. One pair of
        /// surrounding double quotes is stripped, so a captured value "abc" becomes abc.
        /// </summary>
        public static string RetornaValorPorGrupo(string pGrupo, MatchCollection matches)
        {
            foreach (Match match in matches)
            {
                if (match.Groups["name"].Value == pGrupo)
                {
                    string valorPesquisado = match.Groups["val"].Value;
                    if (valorPesquisado.StartsWith("\"") && valorPesquisado.EndsWith("\""))
                        valorPesquisado = valorPesquisado.Substring(1, valorPesquisado.Length - 2);
                    return valorPesquisado;
                }
            }
            return string.Empty;
        }

        public static IDadosParaLogin CreateDadosParaLogin(string pSistema)
        {
            var tipoDeRecuperacaoParametrosBase = Ambiente.TpParametrosBaseServidorDB();
            return CreateDadosParaLogin(pSistema, tipoDeRecuperacaoParametrosBase, tpCliDB.SQL);
        }

        [Obsolete("Não utiliza os parametros string pCodigoInstalacao")]
        public static IDadosParaLogin CreateDadosParaLogin(string pSistema, string pCodigoInstalacao)
        {
            var tipoDeRecuperacaoParametrosBase = Ambiente.TpParametrosBaseServidorDB();
            return CreateDadosParaLogin(pSistema, tipoDeRecuperacaoParametrosBase, string.Empty, tpBaseConexao.Acesso, pCodigoInstalacao);
        }
        [Obsolete("Não utiliza os parametros string pCodigoBack, tpBaseConexao pTpBase, string pCodigoInstalacao")]
        public static IDadosParaLogin CreateDadosParaLogin(string pSistema, string pTiposDeRecuperacaoParametrosBase, string pCodigoBack, tpBaseConexao pTpBase, string pCodigoInstalacao)
        {
            return CreateDadosParaLogin(pSistema, pTiposDeRecuperacaoParametrosBase, pCodigoBack, pTpBase, pCodigoInstalacao, tpCliDB.SQL);
        }
        [Obsolete("Não utiliza os parametros string pCodigoBack, tpBaseConexao pTpBase, string pCodigoInstalacao")]
        public static IDadosParaLogin CreateDadosParaLogin(string pSistema, string pTiposDeRecuperacaoParametrosBase, string pCodigoBack, tpBaseConexao pTpBase, string pCodigoInstalacao, tpCliDB tipoBanco)
        {
            return CreateDadosParaLogin(pSistema, pTiposDeRecuperacaoParametrosBase, tipoBanco);
        }
        /// <summary>
        /// Método para criar dados de login da base de dados.
        /// </summary>
        public static IDadosParaLogin CreateDadosParaLogin(string pSistema, string pTiposDeRecuperacaoParametrosBase, tpCliDB tipoBanco)
        {
            // For the SQL client type the parameter-source type is not passed on:
            // DadosParaAcessoUDL gets pSistema and an empty string. Other client types receive
            // both the source type and the client type.
            if (tipoBanco == tpCliDB.SQL)
                return new DadosParaAcessoUDL(pSistema, string.Empty);
            return new DadosParaAcessoUDL(pSistema, pTiposDeRecuperacaoParametrosBase, tipoBanco);
        }
        /// <summary>
        /// Método para criar chamada do Dispatcher para manipulação de dados em tabela
        /// </summary>
        public static IDALDados CreateDALDados(string pSistema)
        {
            // Fills the gaps with the ambient parameter-source type, an empty pCodigoBack,
            // tpBaseConexao.Acesso and the installation code from Ambiente.CodigoAmbienteBD().
            var tipoDeRecuperacaoParametrosBase = Ambiente.TpParametrosBaseServidorDB();
            return CreateDALDados(pSistema, tipoDeRecuperacaoParametrosBase, string.Empty, tpBaseConexao.Acesso, Ambiente.CodigoAmbienteBD());
        }
        public static IDALDados CreateDALDados(string pSistema, string pCodigoInstalacao)
        {
            var tipoDeRecuperacaoParametrosBase = Ambiente.TpParametrosBaseServidorDB();
            return CreateDALDados(pSistema, tipoDeRecuperacaoParametrosBase, string.Empty, tpBaseConexao.Acesso, pCodigoInstalacao);
        }
        public static IDALDados CreateDALDados(string Sistema, string pTipoDeRecuperacaoParametrosBase, string pCodigoBack, tpBaseConexao pTpBase, string pCodigoInstalacao)
        {
            var tipoDeRecuperacaoParametrosBase = pTipoDeRecuperacaoParametrosBase;
            // A null or empty source type falls back to the ambient setting before DALDados is
            // built.
            if (string.IsNullOrEmpty(tipoDeRecuperacaoParametrosBase))
                tipoDeRecuperacaoParametrosBase = Ambiente.TpParametrosBaseServidorDB();
            return new DALDados(Sistema, tipoDeRecuperacaoParametrosBase, pCodigoBack, pTpBase, pCodigoInstalacao);
        }
        public static IDALDados CreateDALDados(string Sistema, string pTipoDeRecuperacaoParametrosBase, string pCodigoBack, tpBaseConexao pTpBase)
        {
            var tipoDeRecuperacaoParametrosBase = pTipoDeRecuperacaoParametrosBase;
            if (string.IsNullOrEmpty(tipoDeRecuperacaoParametrosBase))
                tipoDeRecuperacaoParametrosBase = Ambiente.TpParametrosBaseServidorDB();
            return new DALDados(Sistema, tipoDeRecuperacaoParametrosBase, pCodigoBack, pTpBase, Ambiente.CodigoAmbienteBD());
        }
        [Obsolete("Descontinuado. Construtor exclusivo para conexão com sistemas externos. Use o costrutor CreateDALDadosSistemaExterno.")]
        public static IDALDados CreateDALDados(string pSistema, tpCliDB pTpServidorBase)
        {
			return CreateDALDadosSistemaExterno(pSistema, pTpServidorBase);
		}

        public static IDALDados CreateDALDadosSistemaExterno(string pSistema, tpCliDB pTpServidorBase)
        {
            // External systems always use the fixed EXTERNO source type together with the given
            // client type.
            return new DALDados(pSistema, "EXTERNO", pTpServidorBase);
        }

        public static IUsuSenha CreateDadosUsu()
        {
            return new DadosAcessoIni();
        }

        [Obsolete("Usar FactoryDados.CreateDadosUsu(), os parametros pCodigoInstalacaoe  pAlias não são usados")]
        public static IUsuSenha CreateDadosUsu(string pCodigoInstalacao, string pAlias)
        {
            // Both obsolete overloads end in the parameterless one, so their arguments have no
            // effect.
            return CreateDadosUsu(pCodigoInstalacao, pAlias, string.Empty);
        }

        [Obsolete("Usar FactoryDados.CreateDadosUsu(), os parametros pCodigoInstalacao, pAlias e pTipoDeRecuperacaoUsuarioSenhaBase não são usados")]
        public static IUsuSenha CreateDadosUsu(string pCodigoInstalacao, string pAlias, string pTipoDeRecuperacaoUsuarioSenhaBase)
        {
            return CreateDadosUsu();
        }

        /// <summary>
        /// Internal overload that builds DadosAcessoIni from the given path instead of the default.
        /// </summary>
        internal static IUsuSenha CreateDadosUsu(string iniPath)
        {
            return new DadosAcessoIni(iniPath);
        }
    }
}
