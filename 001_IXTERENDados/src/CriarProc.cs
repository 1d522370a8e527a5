/*
 * Finds SQL procedure and function scripts embedded as manifest resources in the system's
 * assemblies, groups them by connection alias, installation and system prefix, and then runs them
 * against each database, writes them to .sql files, or turns their parameter lists into access
 * rules. All state is static and shared: CarregarConfiguracao fills listProcs, ListaDllIgnora and
 * sOwnerConfig from the proc_config section and from any ConfigSQL assembly.
 * AlimentarTodosOsScripts then loads each assembly, picks the resource variant that matches the
 * detected SQL Server version and stores the parsed Procedure objects in the matching groups.
 * CriarNaBase, CriarNaBasePorSite, SalvarProcs and GerarRegraAcessoXML all read those groups.
 * While a debugger is attached, the scanned lists are cached in JSON files beside the assemblies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using IXTEREN.Util.Tipos;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Xml;
using System.Collections;
using IXTEREN.Dados.App_GlobalResources;
using System.Configuration;
using System.Diagnostics;
using IXTEREN.Util;
using IXTEREN.Dados.Infraestrutura;
using System.Linq;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Static entry point for loading, installing and exporting the embedded SQL scripts; every
    /// public method works on the same static fields, so a later call sees whatever an earlier call
    /// left behind.
    /// </summary>
    public static class CriarProc
    {
        /// <summary>
        /// String XML com as regras de acesso.
        /// </summary>
        private static XmlDocument docregras;
        /// <summary>
        /// Lower-cased file names of assemblies that hold no scripts. The list is sorted at the end
        /// of CarregarConfiguracao because AlimentarTodosOsScriptsInt looks names up with
        /// BinarySearch.
        /// </summary>
        private static List<String> ListaDllIgnora;
        /// <summary>
        /// Owner passed to every ScriptAjustado call. The last owner entry in proc_config wins, and
        /// the owner from the ConfigSQL rules is used only while this is still empty.
        /// </summary>
        private static string sOwnerConfig = string.Empty;
        /// <summary>
        /// Lista de regras de acesso.
        /// </summary>
        private static RegraAcessoLista listaRegraAcesso;
        /// <summary>
        /// SQL Server version read from the first configured alias in IniciaConfiguracao;
        /// AlimentarScripts keeps only the version-specific resources whose version list contains
        /// it.
        /// </summary>
        private static VersaoSql vsVersaoSQL = VersaoSql.Desconhecida;
        /// <summary>
        /// One entry per configured prefix, dll and alias set; each entry's ListaProcedures
        /// receives the Procedure objects parsed by SalvaScript.
        /// </summary>
        private static ArrayProceduresPorSistemaDLL listProcs;
        /// <summary>
        /// String XML com as regras de acesso.
        /// </summary>
        public static XmlDocument Docregras { get => docregras; internal set => docregras = value; }
        /// <summary>
        /// Lista de regras de acesso.
        /// </summary>
        public static RegraAcessoLista ListaRegraAcesso { get => listaRegraAcesso; internal set => listaRegraAcesso = value; }

        /// <summary>
        /// Chooses one resource per script and then loads each choice. A script is keyed by
        /// lower-cased file name, lower-cased folder and the path before the "SQL" segment, so a
        /// resource for a matching version replaces the common one whichever comes first.
        /// </summary>
        private static void AlimentarScripts(string[] pResourceNames, Assembly asm, string pArquivo)
        {
            // Holds the chosen resource for each key; nothing is loaded until every name has been
            // examined.
            RecursosSQL arrResourceSQL = new RecursosSQL();

            foreach (string curResourceName in pResourceNames)
            {
                // Manifest names use dots in place of folder separators. For example,
                // "A.B.SQL.Comum.Procs.minha.sql" splits into [A, B, SQL, Comum, Procs, minha,
                // sql].
                string[] recurso = curResourceName.Split('.');
                string sArquivo = string.Empty;
                string sCaminhoAteVersao = string.Empty;
                // The third element from the end is the folder that contains the script, which is
                // "procs" in the example above.
                string sPastaArquivo = recurso[recurso.Length - 3].ToLower();

                // The "SQL" segment marks where the version folder starts; it is compared exactly,
                // so case matters.
                int iPos = Array.IndexOf(recurso, "SQL");

                if (iPos < 0)
                {
                    // Without a "SQL" segment the name is only the last two parts, such as
                    // "minha.sql", and the resource is treated as common to all versions.
                    sArquivo = recurso[recurso.Length - 2] + "." + recurso[recurso.Length - 1];
                }
                else
                {
                    // Everything before "SQL" becomes the path key, each part followed by "/",
                    // giving "A/B/" in the example.
                    for (int i = 0; i < iPos; i++)
                    {
                        sCaminhoAteVersao += recurso[i] + "/";
                    }

                    // Skips "SQL", the version and the folder, then joins the rest back with dots,
                    // so the example yields "minha.sql".
                    for (int i = iPos + 3; i < recurso.Length; i++)
                    {
                        sArquivo += (string.IsNullOrEmpty(sArquivo) ? string.Empty : ".") + recurso[i];
                    }
                }

                sArquivo = sArquivo.ToLower();

                // The segment after "SQL" is the version folder, such as "Comum" or a list of
                // version names separated by "_".
                string sVersao = iPos < 0 ? "Comum" : recurso[iPos + 1];

                if (sVersao.Equals("Comum", StringComparison.InvariantCultureIgnoreCase))
                {
                    // A common script is added only if no entry with the same key exists yet. If a
                    // version-specific script with that key was already chosen, it stays.
                    if (!arrResourceSQL.Exists(a => a.Nome == sArquivo && a.CaminhoAteVersao == sCaminhoAteVersao && a.PastaArquivo == sPastaArquivo))
                    {
                        RecursoSQL recurso2 = new RecursoSQL()
                        {
                            Nome = sArquivo,
                            Recurso = curResourceName,
                            CaminhoAteVersao = sCaminhoAteVersao,
                            PastaArquivo = sPastaArquivo
                        };

                        arrResourceSQL.Add(recurso2);
                    }
                }
                else
                {
                    List<VersaoSql> arrVersoes = new List<VersaoSql>();

                    // Each part of a name such as "X_Y" is parsed on its own. A part that is not a
                    // VersaoSql name becomes Desconhecida, so it matches when the detected version
                    // is also Desconhecida.
                    string[] arrConteudo = sVersao.Split('_');
                    foreach (string strConteudo in arrConteudo)
                    {
                        arrVersoes.Add(ConverteVersao(strConteudo));
                    }

                    // Resources written for other versions are dropped here and never loaded.
                    if (arrVersoes.Contains(vsVersaoSQL))
                    {
                        // A matching version-specific script takes over the slot of a common
                        // script that was found earlier, keeping its key but pointing at the new
                        // resource.
                        int pos = arrResourceSQL.FindIndex(a => a.Nome == sArquivo && a.CaminhoAteVersao == sCaminhoAteVersao && a.PastaArquivo == sPastaArquivo);
                        if (pos >= 0) //Substitui pela versão especializada para ser instalada
                        {
                            arrResourceSQL[pos].Recurso = curResourceName;
                        }
                        else
                        {
                            var r = new RecursoSQL()
                            {
                                Nome = sArquivo,
                                Recurso = curResourceName,
                                CaminhoAteVersao = sCaminhoAteVersao,
                                PastaArquivo = sPastaArquivo
                            };

                            arrResourceSQL.Add(r);
                        }
                    }
                }
            }

            // Loads the chosen resources in the order they were first seen.
            foreach (RecursoSQL scriptResource in arrResourceSQL)
            {
                SalvaScript(scriptResource.Recurso, asm, pArquivo);
            }
        }

        /// <summary>
        /// Método que carrega as procedures e funcões armazenadas em recursos junto com o assembly.
        /// </summary>
        /// <param name="pDiretorio">Path onde buscar os arquivos dlls.</param>
        public static void AlimentarTodosOsScripts(string pDiretorio = "")
        {
            // Loads the configuration if it is not loaded yet and reads the SQL Server version,
            // which AlimentarScripts needs before any resource is chosen.
            IniciaConfiguracao(pDiretorio);

            // An empty directory falls back to the folder of this assembly; IniciaConfiguracao
            // above still received the empty value.
            if (string.IsNullOrWhiteSpace(pDiretorio))
            {
                pDiretorio = Arquivos.GetDirectory(System.Reflection.Assembly.GetExecutingAssembly());
            }

            // Under a debugger the three cache files written by earlier runs replace the whole
            // scan. All three must exist; otherwise the normal scan runs and refreshes
            // ListaProcs.json.
            if (IsDevelopment())
            {
                string regraCarregada = Path.Combine(pDiretorio, "RegrasDeAcesso.xml");
                string procsCarregada = Path.Combine(pDiretorio, "ListaProcs.json");
                string listaRegraAcessoCarregada = Path.Combine(pDiretorio, "ListaRegraAcesso.json");

                if (File.Exists(regraCarregada) && File.Exists(procsCarregada) && File.Exists(listaRegraAcessoCarregada))
                {
                    FactoryDados.Logger.Trace("Carregando regras de acesso do arquivo XML: {0}", regraCarregada);
                    docregras = new XmlDocument();
                    docregras.Load(regraCarregada);

                    // The cached list replaces listProcs outright, including the configuration
                    // loaded just above.
                    listProcs = Newtonsoft.Json.JsonConvert.DeserializeObject<ArrayProceduresPorSistemaDLL>(File.ReadAllText(procsCarregada));
                    listaRegraAcesso = Newtonsoft.Json.JsonConvert.DeserializeObject<RegraAcessoLista>(File.ReadAllText(listaRegraAcessoCarregada));

                    return;
                }
            }

            // Clears the procedures from a previous scan so that calling this twice does not add
            // each script twice; the groups themselves are kept.
            foreach (ProceduresPorSistemaDLL curProc in listProcs)
            {
                curProc.ListaProcedures.Clear();
            }

            // Assemblies are scanned in a fixed order: TELVOVIO dlls, IXTEREN dlls, then the
            // exes. Procedures are appended in that order.
            AlimentarTodosOsScriptsInt(Directory.GetFiles(pDiretorio, "TELVOVIO.*.dll", SearchOption.AllDirectories), pDiretorio);
            // Each call works through its own file list in the order Directory.GetFiles returns
            // it; the four searches are recursive, so subfolders are included.
            AlimentarTodosOsScriptsInt(Directory.GetFiles(pDiretorio, "IXTEREN.*.dll", SearchOption.AllDirectories), pDiretorio);

            AlimentarTodosOsScriptsInt(Directory.GetFiles(pDiretorio, "TELVOVIO.*.exe", SearchOption.AllDirectories), pDiretorio);
            AlimentarTodosOsScriptsInt(Directory.GetFiles(pDiretorio, "IXTEREN.*.exe", SearchOption.AllDirectories), pDiretorio);

            // Writes the scan so that the next run under a debugger can take the cached branch
            // above.
            if (IsDevelopment())
            {
                // Preserve references of duplicate objects by using a reference to the original object.
                var settings = new Newtonsoft.Json.JsonSerializerSettings { PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.Objects };

                // Reference preservation writes an object that is reachable more than once a
                // single time and refers to it elsewhere, which the cached branch relies on when
                // it reads the list back.
                string strJsonListaProcs = Newtonsoft.Json.JsonConvert.SerializeObject(
                    listProcs, 
                    Newtonsoft.Json.Formatting.Indented,
                    settings);

                File.WriteAllText(Path.Combine(pDiretorio, "ListaProcs.json"), strJsonListaProcs);
            }
        }

        /// <summary>
        /// Loads each listed assembly and passes its SQL resource names to AlimentarScripts; a file
        /// that is skipped or cannot be loaded is logged and the loop goes on.
        /// </summary>
        private static void AlimentarTodosOsScriptsInt(string[] pArquivos, string path)
        {
            foreach (string curFile in pArquivos)
            {
                // Anything under the PluginExe folder of the scanned root is left out; the test is
                // a plain prefix match on the full path.
                if (curFile.StartsWith(Path.Combine(path, "PluginExe")))
                    continue;

                // Lower-casing matches the lower-cased, sorted entries of ListaDllIgnora that
                // BinarySearch needs.
                String curFileName = Path.GetFileName(curFile.ToLower());
                // A file is skipped if the configuration lists it as having no scripts, or if it
                // is one of six names that are always skipped.
                if (ListaDllIgnora.BinarySearch(curFileName) >= 0 || DeveIgnorarArquivo(curFileName,
                    new[]
                    {
                        "ixteren.apicommons.dll",
                        "jd.temas.dll",
                        "ixteren.clientes.dll",
                        "ixteren.padrao.dll",
                        "ixteren.navigation.dll",
                        "bkscontroles.dll"
                    })) 
                {
                    FactoryDados.Logger.Trace("Ignorar arquivo sem procs: {0}", curFile);
                    continue;
                }

                FactoryDados.Logger.Trace("Carregar assembly: {0}", curFile);
                Assembly asm;

                try
                {
                    // LoadAssemblyResolve returns null only for a missing file, which cannot
                    // happen for a name just returned by Directory.GetFiles.
                    asm = LoadAssemblyResolve(curFile);
                }
                catch (Exception ex)
                {
                    FactoryDados.Logger.Trace(ex, "Impossível de carregar assembly: {0} - {1}", curFile, ex.Message);
                    continue;
                }

                // All embedded resource names are read; only those containing ".sql" go on.
                string[] arrResourceNames = asm.GetManifestResourceNames();
                FactoryDados.Logger.Trace("{0} : {1} recursos encontrado(s)", curFile, arrResourceNames.Length);

                var foundScripts = ObterRecursosSQL_E_SequenciaExecucao(arrResourceNames);
                FactoryDados.Logger.Trace("{0} : {1} recursos SQL encontrado(s)", curFile, foundScripts.Length);

                // curFile is passed on so that each Procedure records the dll name and full path
                // it came from.
                AlimentarScripts(foundScripts, asm, curFile);
            }
        }

        /// <summary>
        /// Loads an assembly from its bytes and registers a resolver that looks for dependencies by
        /// simple name in the same folder. Because the assembly is loaded from bytes it has no
        /// location of its own, so the folder comes from the captured path.
        /// </summary>
        private static Assembly LoadAssemblyResolve(string assemblyFullPath)
        {
            // Returns null instead of throwing for a missing file;
            // CarregarConfiguracaoRegrasAcesso checks for that null.
            if (!File.Exists(assemblyFullPath))
            {
                FactoryDados.Logger.Warn("DLL do sistema não encontrada em: " + assemblyFullPath);
                return null;
            }

            // Each call adds another handler to the current AppDomain, and each handler tries only
            // the folder of its own assembly.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler((sender, args) =>
            {
                // For a request such as "Lib, Version=..., Culture=neutral" the file looked for is
                // "Lib.dll" beside the assembly.
                string nomeDll = new AssemblyName(args.Name).Name + ".dll";
                string caminhoDll = Path.Combine(Path.GetDirectoryName(assemblyFullPath), nomeDll);
                if (File.Exists(caminhoDll))
                {
                    return Assembly.LoadFrom(caminhoDll);
                }
                return null;
            });
            return Assembly.Load(File.ReadAllBytes(assemblyFullPath));
        }

        /// <summary>
        /// Compares the file name with each listed name without regard to case; an empty or blank
        /// name is never skipped.
        /// </summary>
        private static bool DeveIgnorarArquivo(string fileName, params string[] arquivosIgnorados)
        {
            if (string.IsNullOrWhiteSpace(fileName)) return false;

            return arquivosIgnorados.Any(a => string.Equals(a, fileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the value of the "Initial Catalog" key, compared without regard to case. For
        /// example, "Data Source=s;Initial Catalog=Db1;" gives "Db1", and a string without that key
        /// gives an empty string.
        /// </summary>
        private static string BaseDeDadosStringDeConexao(string pStringDeConexao)
        {
            string[] elementos = pStringDeConexao.Split(';');
            foreach (string elemento in elementos)
            {
                string[] info = elemento.Split('=');
                // The key is not trimmed, so " Initial Catalog" with a leading space does not
                // match.
                if (string.Compare(info[0], "Initial Catalog", true) == 0)
                {
                    return info[1];
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Opens the file found by ObterDireatorioConfigSqlUtil as a configuration object, or
        /// returns null when the file is missing or cannot be opened. A null result makes
        /// CarregarConfiguracao read the section from the application's own configuration instead.
        /// </summary>
        private static Configuration CarregarArquivoConfiguracao(string pDiretorioBase = "")
        {
            FactoryDados.Logger.Trace("CarregarArquivoConfiguracao {0}", pDiretorioBase);

            string arqConfSql = ObterDireatorioConfigSqlUtil(pDiretorioBase);
            if (File.Exists(arqConfSql))
            {
                try
                {
                    FactoryDados.Logger.Trace("Encontrou arquivo de configuração: {0}", arqConfSql);
                    // OpenMappedMachineConfiguration reads the mapped file as a whole
                    // configuration, so GetSection can later return its proc_config section.
                    return ConfigurationManager.OpenMappedMachineConfiguration(new ConfigurationFileMap(arqConfSql));
                }
                catch (Exception ex)
                {
                    if (!arqConfSql.StartsWith("appsettings") || !arqConfSql.EndsWith(".json"))
                    {
                        FactoryDados.Logger.Warn(ex, "Não conseguiu carregar configuração {0} - {1}", arqConfSql, ex.Message);
                    }
                }
            }

            FactoryDados.Logger.Trace("Arquivo de configuração não encontrado: {0}", arqConfSql);
            return null;
        }

        /// <summary>
        /// Reads proc_config from the same file as raw XML. CarregarConfiguracao uses this only
        /// when GetSection throws, and it returns an empty section instead of null when the file is
        /// missing or unreadable.
        /// </summary>
        private static ProcSection CarregarArquivoConfiguracaoXML(string pDiretorioBase = "")
        {
            FactoryDados.Logger.Trace("CarregarArquivoConfiguracaoXML {0}", pDiretorioBase);

            string arqConfSql = ObterDireatorioConfigSqlUtil(pDiretorioBase);

            // Each early exit returns an empty ProcSection, so the caller still sees a non-null
            // section with no entries.
            if (!File.Exists(arqConfSql))
            {
                FactoryDados.Logger.Trace("CarregarArquivoConfiguracaoXML não encontrou arquivo {0}", arqConfSql);
                return new ProcSection();
            }
            else if (arqConfSql.StartsWith("appsettings") && arqConfSql.EndsWith(".json"))
            {
                FactoryDados.Logger.Trace("Projecto com appsettings.json não carrega arquivo XML {0}", arqConfSql);
                return new ProcSection();
            }

            FactoryDados.Logger.Trace("CarregarArquivoConfiguracaoXML {0}", arqConfSql);

            // Any error, such as a proc entry that lacks its pref or udl attribute, is caught
            // below and also yields an empty section.
            try
            {
                XmlDocument docConfigSql = new XmlDocument();
                docConfigSql.Load(arqConfSql);

                ProcSection procSecao = new ProcSection();

                // Expected layout: configuration/proc_config with the children proc, noproc and
                // owner, each holding add elements.
                XmlNode procConfig = docConfigSql.SelectSingleNode("configuration/proc_config");
                if (procConfig != null && procConfig.HasChildNodes)
                {
                    XmlNode procs = procConfig.SelectSingleNode("proc");
                    if (procs != null && procs.HasChildNodes)
                    {
                        XmlNodeList procsList = procs.SelectNodes("add");
                        foreach (XmlNode curProc in procsList)
                        {
                            // pref and udl are required; dll and inst default to empty strings
                            // when absent.
                            String pref = curProc.Attributes["pref"].Value;
                            String udl = curProc.Attributes["udl"].Value;
                            String dll = string.Empty;
                            if (curProc.Attributes.GetNamedItem("dll") != null)
                            {
                                dll = curProc.Attributes["dll"].Value;
                            }
                            String inst = string.Empty;
                            if (curProc.Attributes.GetNamedItem("inst") != null)
                            {
                                inst = curProc.Attributes["inst"].Value;
                            }

                            ProcElement curProcElement = new ProcElement(pref, udl);
                            curProcElement.Dll = dll;
                            curProcElement.Inst = inst;
                            procSecao.Proc.Add(curProcElement);
                        }
                    }

                    // Each noproc entry names one assembly to skip while scanning.
                    XmlNode noProc = procConfig.SelectSingleNode("noproc");
                    if (noProc != null && noProc.HasChildNodes)
                    {
                        XmlNodeList noProcList = noProc.SelectNodes("add");
                        foreach (XmlNode curNoProc in noProcList)
                        {
                            // A noproc entry without a dll attribute throws and discards the whole
                            // section through the catch below.
                            String dll = curNoProc.Attributes["dll"].Value;

                            procSecao.NoProc.Add(new NoProcElement(dll));
                        }
                    }

                    // Every owner entry is added; CarregarConfiguracao keeps only the last one.
                    XmlNode ownerConfig = procConfig.SelectSingleNode("owner");
                    if (ownerConfig != null && ownerConfig.HasChildNodes)
                    {
                        XmlNodeList ownerList = ownerConfig.SelectNodes("add");
                        foreach (XmlNode curOwnerList in ownerList)
                        {
                            String owner = curOwnerList.Attributes["owner"].Value;
                            procSecao.Owner.Add(new OwnerElement(owner));
                        }
                    }
                }

                return procSecao;
            }
            catch (Exception ex)
            {
                // The error is logged at trace level only, so a broken file looks the same as an
                // empty one unless tracing is on.
                FactoryDados.Logger.Trace(ex, "Erro ao carregar arquivo de configuração XML {0} - {1}", arqConfSql, ex.Message);
                return new ProcSection();
            }
        }

        /// <summary>
        /// Loads the configuration with no system prefix or alias, so no extra entry is added for a
        /// connection alias.
        /// </summary>
        public static void CarregarConfiguracao(string pDiretorioBase = "")
        {
            CarregarConfiguracao(string.Empty, string.Empty, pDiretorioBase);
        }

        /// <summary>
        /// Carrega a seção proc_config do app.config.
        /// </summary>
        /// <param name="pSigla">Sigla</param>
        /// <param name="pAlias">Alias</param>
        /// <param name="pDiretorioBase">Pode ser vazio.</param>
        public static void CarregarConfiguracao(string pSigla, string pAlias, string pDiretorioBase = "")
        {
            // Passing null for the access rules makes the full overload read them from the
            // ConfigSQL assemblies.
            CarregarConfiguracao(null, pDiretorioBase, pSigla, pAlias);
        }

        /// <summary>
        /// Como a anterior, mas com as regras de acesso dadas; se nulas, lê as das dlls ConfigSQL.
        /// </summary>
        public static void CarregarConfiguracao(ConfiguracaoRegrasAcesso pConfiguracaoRegrasAcesso, string pDiretorioBase, string pSigla, string pAlias)
        {
            // Rebuilds listProcs and ListaDllIgnora from the proc_config section and the ConfigSQL
            // rules, then registers every alias and sorts both lists. A prefix and alias pair adds
            // one more group that inherits the installations of every entry using that alias.
            FactoryDados.SetLogger(NLog.LogManager.GetCurrentClassLogger());

            FactoryDados.Logger.Trace("Carregar configuração: Sigla {0} | Alias {1} | Diretorio {2}", pSigla, pAlias, pDiretorioBase);

            // Both lists start empty on each call, so earlier configuration is dropped;
            // sOwnerConfig and ArrayAlias are not reset.
            ListaDllIgnora = new List<string>();
            listProcs = new ArrayProceduresPorSistemaDLL();

            ProcSection section;

            Configuration configSql = CarregarArquivoConfiguracao(pDiretorioBase);
            // Rules passed by the caller take the place of those found in the ConfigSQL
            // assemblies.
            ConfiguracaoRegrasAcesso configAcesso = pConfiguracaoRegrasAcesso ?? CarregarConfiguracaoRegrasAcesso(pDiretorioBase);

            try
            {
                // The mapped file is used when one was opened; otherwise the section comes from
                // the running application's own configuration.
                if (configSql != null)
                {
                    FactoryDados.Logger.Trace("Carrega proc config: configuration.");
                    section = (ProcSection)configSql.GetSection("proc_config");
                }
                else
                {
                    FactoryDados.Logger.Trace("Carrega proc config: ConfigurationManager.");
                    section = (ProcSection)ConfigurationManager.GetSection("proc_config");
                }
            }
            catch (Exception ex)
            {
                // A section that exists but fails to cast or load falls back to parsing the same
                // file as raw XML.
                FactoryDados.Logger.Trace(ex, "CarregarConfiguracao: GetSection");
                section = CarregarArquivoConfiguracaoXML(pDiretorioBase);
            }

            // With neither source available, a fixed default is used: the given prefix and alias
            // when both are set, plus an "AC" group for the alias "BPOACESSO". The method returns
            // before the lists are sorted and before ArrayAlias is filled.
            if (section == null && configAcesso == null)
            {
                FactoryDados.Logger.Trace("Section e acesso nulos.");
                if (!string.IsNullOrEmpty(pSigla) && !string.IsNullOrEmpty(pAlias))
                {
                    listProcs.Add(new ProceduresPorSistemaDLL(pSigla, new String[] { pAlias }, string.Empty));
                }
                listProcs.Add(new ProceduresPorSistemaDLL("AC", new String[] { "BPOACESSO" }, string.Empty, string.Empty));
                return;
            }
            else
            {
                if (section != null)
                {
                    FactoryDados.Logger.Trace("Section carregado.");

                    // Adds a group for the given alias whose installations are gathered from every
                    // configured entry that uses that alias.
                    if (!string.IsNullOrEmpty(pSigla) && !string.IsNullOrEmpty(pAlias))
                    {
                        //Prepara instalação de acordo com o ALIAS de conexão
                        ProcCollection arrProcs = section.Proc;

                        List<String> instalacoes = new List<string>();
                        foreach (ProcElement procSect in arrProcs)
                        {
                            // Each entry can list several aliases and installations separated by
                            // ";".
                            string[] udls = procSect.Udl.Split(';');
                            string[] insts = procSect.Inst.Split(';');

                            if (udls.Length > 0)
                            {
                                for (int i = 0; i < udls.Length; ++i)
                                {
                                    // For example, if one entry has udl "A1;A2" with inst "I1;I2"
                                    // and another has udl "A2" with inst "I3", then the alias "A2"
                                    // collects I1, I2 and I3 in that order, without repeats.
                                    if (udls[i] == pAlias && insts.Length > 0)
                                    {
                                        for (int k = 0; k < insts.Length; ++k)
                                        {
                                            if (!instalacoes.Contains(insts[k]))
                                            {
                                                instalacoes.Add(insts[k]);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The gathered installations are joined back as "I1;I2;I3"; with none
                        // found the new entry's Inst stays empty.
                        string strInstalacoes = string.Empty;
                        if (instalacoes.Count > 0)
                        {
                            strInstalacoes = string.Join(";", instalacoes.ToArray());
                        }

                        ProcElement newProcElement = new ProcElement(pSigla, pAlias);
                        newProcElement.Inst = strInstalacoes;
                        // The new entry is appended to the section, so the loop below turns it
                        // into a group like any configured one.
                        section.Proc.Add(newProcElement);
                    }

                    ProcCollection arrProc = section.Proc;
                    NoProcCollection arrNoProc = section.NoProc;
                    OwnerCollection arrOwner = section.Owner;

                    //Loopa a lista de itens registrados no web.config
                    foreach (ProcElement procSect in arrProc)
                    {
                        //caso seja um item "ProcAtivas", efetua a "quebra" de informações
                        //para filtrar a registrada corretamente
                        ProceduresPorSistemaDLL newProc = new ProceduresPorSistemaDLL();
                        // Each proc entry becomes one group keyed by prefix, alias list and dll.
                        newProc.Prefixo = procSect.Pref;

                        string[] udls = procSect.Udl.Split(';');
                        // Se houver apenas um elemento no array não necessita removê-lo, pois
                        // o array não será modificado.
                        if (udls.Length > 1 && string.IsNullOrEmpty(udls[udls.Length - 1])) // Remove último item do array se vazio.
                        {
                            // "A1;A2;" splits into [A1, A2, ""], and this drops the empty last
                            // alias; a lone empty alias is kept because the length is 1.
                            Array.Resize(ref udls, udls.Length - 1);
                        }
                        newProc.Udls = udls;
                        // An empty inst gives [""], a single empty installation, so the install
                        // loops still run once per alias without an installation.
                        newProc.Inst = procSect.Inst.Split(';');
                        newProc.Dll = procSect.Dll;

                        listProcs.Add(newProc);
                    }

                    foreach (NoProcElement procNot in arrNoProc)
                    {
                        //Faz a mesma coisa com os itens de "ProcNoAtivas", so que aqui
                        //serão somente as dll's que não devem carregar procs
                        ListaDllIgnora.Add(procNot.Dll.ToLower());
                    }

                    foreach (OwnerElement procOwner in arrOwner)
                    {
                        // Every owner entry overwrites the previous one, so the last one in the
                        // section wins.
                        sOwnerConfig = procOwner.Owner;
                    }
                }

                // ConfigSQL rules are merged after the section, so entries from the configuration
                // file come first and identical rules are not added twice.
                if (configAcesso != null)
                {
                    FactoryDados.Logger.Trace("Acesso carregado.");

                    foreach (ProcDLL item in configAcesso.Procs)
                    {
                        // A rule counts as present when prefix, dll and alias set match;
                        // ComparandoArray ignores order, so "A1;A2" equals "A2;A1".
                        if (!listProcs.Exists(x => x.Prefixo == item.Prefixo.ToDefaultValue() && x.Dll == item.Dll && ComparandoArray(x.Udls, item.UdlsArrayString)))
                        {
                            listProcs.Add(new ProceduresPorSistemaDLL(item.Prefixo.ToDefaultValue(), item.UdlsArrayString, item.Dll, item.Instalacoes));
                        }
                    }

                    foreach (string item in configAcesso.NoProcs)
                    {
                        // Skip names are stored in lower case and added only once.
                        if (ListaDllIgnora.Find(x => x == item.ToLower()) == null)
                        {
                            ListaDllIgnora.Add(item.ToLower());
                        }
                    }

                    // The owner from the rules applies only when the configuration file set none.
                    if (!string.IsNullOrEmpty(configAcesso.Owner) && string.IsNullOrEmpty(sOwnerConfig))
                    {
                        sOwnerConfig = configAcesso.Owner;
                    }
                }

                // Registers each distinct alias once in the shared ArrayAlias dictionary; aliases
                // added by an earlier call stay there.
                foreach (ProceduresPorSistemaDLL curProc in listProcs)
                {
                    for (int i = 0; i < curProc.Udls.Length; i++)
                    {
                        if (!ArrayProceduresPorSistemaDLL.ArrayAlias.ContainsKey(curProc.Udls[i]))
                        {
                            ArrayProceduresPorSistemaDLL.ArrayAlias.Add(curProc.Udls[i], new Alias(curProc.Udls[i]));
                        }
                    }
                }
            }

            // BinarySearch in AlimentarTodosOsScriptsInt depends on this sort and uses the same
            // default comparer.
            ListaDllIgnora.Sort();
            // The order set here decides the order in which CriarNaBase and CriarNaBasePorSite
            // visit the groups, and IniciaConfiguracao reads the SQL version from the first group
            // after sorting.
            listProcs.Sort(new ProcedurePorSistemaDLLComparer());
        }

        /// <summary>
        /// Carrega a configuração de regras de acesso das dlls ConfigSQL.
        /// </summary>
        private static ConfiguracaoRegrasAcesso CarregarConfiguracaoRegrasAcesso(string pDiretorioBase = "")
        {
            // Finds the ConfigSQL assemblies under the base folder, creates every type in them
            // that implements IConfiguracaoRegrasAcesso, and adds up what their
            // CarregarConfiguracaoRegrasAcesso methods return. The first assembly in the list
            // decides the result, because the method returns after it unless it throws while
            // reading types.
            string currDir = pDiretorioBase;

            // With no base folder the current directory is searched.
            if (string.IsNullOrWhiteSpace(currDir))
            {
                currDir = Arquivos.GetCorrenteDirectory();
            }

            FactoryDados.Logger.Trace("Carregar configuração de acesso : {0}", currDir);

            List<String> procAssembliesList = new List<String>();
            // The pattern starts with '*', so any file ending in TELVOVIO.ConfigSQL.dll in any
            // subfolder matches.
            String[] fileEntries = Directory.GetFiles(currDir, "*TELVOVIO.ConfigSQL.dll", SearchOption.AllDirectories);

            foreach (String curFile in fileEntries)
            {
                // ConfigSQL files under the PluginExe folder are left out, as in the script scan.
                if (curFile.StartsWith(Path.Combine(currDir, "PluginExe")))
                    continue;
                FactoryDados.Logger.Trace("Carregar configuração de acesso : {0}", curFile);
                procAssembliesList.Add(curFile);
            }

            // More than one ConfigSQL outside PluginExe is an error. The second check also counts
            // the TELVOVIO matches gathered above.
            if (fileEntries.Length > 1 && procAssembliesList.Count > 1) // Não pode haver mais de que um ConfigSQL.dll
            {
                // GerarErro reports the duplicate ConfigSQL assembly through the library's error
                // helper.
                JDErro.GerarErro(JDErro.ERROGENERICO, GlobalDados.ERRO_CRIAPROC_DLL_DUPLICADA);
            }

            // The IXTEREN ConfigSQL files are added after the TELVOVIO ones, so a TELVOVIO file
            // comes first in the list.
            fileEntries = Directory.GetFiles(currDir, "*IXTEREN.ConfigSQL.dll", SearchOption.AllDirectories);

            foreach (String curFile in fileEntries)
            {
                if (curFile.StartsWith(Path.Combine(currDir, "PluginExe")))
                    continue;
                FactoryDados.Logger.Trace("Carregar configuração de acesso : {0}", curFile);
                procAssembliesList.Add(curFile);
            }
            // The count here includes the TELVOVIO files found before, so one TELVOVIO and one
            // IXTEREN file together also meet this condition when the IXTEREN search itself finds
            // more than one.
            if (fileEntries.Length > 1  && procAssembliesList.Count > 1) // Não pode haver mais de que um ConfigSQL.dll
            {
                JDErro.GerarErro(JDErro.ERROGENERICO, GlobalDados.ERRO_CRIAPROC_DLL_DUPLICADA);
            }

            foreach (String curProcFile in procAssembliesList)
            {
                FactoryDados.Logger.Trace("Carrega config regra de acesso: {0}", curProcFile);

                // LoadAssemblyResolve returns null for a missing file; the config then stays empty
                // and null is returned below.
                Assembly assembly = LoadAssemblyResolve(curProcFile);

                // A fresh, empty config is built for each assembly, so results from different
                // assemblies are never combined.
                ConfiguracaoRegrasAcesso config = new ConfiguracaoRegrasAcesso();

                if (assembly != null)
                {
                    FactoryDados.Logger.Trace("Carrega tipos: {0}", assembly.FullName);

                    try
                    {
                        Type[] types = assembly.GetTypes();
                        List<Type> typeList = new List<Type>();
                        foreach (Type curType in types)
                        {
                            // The interface is matched by its simple name without regard to case,
                            // so a type qualifies even if its interface comes from a different
                            // loaded copy of the assembly.
                            Type[] temp = curType.FindInterfaces(Module.FilterTypeNameIgnoreCase, typeof(IConfiguracaoRegrasAcesso).Name);
                            if (temp.Length != 0)
                            {
                                FactoryDados.Logger.Trace("Carrega tipo: {0}", curType);
                                typeList.Add(curType);
                            }
                        }

                        foreach (Type curType in typeList)
                        {
                            // The method is looked up by name and called with no arguments; a type
                            // without a public method of that name is still created but
                            // contributes nothing.
                            MethodInfo getMethod = curType.GetMethod("CarregarConfiguracaoRegrasAcesso");

                            // Activator.CreateInstance needs a public parameterless constructor;
                            // if it throws, the catch moves on to the next assembly file.
                            object obj = Activator.CreateInstance(curType);

                            if (getMethod != null)
                            {
                                object list = getMethod.Invoke(obj, new object[] { });

                                if (list != null)
                                {
                                    // Somar adds each type's rules to the running config, so
                                    // several implementing types in one assembly are combined.
                                    config.Somar((ConfiguracaoRegrasAcesso)list);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FactoryDados.Logger.Error(ex, "CarregarConfiguracaoRegrasAcesso {0}", ex.Message);
                        // A failure while reading types skips this assembly and lets the loop try
                        // the next file.
                        continue;
                    }
                }

                // A config without procs, skip names or owner counts as nothing loaded and yields
                // null, which CarregarConfiguracao treats as having no rules.
                if (config.Procs.Count == 0 && config.NoProcs.Count == 0 && string.IsNullOrWhiteSpace(config.Owner))
                {
                    FactoryDados.Logger.Trace("Não carregou 1.");
                    return null;
                }
                else
                {
                    FactoryDados.Logger.Trace("Carregou acesso.");
                    return config;
                }
            }

            FactoryDados.Logger.Trace("Não carregou 2.");
            return null;
        }

        /// <summary>
        /// Tests whether two arrays hold the same set of strings, ignoring order and repeats. For
        /// example, [A, B] and [B, A, A] are equal, while [A] and [A, B] are not.
        /// </summary>
        public static bool ComparandoArray(String[] a1, String[] a2)
        {
            // Except returns the distinct items of the first array missing from the second; both
            // directions must come out empty.
            var lista = a1.Except(a2).ToList();
            lista.AddRange(a2.Except(a1).ToList());

            return lista.Count == 0;
        }

        /// <summary>
        /// Converts one version part of a resource folder name to VersaoSql without regard to case;
        /// an unknown name gives Desconhecida.
        /// </summary>
        private static VersaoSql ConverteVersao(string pConteudo)
        {
            try
            {
                VersaoSql vsReturn;

                if (!Enum.TryParse(pConteudo, true, out vsReturn))
                {
                    vsReturn = VersaoSql.Desconhecida;
                }

                return vsReturn;
            }
            catch
            {
                return VersaoSql.Desconhecida;
            }
        }

        /// <summary>
        /// Installs with no prefix filter, so every group is visited.
        /// </summary>
        private static int CriarNaBase(bool pSomenteDiferenca, string pUDLs)
        {
            return CriarNaBase(pSomenteDiferenca, string.Empty, pUDLs);
        }

        /// <summary>
        /// Runs the adjusted scripts of each group against every installation and alias pair and
        /// returns 1 if any script failed, or 0 otherwise. Each pair gets its own DAL from
        /// FactoryDados, and a failure is logged and counted without stopping the other scripts.
        /// </summary>
        private static int CriarNaBase(bool pSomenteDiferenca, string pSigla, string pUDLs)
        {
            int Retorno = 0;
            int iTotalErros = 0;
            int iTotalAvisos = 0;

            foreach (ProceduresPorSistemaDLL curProc in listProcs)
            {
                // The SISTEMAPADRAO group is never installed here.
                if (curProc.Udls != null && curProc.Udls.Contains("SISTEMAPADRAO"))
                {
                    continue;
                }

                // With a prefix given, only groups whose prefix equals it exactly are installed.
                if (!string.IsNullOrEmpty(pSigla) && pSigla != curProc.Prefixo)
                {
                    continue;
                }

                string[] udls = curProc.Udls;
                string[] insts = curProc.Inst;

                string cabecalho = string.Empty;
                List<Alias> aliasProcessados = new List<Alias>();

                // Installations form the outer loop and aliases the inner one; the error count
                // resets per installation, so the summary after each alias shows the running total
                // for that installation.
                for (int k = 0; k < insts.Length; k++)
                {
                    int erros = 0;
                    int avisos = 0;

                    // With a single empty installation, each alias is visited once and the header
                    // leaves out the installation.
                    for (int i = 0; i < udls.Length; i++)
                    {
                        if (insts[k].Trim() != string.Empty)
                        {
                            cabecalho = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_ALIAS, udls[i]) + " - " + string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_INSTALACAO, insts[k]);
                        }
                        else
                        {
                            cabecalho = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_ALIAS, udls[i]);
                        }

                        // This is a substring test on the whole pUDLs string, so with pUDLs
                        // "BASE10" an alias named "BASE1" also passes.
                        if (!string.IsNullOrEmpty(pUDLs) && !pUDLs.Contains(udls[i]))
                        {
                            FactoryDados.Logger.Trace("Alias {0} não existente dentro dos alias escolhidos: {1}. Próximo ...", udls[i], pUDLs);
                            continue;
                        }

                        FactoryDados.Logger.Info(cabecalho);

                        // Each alias and installation pair gets its own data access object, and
                        // every script for that pair runs through it.
                        IDALDados iDal = FactoryDados.CreateDALDados(udls[i], insts[k]);

                        // ObterNomeBase extracts the catalog name from the connection string for
                        // the log.
                        FactoryDados.Logger.Info("Base: {0}", ObterNomeBase(iDal.StringConexao()));

                        // Every alias processed is kept; the list is passed to build the error
                        // message for column errors.
                        if (aliasProcessados != null)
                        {
                            if (!aliasProcessados.Exists(x => x.Udl == udls[i]))
                            {
                                aliasProcessados.Add(new Alias(udls[i]));
                            }
                        }

                        // Cria drop trigger
                        Procedure triggerDropAlter = new Procedure(ObterTriggerDropAlterProc(), curProc, string.Empty);
                        // Each trigger script is adjusted like a procedure and run before the
                        // group's procedures; a failure is counted as an error and the procedures
                        // still run.
                        try
                        {
                            ExecutarOsComandosPorPart(triggerDropAlter.ScriptAjustado(false, udls[i], insts[k], sOwnerConfig), iDal);
                        }
                        catch (Exception ex)
                        {
                            string msg1 = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_TRIGGER, triggerDropAlter.Nome, "IXTEREN.Dados");
                            string msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, ex.Message);
                            erros++;

                            GravarLogErro(msg1, msg);
                        }

                        // Cria drop trigger
                        Procedure triggerDropAlterFunc = new Procedure(ObterTriggerDropAlterFunction(), curProc, string.Empty);
                        try
                        {
                            ExecutarOsComandosPorPart(triggerDropAlterFunc.ScriptAjustado(false, udls[i], insts[k], sOwnerConfig), iDal);
                        }
                        catch (Exception ex)
                        {
                            string msg1 = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_TRIGGER, triggerDropAlter.Nome, "IXTEREN.Dados");
                            string msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, ex.Message);
                            erros++;

                            GravarLogErro(msg1, msg);
                        }

                        // Sorting sets the order in which the procedures of a group are created in
                        // the database.
                        curProc.ListaProcedures.Sort();
                        foreach (Procedure curProcImpl in curProc.ListaProcedures)
                        {
                            try
                            {
                                // pSomenteDiferenca is passed to ScriptAjustado, which returns
                                // null to skip a procedure and an empty string when there is
                                // nothing to run.
                                string script = curProcImpl.ScriptAjustado(pSomenteDiferenca, udls[i], insts[k], sOwnerConfig);

                                if (script == null)
                                {
                                    continue;
                                }
                                if (script.Length > 0)
                                {
                                    ExecutarOsComandosPorPart(script, iDal);
                                }
                            }
                            catch (Exception Ex)
                            {
                                string msg1 = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC1, curProcImpl.Nome, curProcImpl.DLL, udls[i], insts[k]);
                                string msg = null;
                                // When the exception carries the invalid-column event ID, the
                                // message is rebuilt from the original script together with table
                                // data for the processed aliases.
                                if (Ex.Data.Contains("HelpLink.EvtID"))
                                {
                                    if (Ex.Data["HelpLink.EvtID"].ToString() == ValidaProcedure.codColunaInvalida)
                                    {
                                        List<string> lstColunasMalNomeadas = new List<string>();

                                        msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, ValidaProcedure.ObterMensagemErroComDadosTabela(lstColunasMalNomeadas, Ex.Message, curProcImpl.ScriptOriginal.ToString(), insts[k], aliasProcessados, udls[i]));
                                    }
                                    else
                                    {
                                        msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, Ex.Message);
                                    }
                                }
                                else
                                {
                                    msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, Ex.Message);
                                }
                                erros++;

                                GravarLogErro(msg1, msg);
                            }
                        }
                        // The warning count is never raised in this method, so this summary takes
                        // the error branch or the success branch.
                        if (erros > 0 || avisos > 0)
                        {
                            if (avisos == 0)
                            {
                                FactoryDados.Logger.Info(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_TERMINO_ERRO, erros);
                                Retorno = 1;
                            }
                            else if (erros == 0)
                            {
                                FactoryDados.Logger.Info(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_TERMINO_AVISO, avisos);
                                Retorno = 1;
                            }
                            else
                            {
                                FactoryDados.Logger.Info(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_TERMINO_ERRO_AVISO, erros, avisos);
                                Retorno = 1;
                            }
                        }
                        else
                        {
                            FactoryDados.Logger.Info(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_TERMINO);
                        }
                        // Prints a blank line to the console after each alias.
                        Console.WriteLine();
                    }

                    iTotalErros += erros;
                    iTotalAvisos += avisos;
                }
            }
            // The final summary points to the file of the NLog target named "logfile" when that
            // target is a FileTarget; otherwise the path shown is empty.
            if (iTotalErros > 0 || iTotalAvisos > 0)
            {
                NLog.Targets.Target nlogTarget = NLog.LogManager.Configuration.AllTargets.FirstOrDefault(t => t.Name == "logfile");
                string sLogFileLocation = "";
                if (nlogTarget is NLog.Targets.FileTarget fileTarget)
                {
                    sLogFileLocation = fileTarget.FileName.ToString();
                }

                if (iTotalAvisos == 0)
                {
                    FactoryDados.Logger.Info(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_GENERICO, iTotalErros, sLogFileLocation);
                    Retorno = 1;
                }
                else if (iTotalErros == 0)
                {
                    FactoryDados.Logger.Warn(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_WARNING, iTotalAvisos, sLogFileLocation);
                    Retorno = 1;
                }
                else
                {
                    FactoryDados.Logger.Error(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_ERROS_E_WARNINGS, iTotalErros, iTotalAvisos, sLogFileLocation);
                    Retorno = 1;
                }
            }
            else
            {
                FactoryDados.Logger.Info(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_SUCESSO);
            }

            // Returns 1 once any installation has had a failure, even if later ones succeed.
            return Retorno;
        }

        /// <summary>
        /// Ignores the prefix and runs the same install as the overload below.
        /// </summary>
        [Obsolete("Usar método sem passagem de Sigla, uma vez que a mesma não é usada")]
        private static bool CriarNaBasePorSite(bool pSomenteDiferenca, string pSigla, out string pMsg, out string pErros)
        {
            return CriarNaBasePorSite(pSomenteDiferenca, out pMsg, out pErros);
        }

        /// <summary>
        /// Runs the same install as CriarNaBase for every alias and installation without prefix or
        /// alias filters, and collects the errors as text for a caller to show. It returns true
        /// with empty pErros on success; otherwise it returns false with a summary in pMsg and the
        /// grouped errors in pErros.
        /// </summary>
        private static bool CriarNaBasePorSite(bool pSomenteDiferenca, out string pMsg, out string pErros)
        {
            StringBuilder sbErros = new StringBuilder();

            int iTotalErros = 0;
            int iTotalAvisos = 0;

            foreach (ProceduresPorSistemaDLL curProc in listProcs)
            {
                if (curProc.Udls != null && curProc.Udls.Contains("SISTEMAPADRAO"))
                {
                    continue;
                }

                string[] udls = curProc.Udls;
                string[] insts = curProc.Inst;

                string cabecalho = string.Empty;
                // cabecalhoAnt holds the last header written, so GerarLogSite prints a header line
                // only when the alias or installation changes.
                string cabecalhoAnt = string.Empty;
                List<Alias> aliasProcessados = new List<Alias>();

                for (int k = 0; k < insts.Length; k++)
                {
                    int erros = 0;
                    int avisos = 0;

                    for (int i = 0; i < udls.Length; i++)
                    {
                        if (insts[k].Trim() != string.Empty)
                        {
                            cabecalho = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_ALIAS, udls[i]) + " - " + string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_INSTALACAO, insts[k]);
                        }
                        else
                        {
                            cabecalho = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_ALIAS, udls[i]);
                        }

                        // The database name is written to the console instead of the log in this
                        // variant.
                        IDALDados iDal = FactoryDados.CreateDALDados(udls[i], insts[k]);

                        string nomebase = ObterNomeBase(iDal.StringConexao());
                        Console.WriteLine(string.Format("Base: {0}", nomebase));
                        if (!aliasProcessados.Exists(x => x.Udl == udls[i]))
                        {
                            aliasProcessados.Add(new Alias(udls[i]));
                        }

                        // Cria drop trigger
                        Procedure triggerDropAlter = new Procedure(ObterTriggerDropAlterProc(), curProc, string.Empty);
                        try
                        {
                            ExecutarOsComandosPorPart(triggerDropAlter.ScriptAjustado(false, udls[i], insts[k], sOwnerConfig), iDal);
                        }
                        catch (Exception ex)
                        {
                            string msg1 = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_TRIGGER, triggerDropAlter.Nome, "IXTEREN.Dados");
                            string msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, ex.Message);
                            erros++;

                            // Errors go into sbErros under the current header rather than to the
                            // log.
                            GerarLogSite(cabecalho, cabecalhoAnt, msg1, msg, sbErros);
                            cabecalhoAnt = cabecalho;
                        }

                        // Cria drop trigger
                        Procedure triggerDropAlterFunc = new Procedure(ObterTriggerDropAlterFunction(), curProc, string.Empty);
                        try
                        {
                            ExecutarOsComandosPorPart(triggerDropAlterFunc.ScriptAjustado(false, udls[i], insts[k], sOwnerConfig), iDal);
                        }
                        catch (Exception ex)
                        {
                            string msg1 = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_TRIGGER, triggerDropAlter.Nome, "IXTEREN.Dados");
                            string msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, ex.Message);
                            erros++;

                            GerarLogSite(cabecalho, cabecalhoAnt, msg1, msg, sbErros);
                            cabecalhoAnt = cabecalho;
                        }

                        // Procedures run in their current list order because this variant does not
                        // sort ListaProcedures first.
                        foreach (Procedure curProcImpl in curProc.ListaProcedures)
                        {
                            try
                            {
                                string script = curProcImpl.ScriptAjustado(pSomenteDiferenca, udls[i], insts[k], sOwnerConfig);

                                if (script == null)
                                {
                                    continue;
                                }
                                if (script.Length > 0)
                                {
                                    ExecutarOsComandosPorPart(script, iDal);
                                }
                            }
                            catch (Exception Ex)
                            {
                                string msg1 = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC1, curProcImpl.Nome, curProcImpl.DLL, udls[i], insts[k]);
                                string msg = null;
                                if (Ex.Data.Contains("HelpLink.EvtID"))
                                {
                                    if (Ex.Data["HelpLink.EvtID"].ToString() == ValidaProcedure.codColunaInvalida)
                                    {
                                        List<string> lstColunasMalNomeadas = new List<string>();

                                        msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, ValidaProcedure.ObterMensagemErroComDadosTabela(lstColunasMalNomeadas, Ex.Message, curProcImpl.ScriptOriginal.ToString(), insts[k], aliasProcessados, udls[i]));
                                    }
                                    else
                                    {
                                        msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, Ex.Message);
                                    }
                                }
                                else
                                {
                                    msg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_CRIACAO_PROC2, Ex.Message);
                                }

                                erros++;

                                GerarLogSite(cabecalho, cabecalhoAnt, msg1, msg, sbErros);
                                cabecalhoAnt = cabecalho;
                            }
                        }

                        // Set after each alias, so errors of a new alias or installation start
                        // with a fresh header.
                        cabecalhoAnt = cabecalho;
                    }

                    iTotalErros += erros;
                    iTotalAvisos += avisos;
                }
            }

            if (iTotalErros > 0 || iTotalAvisos > 0)
            {
                // The log path placeholder of each summary message is filled with an empty string,
                // since errors are returned in pErros instead of a log file.
                pErros = sbErros.ToString();

                if (iTotalAvisos == 0)
                {
                    pMsg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_GENERICO, iTotalErros, "");
                }
                else if (iTotalErros == 0)
                {
                    pMsg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_WARNING, iTotalAvisos, "");
                }
                else
                {
                    pMsg = string.Format(IXTEREN.Dados.App_GlobalResources.GlobalDados.ERRO_CRIAPROC_ERROS_E_WARNINGS, iTotalErros, iTotalAvisos, "");
                }
                return false;
            }
            else
            {
                pMsg = IXTEREN.Dados.App_GlobalResources.GlobalDados.MSG_CRIAPROC_SUCESSO;
                pErros = string.Empty;
                return true;
            }
        }

        /// <summary>
        /// Cria os procedimentos e funções no servidor a partir dos recursos.
        /// </summary>
        /// <returns>Retorna 1 caso haja erros, caso contrário retorna 0.</returns>
        public static int CriarProcs(bool pSomenteDiferenca = false, string pDiretorio = "", string pUDLs = "")
        {
            // Rescans every assembly before installing, so the database gets the scripts found on
            // disk now; the optional alias filter goes to CriarNaBase.
            AlimentarTodosOsScripts(pDiretorio);
            return CriarNaBase(pSomenteDiferenca, pUDLs);
        }

        /// <summary>
        /// Cria os procedimentos e funções no servidor a partir dos recursos.
        /// </summary>
        /// <returns>Retorna 1 caso haja erros, caso contrário retorna 0.</returns>
        public static int CriarProcs(string pSigla, string pDiretorio = "", string pUDLs = "")
        {
            // Installs only the groups whose prefix equals pSigla, always running every script
            // instead of only differences.
            AlimentarTodosOsScripts(pDiretorio);
            return CriarNaBase(false, pSigla, pUDLs);
        }

        public static bool CriarProcsPorSite(bool pSomenteDiferenca, out string pMsg, out string pErros, string pDiretorio = "")
        {
            // Rescans the assemblies and installs, returning the outcome as text instead of
            // through the log.
            AlimentarTodosOsScripts(pDiretorio);
            return CriarNaBasePorSite(pSomenteDiferenca, out pMsg, out pErros);
        }

        private static Encoding EncodingPadrao()
        {
            // Resources are read and .sql files are written as ISO-8859-1 (Latin-1), one byte per
            // character.
            return Encoding.GetEncoding("iso-8859-1");
        }

        private static bool ERecursoSQL(string pParam)
        {
            // Matches ".sql" anywhere in the name without regard to case, so a name that only
            // contains that text also qualifies.
            return pParam.IndexOf(".sql", StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Splits a script into batches at each CRLF followed by "GO" and runs each batch
        /// separately, because GO is a batch separator and not a SQL statement. For example,
        /// "A\r\nGO\r\nB\r\nGO" runs "A" and "\r\nB".
        /// </summary>
        private static void ExecutarOsComandosPorPart(string pSQL, IDALDados pDadosDAL)
        {
            // Scripts must use CRLF line endings; with LF only, no split happens and the whole
            // text goes as one command.
            string[] arrConteudo = pSQL.Split(new string[] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < arrConteudo.Length; i++)
            {
                // A piece consisting of only a line break, left between two GO lines, is not sent.
                if (arrConteudo[i] != "\r\n")
                {
                    string strConteudo = arrConteudo[i];
                    if (strConteudo != string.Empty)
                    {
                        pDadosDAL.ExecuteCmd2("JD_", strConteudo);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one error to the text for the site variant, starting a boxed header line whenever
        /// the alias or installation changes.
        /// </summary>
        private static void GerarLogSite(string pCabecalho, string pCabecalhoAnt, string pSubtitulo, string pMsgErro, StringBuilder pSB)
        {
            if (pCabecalho != pCabecalhoAnt)
            {
                pSB.AppendLine("***************** " + pCabecalho + " *****************");
                pSB.AppendLine();
            }

            pSB.AppendLine(pSubtitulo);
            pSB.AppendLine(pMsgErro);
            pSB.AppendLine();
        }

        /// <summary>
        /// Método que salva explicitamente as regras de acesso comoentidades.
        /// </summary>
        /// <param name="pDiretorio">Path onde buscar os arquivos e salvar a string XML.</param>
        public static void GerarRegraAcessoXML(string pDiretorio = "")
        {
            // Rescans the scripts, builds one access rule per procedure found in each group's
            // source text, then sorts the rules, stores them in ListaRegraAcesso and keeps their
            // XML form in Docregras. A parameter type missing from the type table stops the whole
            // run with a KeyNotFoundException.
            if (string.IsNullOrEmpty(pDiretorio))
            {
                pDiretorio = Arquivos.GetCorrenteDirectory();
            }

            FactoryDados.Logger.Trace("Gerar regra de acesso XML : {0}", pDiretorio);

            // Clearing the rules first means readers see null while the rescan below runs.
            ListaRegraAcesso = null; //Nulifica a variável publica
            AlimentarTodosOsScripts(pDiretorio); //Cria procs em memória

            RegraAcessoLista lstReg;
            // Under a debugger an existing ListaRegraAcesso.json is used instead of parsing the
            // scripts again.
            string json = Path.Combine(pDiretorio, "ListaRegraAcesso.json");

            if (File.Exists(json) && IsDevelopment())
            {
                lstReg = Newtonsoft.Json.JsonConvert.DeserializeObject<RegraAcessoLista>(File.ReadAllText(json));
            }
            else
            {
                lstReg = new RegraAcessoLista();

                // Maps SQL parameter types, in lower case, to the type names used in the rules,
                // such as "nvarchar" to "string" and "bigint" to "int64"; any other type, such as
                // "decimal", is rejected below.
                Dictionary<string, string> aliasTipos = new Dictionary<string, string>()
                {
                    {"varchar", "string"},
                    {"nvarchar", "string"},
                    {"char", "string"},
                    {"text", "string"},
                    {"byte", "boolean"},
                    {"integer", "int"},
                    {"bigint", "int64"},
                    {"int", "int"},
                    {"numeric", "double"},
                    {"tinyint", "int"},
                    {"smallint", "int"},
                    {"bit", "bool"},
                    {"float", "double"},
                    {"smalldatetime", "datetime"},
                    {"datetime", "datetime"},
                    {"image", "binary"},
                    {"money", "double"},
                    {"uniqueidentifier", "Guid"}
                };

                // The SISTEMAPADRAO group gets no rules.
                foreach (ProceduresPorSistemaDLL curProc in listProcs)
                {
                    if (curProc.Udls != null && curProc.Udls.Contains("SISTEMAPADRAO"))
                        continue;

                    // Sorting first makes the rule order follow the same order used for
                    // installing, before the final sort of the list.
                    curProc.ListaProcedures.Sort();

                    //Faz a extração das procs do scrit (texto) e armazena em memória

                    string scripts = curProc.ListaProcedures.ScriptsOriginais().ToString();
                    // Each rule records the group's aliases in the string form given by
                    // UdlsToString.
                    string udls = curProc.UdlsToString();
                    // regPegaCampos finds each procedure header in the joined script text, with
                    // the name in the "proc" group and its parameter list in "campos".
                    MatchCollection matches = Procedure.regPegaCampos.Matches(scripts);
                    for (int i = 0; i < matches.Count; i++)
                    {
                        Regra regra = new Regra();
                        string ID = matches[i].Groups["proc"].Value;
                        regra.IDProc = ID;
                        // A name containing "sel" in any case returns a dataset and any other
                        // returns an int; for example, "usp_SelCliente" gives dataset and
                        // "usp_InsCliente" gives int.
                        regra.TipoRetorno = (ID.ToLower().Contains("sel") ? "dataset" : "int");
                        regra.Alias = udls;
                        // regSeparaCampos splits the parameter list into column, type and
                        // direction groups.
                        MatchCollection fields = Procedure.regSeparaCampos.Matches(matches[i].Groups["campos"].Value);

                        //Remove todos os campos com arroba duplo e faz a conversão de tipos

                        int qtdcharArroba;
                        // If the parameter list matches regValida2Arroba, every name in this
                        // procedure gets "@@" put in front; otherwise it gets "@".
                        if (Procedure.regValida2Arroba.IsMatch(matches[i].Groups["campos"].Value))
                        {
                            qtdcharArroba = 2;
                        }
                        else
                        {
                            qtdcharArroba = 1;
                        }
                        string arrobas = new string('@', qtdcharArroba);

                        for (int j = 0; j < fields.Count; j++)
                        {
                            // The captured column name is used without its leading at signs, which
                            // the prefix chosen above puts back.
                            string col = arrobas + fields[j].Groups["col"].Value; ;
                            string tipo = fields[j].Groups["tipo"].Value;
                            string param = fields[j].Groups["param"].Value;
                            try
                            {
                                // A direction containing "output" in any case makes an output
                                // parameter; anything else, including no direction, is input.
                                RegraParametro regParam = new RegraParametro()
                                {
                                    Nome = col,
                                    Tipo = aliasTipos[tipo.ToLower()],
                                    TipoParametro = (param.ToLower().Contains("output") ? "output" : "input")
                                };

                                regra.Parametros.Add(regParam);
                            }
                            catch (KeyNotFoundException Ex)
                            {
                                FactoryDados.Logger.Error(Ex, "Erro ao tentar criar regra para a procedure {Procedure} - Tipo de campo inválido {Campo}", ID, tipo.ToLower());
                                // The error message names the lower-cased type that is missing
                                // from the table.
                                throw new KeyNotFoundException(string.Format(GlobalDados.ERRO_CRIAPROC_CHAVE_NAO_ENCONTRADA, tipo.ToLower()));
                            }
                        }

                        //Salva na variável de regras em memória
                        FactoryDados.Logger.Trace("Adiciona item na lista {0}.", regra.IDProc);
                        lstReg.Add(regra);
                    }
                }
            }

            // ListaDllIgnora is replaced with a new list holding the same names.
            List<string> stringsList = new List<string>(ListaDllIgnora);
            ListaDllIgnora.Clear();
            ListaDllIgnora = stringsList;

            // The rules are sorted before they are published and serialized, so the JSON cache and
            // the XML come out in the same order.
            lstReg.Sort();
            ListaRegraAcesso = lstReg;

            // Saves the rules so that a later run under a debugger can skip the parsing.
            if (IsDevelopment())
            {
                // Preserve references of duplicate objects by using a reference to the original object.
                var settings = new Newtonsoft.Json.JsonSerializerSettings { PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.Objects };

                string strJsonListaRegraAcesso = Newtonsoft.Json.JsonConvert.SerializeObject(
                    lstReg,
                    Newtonsoft.Json.Formatting.Indented,
                    settings);

                File.WriteAllText(Path.Combine(pDiretorio, "ListaRegraAcesso.json"), strJsonListaRegraAcesso);
            }

            // Docregras holds the XmlSerializer form of the sorted list.
            GravarRegraAcessoXML(ToXML<RegraAcessoLista>(ListaRegraAcesso));
        }

        /// <summary>
        /// Writes one install failure to the log as "heading - message".
        /// </summary>
        private static void GravarLogErro(string pSubtitulo, string pMsgErro)
        {
            FactoryDados.Logger.Error("{0} - {1}", pSubtitulo, pMsgErro);
        }

        /// <summary>
        /// Appends a "USE database" line and a GO before the script, so each block in Scripts.sql
        /// runs against its own database. Nothing is written when the database name or the script
        /// is empty.
        /// </summary>
        private static void GravarProcsArquivoUnico(string pPath, string pBaseDeDados, string pSql)
        {
            if (!string.IsNullOrEmpty(pBaseDeDados) && !string.IsNullOrEmpty(pSql))
            {
                StringBuilder script = new StringBuilder();
                script.AppendLine("USE " + pBaseDeDados);
                script.AppendLine("GO");

                File.AppendAllText(pPath, script.ToString(), EncodingPadrao());
                File.AppendAllText(pPath, pSql, EncodingPadrao());
            }
        }

        /// <summary>
        /// Parses the serialized rules and publishes them through the public Docregras property;
        /// invalid XML throws and leaves the old document in place.
        /// </summary>
        private static void GravarRegraAcessoXML(string pXML)
        {
            XmlDocument XmlDoc = new XmlDocument();
            XmlDoc.LoadXml(pXML);

            Docregras = XmlDoc;
        }

        private static void IniciaConfiguracao(string pDiretorioBase = "")
        {
            // Configuration is loaded only when missing, so a later call with a different folder
            // keeps the first configuration.
            if (listProcs == null || ListaDllIgnora == null)
            {
                CarregarConfiguracao(pDiretorioBase);
            }

            if (listProcs != null && listProcs.Count > 0)
            {
                // Opens a connection for the first group's first alias, and its first installation
                // if it has one, to read the server version; this needs a reachable database and a
                // group with at least one alias.
                vsVersaoSQL = FactoryDados.CreateDALDados(listProcs[0].Udls[0], listProcs[0].Inst.Length > 0 ? listProcs[0].Inst[0] : string.Empty).ObterVersaoSQL();
            }
        }

        public static string ObterArquivoConfig(string pDiretorioBase)
        {
            // Looks in a folder for an application configuration file: first any *.exe.config in
            // the folder itself, then web.config one level up from a \bin folder, then
            // appsettings.json, appsettings.Staging.json and appsettings.Development.json. It
            // returns the first one found, or an empty string when none exists or the search
            // fails.
            FactoryDados.Logger.Trace("ObterArquivoConfig: {0}", pDiretorioBase);

            try
            {
                // Tenta encontrar na raíz um arquivo .exe.config
                string[] arquivosExe = Directory.GetFiles(pDiretorioBase, "*.exe.Config", SearchOption.TopDirectoryOnly);
                // With several .exe.config files, the first one Directory.GetFiles returns is
                // used.
                if (arquivosExe.Length > 0)
                {
                    FactoryDados.Logger.Trace("Arquivo config encontrado: {0}", arquivosExe[0]);
                    return arquivosExe[0];
                }

                // Tenta encontrar web.config uma pasta acima, caso o diretório base termine com /bin
                if (pDiretorioBase.EndsWith(@"\bin", StringComparison.InvariantCultureIgnoreCase))
                {
                    // For a folder such as C:\site\bin, this looks for C:\site\web.config.
                    string webConfig = UtilWebConfig.GetFullPath(pDiretorioBase, ".." + @"\web.config");
                    FactoryDados.Logger.Trace("Verificando arquivo web.config no caminho: {0}", webConfig);
                    
                    if (File.Exists(webConfig))
                    {
                        FactoryDados.Logger.Trace("Arquivo web.config encontrado: {0}", webConfig);
                        return webConfig;
                    }
                }

                // Tenta encontrar appsettings na raíz
                string appsettings = Path.Combine(pDiretorioBase, "appsettings.json");
                if (File.Exists(appsettings))
                {
                    FactoryDados.Logger.Trace("Arquivo appsettings.json encontrado: {0}", appsettings);
                    return appsettings;
                }

                appsettings = Path.Combine(pDiretorioBase, "appsettings.Staging.json");
                if (File.Exists(appsettings))
                {
                    FactoryDados.Logger.Trace("Arquivo appsettings.Staging.json encontrado: {0}", appsettings);
                    return appsettings;
                }

                appsettings = Path.Combine(pDiretorioBase, "appsettings.Development.json");
                if (File.Exists(appsettings))
                {
                    FactoryDados.Logger.Trace("Arquivo appsettings.Development.json encontrado: {0}", appsettings);
                    return appsettings;
                }

                FactoryDados.Logger.Trace("Nenhum arquivo config encontrado em: {0}", pDiretorioBase);

                // An empty result tells ObterDireatorioConfigSqlUtil to go on with its own search.
                return string.Empty;
            }
            catch (Exception ex)
            {
                FactoryDados.Logger.Error(ex, "Erro ao executar ObterArquivoConfig");
                return string.Empty;
            }
        }

        private static bool IsDevelopment()
        {
            return Debugger.IsAttached;
        }

        /// <summary>
        /// Returns the path of the configuration file that holds proc_config. The start is the
        /// given path, overridden by the AppDomain's APP_CONFIG_FILE value and defaulting to the
        /// base directory. If the start is not a file, ObterArquivoConfig searches for one;
        /// otherwise a TELVOVIO.SQL.exe.config next to the application's settings, or in its bin
        /// folder, is returned. The returned path may not exist, which callers check.
        /// </summary>
        public static string ObterDireatorioConfigSqlUtil(string pDiretorioBase = "")
        {
            string arquivoAppOriginal = pDiretorioBase;

            FactoryDados.Logger.Trace("ObterDireatorioConfigSqlUtil: {0}", pDiretorioBase);

            //Tenta obter o caminho do arquivo de configuração do ".net core"
            string otherConfigFileDir = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE")?.ToString();

            // A configuration file path set for the AppDomain takes priority over the given
            // folder.
            if (!string.IsNullOrWhiteSpace(otherConfigFileDir))
            {
                arquivoAppOriginal = otherConfigFileDir;
            }

            if (string.IsNullOrWhiteSpace(arquivoAppOriginal))
            {
                arquivoAppOriginal = AppDomain.CurrentDomain.BaseDirectory;
            }

            // When the start is a folder, such as the base directory, an application configuration
            // file found in it is returned directly.
            if (!File.Exists(arquivoAppOriginal))
            {
                string strConfigSqlUtil = ObterArquivoConfig(arquivoAppOriginal);
                if (File.Exists(strConfigSqlUtil))
                {
                    return strConfigSqlUtil;
                }
            }

            // For a folder path with a trailing separator, such as "C:\site\bin\", this gives
            // "C:\site\bin"; without the separator it gives the parent folder.
            String curConfigFileDirectory = Path.GetDirectoryName(arquivoAppOriginal);


            //Aqui ele busca o arquivo de configuração na raiz
            if (!File.Exists(arquivoAppOriginal))
            {
                // From a \bin folder whose path does not contain "BPO.Servicos", the web.config
                // one level up is used as the application configuration.
                if (curConfigFileDirectory.EndsWith(@"\bin", StringComparison.InvariantCultureIgnoreCase) 
                    && !curConfigFileDirectory.Contains("BPO.Servicos"))
                {
                    arquivoAppOriginal = UtilWebConfig.GetFullPath(curConfigFileDirectory, ".." + @"\web.config");
                }
                else if (Path.GetFileName(arquivoAppOriginal).Replace(".vshost.", ".").Equals("TELVOVIO.SQL.exe.config", StringComparison.InvariantCultureIgnoreCase))
                {
                    // When the start is the SQL tool's own configuration, ignoring a ".vshost."
                    // part, the first *.exe.config in the same folder takes its place.
                    string[] files = Directory.GetFiles(curConfigFileDirectory, "*.exe.Config", SearchOption.TopDirectoryOnly);
                    if (files.Length > 0)
                        arquivoAppOriginal = files[0];
                }
                else if (Path.GetFileName(arquivoAppOriginal).Replace(".vshost.", ".").Equals("IXTEREN.SQL.exe.config", StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] files = Directory.GetFiles(curConfigFileDirectory, "*.exe.Config", SearchOption.TopDirectoryOnly);
                    if (files.Length > 0)
                        arquivoAppOriginal = files[0];
                }
            }

            FactoryDados.Logger.Trace("RetornarDiretorioAppSettingsWebConfig {0}", arquivoAppOriginal);
            // UtilWebConfig gives the location of the application settings for that file, or an
            // empty string when it finds none.
            String caminhoAppSettings = UtilWebConfig.RetornarDiretorioAppSettingsWebConfig(arquivoAppOriginal);
            FactoryDados.Logger.Trace("RetornarDiretorioAppSettingsWebConfig {0}", caminhoAppSettings);

            if (String.IsNullOrEmpty(caminhoAppSettings))
            {
                // Tentar encontrar na raíz
                if (Path.GetExtension(Path.GetFileNameWithoutExtension(arquivoAppOriginal)).Equals(".EXE", StringComparison.InvariantCultureIgnoreCase))
                {
                    // For an executable the SQL tool's configuration is expected beside it; for a
                    // web application it is expected in the bin folder.
                    return Path.Combine(curConfigFileDirectory, "TELVOVIO.SQL.exe.config");
                }
                else
                {
                    return Path.Combine(curConfigFileDirectory, @"bin\TELVOVIO.SQL.exe.config");
                }
            }
            else
            {
                // The SQL tool's configuration is looked for beside the settings location first
                // and then in the Bin subfolder of the start folder.
                string configSqlUtil = Path.Combine(Path.GetDirectoryName(caminhoAppSettings), "TELVOVIO.SQL.exe.config");
                if (!File.Exists(configSqlUtil))
                {
                    configSqlUtil = Path.Combine(Path.Combine(curConfigFileDirectory, "Bin"), "TELVOVIO.SQL.exe.config");
                }
                return configSqlUtil;
            }
        }

        /// <summary>
        /// Returns the part of a resource name from the first "SQL." onward, split into at most
        /// four pieces: "SQL", the version, the folder and the rest. Names without that text or
        /// with fewer than four pieces throw.
        /// </summary>
        private static string[] ObterEstruturaPastaSQL(string pRecurso)
        {
            // The search is case-sensitive and takes the first match.
            int index = pRecurso.IndexOf("SQL.");

            if (index < 0)
            {
                throw new Exception(string.Format(GlobalDados.ERRO_CRIAPROC_PASTA_SQL_INCORRETO, pRecurso));
            }

            string info = pRecurso.Substring(index);

            // With a limit of 4, the last piece keeps its dots: "SQL.Comum.AC_Geral.p.sql" gives
            // [SQL, Comum, AC_Geral, p.sql].
            string[] arrDados = info.Split(new[] { '.' }, 4);

            if (arrDados.Length < 4)
            {
                throw new Exception(string.Format(GlobalDados.ERRO_CRIAPROC_PASTA_SQL_INCORRETO, pRecurso));
            }

            return arrDados;
        }

        /// <summary>
        /// Scans the assemblies only when no configuration has been loaded; once listProcs exists
        /// it is returned as it stands, even if no scan has run yet.
        /// </summary>
        public static ArrayProceduresPorSistemaDLL ObterListProcedures(string pDiretorio = "")
        {
            if (listProcs == null)
            {
                AlimentarTodosOsScripts(pDiretorio);
            }

            return listProcs;
        }

        private static string ObterNomeBase(string pStringConexao)
        {
            // The catalog name must be followed by ";" and may contain only word characters, so
            // "Initial Catalog=Db1;" gives "Db1", while a catalog at the very end without ";"
            // gives an empty string.
            Regex rePegarBase = new Regex(@"Catalog\s*=\s*(?<db>\w*)\s*;", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            return rePegarBase.Match(pStringConexao).Groups["db"].Value;
        }

        /// <summary>
        /// Derives the system prefix that links a resource to the groups configured for its dll.
        /// Resources under ".Procedures" are linked by alias instead and have no prefix.
        /// </summary>
        private static string ObterPrefixoSistema(string pRecurso)
        {
            if (pRecurso.Contains(".Procedures")) 
                return String.Empty;

            string[] arrDados = ObterEstruturaPastaSQL(pRecurso);
            string info = arrDados[2];
            // The prefix is the folder name up to the first "_", or its first two characters when
            // there is none; "AC_Geral" and "ACGE" both give "AC".
            int iPos = info.IndexOf("_");
            if (iPos < 0)
            {
                return info.Substring(0, 2);
            }

            return info.Substring(0, iPos);
        }

        /// <summary>
        /// Keeps the names that ERecursoSQL accepts, in the order the assembly lists them.
        /// </summary>
        private static string[] ObterRecursosSQL_E_SequenciaExecucao(string[] pResourceNames)
        {
            ArrayList list = new ArrayList();
            // The LINQ query only filters; it neither sorts nor removes repeated names.
            foreach (string row in from string str in pResourceNames where (ERecursoSQL(str)) select str)
            {
                list.Add(row);
            }

            string[] sqlResources = new string[list.Count];
            Array.Copy(list.ToArray(), sqlResources, list.Count);
            return sqlResources;
        }

        /// <summary>
        /// The result is wrapped in a Procedure and run before each group's scripts in CriarNaBase
        /// and CriarNaBasePorSite.
        /// </summary>
        private static String ObterTriggerDropAlterFunction()
        {
            return string.Empty;
        }

        private static String ObterTriggerDropAlterProc()
        {
            return string.Empty;
        }

        /// <summary>
        /// Joins the scripts of every group except SISTEMAPADRAO, with no alias, installation or
        /// difference filter. It does not scan assemblies, so the text holds whatever procedures an
        /// earlier scan left in listProcs.
        /// </summary>
        public static string PegaScriptPronto(string pDiretorioBase = "")
        {
            IniciaConfiguracao(pDiretorioBase);
            StringBuilder result = new StringBuilder();
            foreach (ProceduresPorSistemaDLL curProc in listProcs)
            {
                // Unlike the other loops, this one also takes groups whose alias list is null.
                if (curProc.Udls == null || !curProc.Udls.Contains("SISTEMAPADRAO"))
                {
                    result.AppendLine(curProc.Scripts(false, string.Empty, string.Empty).ToString());
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Writes one file per alias and installation, not a single file.
        /// </summary>
        public static void SalvarProcs(string pPath, bool pSomenteDiferenca, string pDiretorio = "")
        {
            SalvarProcs(pPath, pSomenteDiferenca, false, pDiretorio);
        }

        public static void SalvarProcs(string pPath, bool pSomenteDiferenca, bool pArquivoUnico, string pDiretorio = "")
        {
            // The scan runs before every export, so the files match the assemblies now on disk.
            AlimentarTodosOsScripts(pDiretorio);
            // This sort changes the order of the shared listProcs, which later calls in the same
            // process keep until CarregarConfiguracao runs again.
            listProcs.Sort(new ProcedurePorSistemaDLLComparerOrderAliasDLL());

            // In single-file mode everything goes to Scripts.sql in blocks that each start with a
            // USE for the target database.
            if (pArquivoUnico)
            {
                // The file is deleted first because GravarProcsArquivoUnico only appends.
                string path = Path.Combine(pPath, "Scripts.sql");
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                foreach (ProceduresPorSistemaDLL curProc in listProcs)
                {
                    if (curProc.Udls != null && curProc.Udls.Contains("SISTEMAPADRAO"))
                    {
                        continue;
                    }

                    string[] insts = curProc.Inst;

                    curProc.ListaProcedures.Sort();

                    // Groups with at least one named installation take the database name from
                    // Instalacoes for each installation and alias pair.
                    if (insts != null && insts.Length > 0 && !string.IsNullOrEmpty(insts[0]))
                    {
                        for (int k = 0; k < insts.Length; k++)
                        {
                            if (curProc.Udls == null) continue;

                            foreach (string strAlias in curProc.Udls)
                            {
                                // Instalacoes.Ambientes gives the installation's settings for the
                                // alias; only its database name is used here.
                                Instalacao instalacao = Instalacoes.Ambientes(insts[k], strAlias);
                                string script = string.Empty;
                                foreach (Procedure curProcImpl in curProc.ListaProcedures)
                                {
                                    script += curProcImpl.ScriptAjustado(pSomenteDiferenca, strAlias, insts[k], sOwnerConfig);
                                    script += Environment.NewLine;
                                }
                                // Each installation and alias pair adds one block holding all of
                                // the group's procedures, in the sorted order.
                                GravarProcsArquivoUnico(path, instalacao.BaseDados, script);
                            }
                        }
                    }
                    else if (curProc.Udls != null)
                    {
                        // Without installations, the database comes from the Initial Catalog of
                        // the alias's connection string, using the CODAMBIENTE setting as the
                        // environment code.
                        foreach (string strAlias in curProc.Udls)
                        {
                            string sCodAmbiente = ManagerAppSettings.GetValue("CODAMBIENTE") ?? string.Empty;
                            // Opens no connection; only the connection string is read. An alias
                            // whose string has no Initial Catalog is skipped.
                            string basedados = BaseDeDadosStringDeConexao(FactoryDados.CreateDALDados(strAlias, sCodAmbiente).StringConexao());
                            if (!string.IsNullOrEmpty(basedados))
                            {
                                string script = string.Empty;
                                foreach (Procedure curProcImpl in curProc.ListaProcedures)
                                {
                                    script += curProcImpl.ScriptAjustado(pSomenteDiferenca, strAlias, string.Empty, sOwnerConfig);
                                    script += Environment.NewLine;
                                }
                                GravarProcsArquivoUnico(path, basedados, script);
                            }
                        }
                    }
                }
            }
            else
            {
                // First pass: deletes every file that will be written, because the second pass
                // appends and several groups can share the same alias and installation file.
                foreach (ProceduresPorSistemaDLL curProc in listProcs)
                {
                    if (curProc.Udls != null && curProc.Udls.Contains("SISTEMAPADRAO"))
                    {
                        continue;
                    }
                    string[] insts = curProc.Inst;

                    for (int k = 0; k < insts.Length; k++)
                    {
                        string instString = string.Empty;

                        if (insts[k].Trim() != string.Empty)
                        {
                            instString = "[" + insts[k] + "]";
                        }

                        if (curProc.Udls != null)
                        {
                            foreach (string udls in curProc.Udls)
                            {
                                // File.Delete does not fail when the file is absent, so a first
                                // export works. Names look like "BASE1[I1].sql", or "BASE1.sql"
                                // with no installation.
                                File.Delete(Path.Combine(pPath, udls + instString + ".sql"));
                            }
                        }
                    }
                }

                // Second pass: appends each group's sorted procedures to its alias and
                // installation files, in the order listProcs was sorted above.
                foreach (ProceduresPorSistemaDLL curProc in listProcs)
                {
                    if (curProc.Udls != null && curProc.Udls.Contains("SISTEMAPADRAO"))
                    {
                        continue;
                    }
                    string[] insts = curProc.Inst;
                    curProc.ListaProcedures.Sort();

                    for (int k = 0; k < insts.Length; k++)
                    {
                        string instString = string.Empty;

                        if (insts[k].Trim() != string.Empty)
                        {
                            instString = "[" + insts[k] + "]";
                        }

                        if (curProc.Udls != null)
                        {
                            foreach (string udls in curProc.Udls)
                            {
                                string path = Path.Combine(pPath, udls + instString + ".sql");
                                foreach (Procedure curProcImpl in curProc.ListaProcedures)
                                {
                                    string script = curProcImpl.ScriptAjustado(pSomenteDiferenca, udls, insts[k], sOwnerConfig);
                                    // Scripts are added with no separator in between; if
                                    // ScriptAjustado returns null, nothing is written.
                                    File.AppendAllText(path, script, EncodingPadrao());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads one script resource, decodes it when it is stored as Base64, and adds its
        /// procedures to every group it belongs to. A resource that matches no group is read but
        /// not stored.
        /// </summary>
        private static void SalvaScript(string recurso, Assembly pAsm, string pArquivo)
        {
            // The resource is read as Latin-1 to match the encoding used when files are written.
            StreamReader leitor = new StreamReader(pAsm.GetManifestResourceStream(recurso), EncodingPadrao());
            var scriptResource = leitor.ReadToEnd();
            leitor.Close();

            // Base64 content is passed through CripMD5JD before parsing; plain text is used as it
            // is.
            if (Caracter.StringEmBase64(scriptResource))
            {
                scriptResource = new CripMD5JD().Descriptografar(scriptResource);
            }

            // sPrefixo is used only for resources outside ".Procedures", to match the groups
            // configured for this dll.
            string sPrefixo = ObterPrefixoSistema(recurso);
            string sDll = Path.GetFileName(pArquivo);
            string sLocation = pArquivo;

            FactoryDados.Logger.Trace("Salva script: {0}", recurso);

            int intChangeSetId;
            int? release;
            // The change set and release read from the assembly are stored on each Procedure
            // created from it.
            Arquivos.ObterChangeSetReleaseModoReflection(pAsm, out intChangeSetId, out release);

            int[] arrPosicoes;

            // Resources under ".Procedures" are assigned by alias name instead of by dll and
            // prefix.
            if (recurso.Contains(".Procedures"))
            {
                // SISTEMAPADRAO scripts go to a group with that single alias, created on first
                // use; the install and export loops skip that group.
                if (recurso.Contains(".SISTEMAPADRAO"))
                {
                    arrPosicoes = listProcs.IndexOfUdlArray("SISTEMAPADRAO");

                    // The new group is appended without sorting again, so it goes to the end of
                    // listProcs.
                    if (arrPosicoes.Length == 0)
                    {
                        listProcs.Add(new ProceduresPorSistemaDLL(new[] { "SISTEMAPADRAO" }));
                        arrPosicoes = listProcs.IndexOfUdlArray("SISTEMAPADRAO");
                    }
                }
                else
                {
                    // The third element from the end of the name is the alias; for
                    // "X.Procedures.BASE1.p.sql" that is "BASE1".
                    var elementos = recurso.Split('.');
                    arrPosicoes = listProcs.IndexOfUdlArray(elementos[elementos.Length - 3]);
                }
            }
            else
            {
                // Every group whose dll and prefix match receives the scripts; the same script can
                // therefore belong to several groups.
                arrPosicoes = listProcs.IndexOfDllPrefixoArray(sDll, sPrefixo);
            }

            // A resource can hold several procedures; regSeparaProceduresRecurso splits it, and
            // each match contributes its "PROCEDURE" group.
            MatchCollection procedureMatches = Procedure.regSeparaProceduresRecurso.Matches(scriptResource);

            if (procedureMatches.Count > 0)
            {
                foreach (Match m in procedureMatches)
                {
                    Group procedureScriptGroup = m.Groups["PROCEDURE"];
                    // A match without the PROCEDURE group adds nothing.
                    if (!procedureScriptGroup.Success)
                        continue;

                    // acha a posição da procedure no array e adiciona
                    foreach (int pos in arrPosicoes)
                    {
                        // Each group gets its own Procedure object, built with a reference to that
                        // group.
                        listProcs[pos].ListaProcedures.Add
                            (
                            new Procedure(procedureScriptGroup.Value, listProcs[pos], sDll, intChangeSetId, release, sLocation, recurso)
                            );
                    }
                }
            }
            else
            {
                // With no match, the whole resource becomes one Procedure in each matching group.
                foreach (int pos in arrPosicoes)
                {
                    listProcs[pos].ListaProcedures.Add
                        (
                        new Procedure(scriptResource, listProcs[pos], sDll, intChangeSetId, release, sLocation, recurso)
                        );
                }
            }
        }

        /// <summary>
        /// Método que serializa uma entidade em XML.
        /// </summary>
        /// <typeparam name="T">Type da entidade.</typeparam>
        /// <param name="obj">Objeto a ser serializado.</param>
        /// <returns>String XML do objeto.</returns>
        public static string ToXML<T>(T obj)
        {
            // Serializes obj with XmlSerializer into an in-memory writer and returns the text;
            // because the writer is a StringWriter, the XML declaration states UTF-16.
            System.IO.StringWriter strXML;
            //Cria um stringwriter para armazenar a string
            using (strXML = new System.IO.StringWriter(new System.Text.StringBuilder()))
            {
                //Instancia um objeto XMLSerializer para serializar o objeto enviado
                XmlSerializer xmlSerial = new XmlSerializer(typeof(T));
                // Serialization needs T to be public with a public parameterless constructor, or
                // XmlSerializer throws.
                xmlSerial.Serialize(strXML, obj);
                return strXML.ToString();
            }
        }

        /// <summary>
        /// One chosen script resource in AlimentarScripts; Nome, PastaArquivo and CaminhoAteVersao
        /// form the key, and Recurso is the manifest name that gets loaded.
        /// </summary>
        private sealed class RecursoSQL
        {
            /// <summary>
            /// Lower-cased file name, such as "minha.sql"; the version folder is not part of it, so
            /// common and version-specific variants share it.
            /// </summary>
            public string Nome { get; set; }
            public string Recurso { get; set; }
            public string PastaArquivo { get; set; }
            public string CaminhoAteVersao { get; set; }
        }

        /// <summary>
        /// Named list type for the chosen resources, searched with Exists and FindIndex by key.
        /// </summary>
        private sealed class RecursosSQL : List<RecursoSQL>
        {
        }
    }
}
