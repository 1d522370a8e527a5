/*
 * Builds a connection string for a system by locating <system>.UDL, copying its settings without
 * the credential tags, and appending a user and password taken from a credential source. A static
 * credential object is shared by all instances. It is created lazily on the first string request,
 * or replaced when a specific access INI path is given. The UDL is searched in the DiretorioUdls
 * setting's directory, the environment configuration directory, a DiretorioUdls key in an
 * appsettings*.json config file, and finally the executing assembly's directory. Reading the UDL
 * also records its Initial Catalog, which BaseDeDados exposes afterwards.
 */
using IXTEREN.Util;
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace IXTEREN.Dados
{
    internal class DadosParaAcessoUDL : IDadosParaLogin
    {
        /// <summary>
        /// Static, so the first credential object created serves every instance and system; once it
        /// is set, a later instance's own recovery type is not used.
        /// </summary>
        private static IUsuSenha UsuSenhaBase;
        private tpCliDB sTipoBanco;

        /// <summary>
        /// Stays empty until a connection string has been built from a UDL that contains an Initial
        /// Catalog entry.
        /// </summary>
        public string BaseDeDados => sBaseDeDados;

        /// <summary>
        /// Each read rebuilds the string and rereads the UDL file.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return StringConexao();
            }
        }

        public DadosParaAcessoUDL(string pSistema) : this(pSistema, string.Empty)
        {

        }

        public DadosParaAcessoUDL(string pSistema, string pTipoDeRecuperacaoUsuarioSenhaBase) : this(pSistema, pTipoDeRecuperacaoUsuarioSenhaBase, tpCliDB.SQL)
        {
        }

        string sistema = string.Empty;
        string sTipoRecuperacao = string.Empty;

        string sBaseDeDados = string.Empty;

        public DadosParaAcessoUDL(string pSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, tpCliDB pTipoBanco)
        {
            sistema = pSistema;
            sTipoRecuperacao = pTipoDeRecuperacaoUsuarioSenhaBase;

            sTipoBanco = pTipoBanco;
        }

        private string UdlToStringConection(string pFileUdl, string usu, string senha, bool pRetiraProvider, bool trustServerCertificate = false)
        {
            // Tags listed here are dropped from the UDL text. Provider is removed only when
            // requested and when the environment client type is not Estadual.
            string[] vArrayTags;
            if (Ambiente.tpcliac == tpCliDB.Estadual)
            {
                vArrayTags = new string[] { "User ID", "Password", "Persist Security Info" };
            }
            else if (pRetiraProvider)
            {
                vArrayTags = new string[] { "User ID", "Password", "Provider", "Persist Security Info" };
            }
            else
            {
                vArrayTags = new string[] { "User ID", "Password", "Persist Security Info" };
            }

            string retorno = string.Empty;
            char[] vSepLinha = new char[] { ';' };
            char[] vIgual = new char[] { '=' };

            using (StreamReader vSr = new StreamReader(pFileUdl))
            {
                string vLinha = vSr.ReadLine();
                while (vLinha != null)
                {
                    // Each line is split on semicolons and each piece on equals signs. Pieces
                    // without '=', such as a bracketed header line, are dropped. Kept pieces are
                    // appended unchanged, each followed by a semicolon.
                    string[] vAuxLinha = vLinha.Split(vSepLinha);
                    for (int i = 0; i < vAuxLinha.Length; i++)
                    {
                        string[] vTagValue = vAuxLinha[i].Split(vIgual);
                        if (vTagValue.Length > 1)
                        {
                            bool Achou = false;

                            if (vTagValue[0] == "Initial Catalog")
                            {
                                // Only the text between the first and second '=' is stored as the
                                // database name.
                                sBaseDeDados = vTagValue[1];
                            }

                            //aqui filtramos o que nao queremos
                            for (int j = 0; j < vArrayTags.Length; j++)
                            {
                                // Matching is exact and case-sensitive with no trimming, so a tag
                                // written with other casing or surrounding spaces is kept.
                                if (vArrayTags[j] == vTagValue[0])
                                {
                                    Achou = true;
                                    break;
                                }
                            }

                            // Example: with pRetiraProvider true, Provider=X;Persist Security
                            // Info=False;Initial Catalog=Base;Data Source=srv yields Initial
                            // Catalog=Base;Data Source=srv; and sets sBaseDeDados to Base.
                            if (!Achou)
                            {
                                retorno = retorno + vAuxLinha[i] + ";";
                            }
                        }
                    }
                    vLinha = vSr.ReadLine();
                }

                vSr.Close();

            }

            // If the UDL text mentions Integrated Security anywhere, no credentials are appended.
            // Otherwise both are quoted, and double quotes inside the password are doubled, so a"b
            // becomes "a""b".
            if (retorno.IndexOf("Integrated Security") == -1)
            {
                retorno = retorno + "User ID=\"" + usu + "\";" + "Password=\"" + senha.Replace("\"", "\"\"") + "\"";
            }

            // identificar o sistema no log do SQLServer
            // https://stackoverflow.com/questions/3421765/sql-profiler-application-name-abbreviated
            // https://www.devmanuals.com/tutorials/csharp/database/microsoft.data.sqlclient/connection/sqlclient-add-application-name-in-sql-server-connection-string-with-example-code.html

            if (Aplicacao.Descricao != string.Empty)
            {
                retorno = retorno + ";Application Name=\"" + Aplicacao.Descricao + "\"";
            }

            if (trustServerCertificate)
            {
                retorno += ";TrustServerCertificate=True";
            }

            return retorno;
        }

        public string StringConexao()
        {
            // Defaults to removing Provider.
            return StringConexao(true);
        }

        internal string StringConexao(string acessoIniPath)
        {
            // Replaces the shared credentials for every instance, not just this one.
            UsuSenhaBase = FactoryDados.CreateDadosUsu(acessoIniPath);
            return StringConexao(true);
        }

        public string StringConexao(bool pRetiraProvider)
        {
            // Created lazily with empty user and password arguments and this instance's recovery
            // type.
            if (UsuSenhaBase == null)
            {
                UsuSenhaBase = FactoryDados.CreateDadosUsu(string.Empty, string.Empty, sTipoRecuperacao);
            }

            string vPathNameUDL = ManagerAppSettings.GetValue("DiretorioUdls");
            string vNomeCompleto = string.Empty;
            //caso possua o item DiretorioUdls nas configurações da aplicação, usaremos o caminho especificado nele.
            if (!string.IsNullOrWhiteSpace(vPathNameUDL) && Directory.Exists(vPathNameUDL))
            {
                vNomeCompleto = Path.Combine(vPathNameUDL, sistema + ".UDL");
            }

            //Caso seja diferente de um caminho compatível ou um arquivo não encontrado, utiliza o diretório de configuração do ambiente
            if (!File.Exists(vNomeCompleto) && !string.IsNullOrWhiteSpace(Ambiente.DirConfig) && Directory.Exists(Ambiente.DirConfig))
            {
                vNomeCompleto = Path.Combine(Ambiente.DirConfig, sistema + ".UDL");
            }
            // Reached when neither earlier directory produced an existing file, including when
            // both were skipped and the name is still empty.
            if (string.IsNullOrWhiteSpace(vNomeCompleto) || !File.Exists(vNomeCompleto))
            {

                // APP_CONFIG_FILE holds the configuration file path set on the current AppDomain.
                // It can be null, hence the null-conditional calls.
                var configFileInfo = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE");

                FactoryDados.Logger?.Trace("Diretorio do APP_CONFIG_FILE: {0}", Path.GetFileName(configFileInfo?.ToString()));

                var configFile = Path.GetFileName(configFileInfo?.ToString());

                // The JSON path is used only when the current config file is named
                // appsettings*.json. It is read from its full path.
                if (configFile?.StartsWith("appsettings") == true && configFile?.EndsWith(".json") == true)
                {
                    vNomeCompleto = GetUdlPathFromJson(configFileInfo.ToString());
                }
            }

            if (string.IsNullOrWhiteSpace(vNomeCompleto) || !File.Exists(vNomeCompleto))
            {
                // As a last fallback, the directory of the assembly holding this code is used,
                // including when the JSON lookup returned empty.
                vPathNameUDL = Arquivos.GetDirectory(Assembly.GetExecutingAssembly());
                vNomeCompleto = Path.Combine(vPathNameUDL, sistema + ".UDL");
                FactoryDados.Logger?.Trace("Diretorio ExecutingAssembly: {0}", vPathNameUDL);
            }

            // An unresolved UDL only logs a warning and returns an empty string, which callers
            // then receive as the connection string.
            if (!File.Exists(vNomeCompleto))
            {
                FactoryDados.Logger?.Warn("Não foi possível encontrar a UDL do sistema {Sistema} - {Arquivo}", sistema, vNomeCompleto);
                return string.Empty;
            }

            // TrustServerCertificate is added only when the shared credentials came from the
            // access INI reader and its flag is true; any other credential type passes false.
            return UdlToStringConection(vNomeCompleto, UsuSenhaBase.Usuario(), UsuSenhaBase.Senha(), pRetiraProvider, (UsuSenhaBase as DadosAcessoIni)?.TrustServerCertificate == true);
        }

        // diretorio da udl armazenado pois a aplicacao podera acessar
        // essa função mais de uma vez;
        // caso contrario ela ficara acessando a cada string de conexao o
        // arquivo da aplicacao
        private string udlFromJson = string.Empty;
        /// <summary>
        /// The cache belongs to each instance and is filled only on success, so a config without
        /// the key is reread and reparsed on every call. The key must be at the JSON root; a nested
        /// DiretorioUdls is not found.
        /// </summary>
        private string GetUdlPathFromJson(string configFile)
        {
            if (!string.IsNullOrEmpty(udlFromJson))
            {
                FactoryDados.Logger?.Trace("Retornando diretorio da UDL JSON {Path} - Sistema {Sistema}", udlFromJson, sistema);

                return Path.Combine(udlFromJson, sistema + ".UDL");
            }

            FactoryDados.Logger?.Trace("Lendo arquivo {Path}", configFile);

            var arquivoJson = File.ReadAllText(configFile);

            FactoryDados.Logger?.Trace("Transformando arquivo em objeto JSON {Path}", configFile);

            var resultadoJson = JObject.Parse(arquivoJson);

            if (!resultadoJson.TryGetValue("DiretorioUdls", out var diretorioUdl))
            {
                FactoryDados.Logger?.Warn("Não encontrou DiretorioUdls no arquivo JSON {Path} - Sistema {Sistema}", configFile, sistema);

                return string.Empty;
            }

            FactoryDados.Logger?.Trace("Retornando diretorio da UDL JSON {Path} - Sistema {Sistema}", udlFromJson, sistema);

            // Later calls reuse this directory, combined with the current system name.
            udlFromJson = diretorioUdl.ToObject<string>();

            return Path.Combine(udlFromJson, sistema + ".UDL");

        }

    }
}
