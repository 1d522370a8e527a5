using IXTEREN.Padrao.DML;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Util;
using IXTEREN.Util.DML;

#if NETSTANDARD
using System.Data.SqlClient;
#else
#endif
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using NLog;

namespace IXTEREN.Gmud.Lib.Managers
{
    /// <summary>
    /// classe .cmd para gravar as rotinas de menu do acesso
    /// </summary>
    internal static class GravarMenuCmd
    {
        private static Dictionary<string, string> metodosDisponiveis;
        private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        #region Métodos Privados
        /// <summary>
        /// Método responsável por carregar a DLL e armazenar os métodos disponíveis
        /// </summary>
        private static void CarregarMetodosWsDisponiveis(string pDiretorioBase = "")
        {
            if (string.IsNullOrEmpty(pDiretorioBase))
                pDiretorioBase = Arquivos.GetCorrenteDirectory();

            metodosDisponiveis = null;

            try
            {
                var arquivos = Directory.GetFiles(pDiretorioBase, "*.dll", SearchOption.AllDirectories);

                foreach (var arquivo in arquivos)
                {
                    Assembly assembly;

                    try
                    {
                        assembly = Assembly.Load(File.ReadAllBytes(arquivo));
                    }
                    catch (BadImageFormatException)
                    {
                        continue;
                    }

                    if (assembly != null)
                    {
                        var type = assembly.GetType("MetodosDisponiveis");

                        if (type != null)
                        {
                            var method = type.GetMethod("RetornarMetodosDisponiveis");

                            if (method != null)
                            {
                                var metodosRetorno = method.Invoke(type, Array.Empty<object>());

                                if (metodosRetorno != null)
                                {
                                    metodosDisponiveis = (Dictionary<string, string>)metodosRetorno;

                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "JD.SQL.EXE");
            }
        }

        /// <summary>
        /// Método responsável por listar os arquivos que serão tratados
        /// </summary>
        public static int GravarRotinasAcesso(string pDiretorioBase = "")
        {
            var qtdWeb = GravarRotinasWebSiteMap(pDiretorioBase, out string pSistema);
            var qtdFuncionalidades = GravarRotinasFuncionalidades(pDiretorioBase, pSistema);

            if (qtdFuncionalidades is null)
            {
                _logger.Info("Não foram encontradas rotinas de funcionalidades.");
            }

            if (qtdFuncionalidades == -1)
            {
                _logger.Error("Erro ao incluir rotinas de funcionalidades.");
            }

            return qtdWeb + (qtdFuncionalidades is null ? 0 : (int)qtdFuncionalidades);
        }

        /// <summary>
        /// Método responsável por listar os arquivos que serão tratados
        /// </summary>
        public static int GravarParametrosRotina(string pDiretorioBase)
        {
            var arquivoSitemap = UtilWebConfig.PegarArquivoWebSiteMap(pDiretorioBase);

            if (!File.Exists(arquivoSitemap))
            {
                _logger.Warn("Arquivo .sitemap não existe {File}", arquivoSitemap);

                return -1;
            }

            var sistema = string.Empty;
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(arquivoSitemap);

            sistema = ProcurarNomeSistema(xmlDoc.FirstChild);
            if (string.IsNullOrWhiteSpace(arquivoSitemap))
            {
                _logger.Info("Não foi possível encontrar o arquivo .sitemap");

                return -1;
            }

            try
            {
                var listaDeParametrosDisponiveis = ProcurarListaParametrosRotina(sistema, pDiretorioBase);

                if (listaDeParametrosDisponiveis.Count <= 0)
                {
                    _logger.Info("Nenhum parametro encontrado para o sistema {0}.", sistema);

                    return -1;
                }

                var methodName = "IncluirParametrosRotina";
                var tiposAcessoClassName = "DML.TiposAcesso";
                var converterMethodName = "ConverterTipoProduto";
                var className = "BLL.BoParametrosRotina";
                var result =
                    IncluirParametrosRotinas(default, pDiretorioBase, listaDeParametrosDisponiveis, className, methodName, tiposAcessoClassName, converterMethodName);

                if (result == 0)
                {
                    _logger.Info("Incluiu os parâmetros de rotina com sucesso.");

                    return result;
                }

                _logger.Warn("Não foi possivel incluir os parâmetros de rotina.");

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Erro em GravarParametrosRotinaSistema");

                return -1;
            }
        }

        /// <summary>
        /// Realiza a inclusão das rotinas vindas do arquivo .sitemap
        /// </summary>
        /// <param name="pDiretorioBase"></param>
        /// <param name="pSistema"></param>
        /// <returns></returns>
        private static int GravarRotinasWebSiteMap(string pDiretorioBase, out string pSistema)
        {
            var arquivoSitemap = UtilWebConfig.PegarArquivoWebSiteMap(pDiretorioBase);
            pSistema = string.Empty;

            if (string.IsNullOrWhiteSpace(arquivoSitemap))
            {
                _logger.Info("Diretorio não possui sitemap");

                return -1;
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.Load(arquivoSitemap);

            pSistema = ProcurarNomeSistema(xmlDoc.FirstChild);

            var listaDeRotinasAutorizadas = ProcurarListaRotinas(pSistema, pDiretorioBase);

            if (xmlDoc.HasChildNodes)
                RemoverRotinasNaoAutorizadas(pListaDeNos: xmlDoc.ChildNodes, listaDeRotinasAutorizadas, isFuncionalidades: false);

            var rotinas = ConverterXMLParaRotinas(xmlDoc, pSistema, isFuncionalidades: false);

            var qtdRegistros = IncluirRotinasSitemap(default, pDiretorioBase, pSistema, rotinas, xmlDoc);

            if (qtdRegistros == default)
            {
                _logger.Info("Incluiu rotinas sitemap no acesso");
            }

            return qtdRegistros;
        }

        /// <summary>
        /// Realiza a inclusão das rotinas vindas do arquivo RotinasFuncionalidades.xml
        /// </summary>
        /// <param name="pDiretorioBase"></param>
        /// <param name="pSistema"></param>
        /// <returns></returns>
        private static int? GravarRotinasFuncionalidades(string pDiretorioBase, string pSistema)
        {
            var arquivo = UtilWebConfig.PegarArquivoRotinasFuncionalidades(pDiretorioBase);

            if (string.IsNullOrWhiteSpace(arquivo))
            {
                IXTEREN.Dados.FactoryDados.Logger.Debug("Arquivo RotinasFuncionalidades não existente.");
                return null;
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.Load(arquivo);

            var listaDeRotinasAutorizadas = ProcurarListaRotinasFuncionalidades(pSistema, pDiretorioBase);

            if (xmlDoc.HasChildNodes)
                RemoverRotinasNaoAutorizadas(xmlDoc.DocumentElement?.ChildNodes, listaDeRotinasAutorizadas, isFuncionalidades: true);

            var rotinas = ConverterXMLParaRotinas(xmlDoc, pSistema, isFuncionalidades: true);

            if (xmlDoc.DocumentElement?.HasChildNodes == false)
            {
                _logger.Info("Nenhuma rotina encontrada para funcionalidades.");
                return null;
            }

            try
            {
                return IncluirRotinasFuncionalidades(default, pDiretorioBase, pSistema, rotinas);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Erro ao incluir rotinas de funcionalidades.");
                return -1;
            }
        }

        /// <summary>
        /// Realiza a inclusão das rotinas vindas do arquivo .sitemap
        /// </summary>
        /// <param name="tipoProduto"></param>
        /// <param name="pDiretorioBase"></param>
        /// <param name="pSistema"></param>
        /// <param name="pRotinas"></param>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private static int IncluirRotinasSitemap(int tipoProduto, string pDiretorioBase, string pSistema, Rotinas pRotinas, XmlDocument xmlDoc)
        {
            string assemblyPath = Path.Combine(string.IsNullOrEmpty(pDiretorioBase) ? Directory.GetCurrentDirectory() : pDiretorioBase, "IXTEREN.Acesso.dll");
            string classPrefix = "IXTEREN.Acesso.";
            string className = "BLL.BoRotinas";
            string methodName = "IncluirRotinasSiteMap";
            string tiposAcessoClassName = "DML.TiposAcesso"; // Nome da classe que contém o método ConverterTipoProduto
            string converterMethodName = "ConverterTipoProduto"; // Nome do método estático

            try
            {
                // Load the assembly
                Assembly assembly = Assembly.LoadFile(assemblyPath);

                // Get the class type
                Type classType = assembly.GetType(classPrefix + className);
                if (classType == null)
                {
                    _logger.Error("Class " + className + " not found in the assembly.");
                    return -1;
                }

                // Get the ConverterTipoProduto method from TiposAcesso class
                Type tiposAcessoType = assembly.GetType(classPrefix + tiposAcessoClassName);
                if (tiposAcessoType == null)
                {
                    _logger.Error("Class " + tiposAcessoClassName + " not found in the assembly.");
                    return -1;
                }

                MethodInfo convertMethod = tiposAcessoType.GetMethod(converterMethodName, new Type[] { typeof(int) });
                if (convertMethod == null)
                {
                    _logger.Error($"Method {converterMethodName} not found in the class {tiposAcessoClassName}.");
                    return -1;
                }

                var tiposAcessoConvertidos = convertMethod.Invoke(null, new object[] { tipoProduto });

                // Create an instance of the class, passing the converted tipoProduto to the constructor
                object classInstance = Activator.CreateInstance(classType, tiposAcessoConvertidos);
                if (classInstance == null)
                {
                    _logger.Error("Unable to create an instance of the class " + className + ".");
                    return -1;
                }

                // Try to find the method with the first signature (pSistema, Rotinas)
                MethodInfo methodInfo = classType.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null,
                    new Type[] { typeof(string), typeof(Rotinas) }, null);

                if (methodInfo != null)
                {
                    methodInfo.Invoke(classInstance, new object[] { pSistema, pRotinas });
                }
                else
                {
                    // If not found, try to find the method with the second signature (pSistema, xmlDoc)
                    methodInfo = classType.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null,
                        new Type[] { typeof(string), typeof(XmlDocument) }, null);

                    if (methodInfo == null)
                    {
                        _logger.Error($"Neither method signature found for {methodName} in class {className}.");
                        return -1;
                    }

                    // Invoke the method using xmlDoc instead of rotinas
                    methodInfo.Invoke(classInstance, new object[] { pSistema, xmlDoc });
                }
            }
            catch (FileNotFoundException ex)
            {
                _logger.Error(ex, "DLL not found: " + ex.Message);
                return -1;
            }
            catch (BadImageFormatException ex)
            {
                _logger.Error(ex, "Invalid DLL: " + ex.Message);
                return -1;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error: " + ex.Message);
                return -1;
            }

            return 0;
        }

        private static int IncluirParametrosRotinas(
            int tipoProduto,
            string pDiretorioBase,
            List<ParametrosRotina> pParametrosRotinas,
            string className,
            string methodName,
            string tiposAcessoClassName,
            string converterMethodName)
        {
            try
            {
                var assemblyPath = Path.Combine(pDiretorioBase, "IXTEREN.Acesso.dll");
                var classPrefix = "IXTEREN.Acesso.";

                // Load the assembly
                Assembly assembly = Assembly.LoadFile(assemblyPath);

                // Get the class type
                var classType = assembly.GetType(classPrefix + className);
                if (classType == null)
                {
                    _logger.Error("Class " + className + " not found in the assembly.");
                    return -1;
                }

                // Get the converter method from TiposAcesso class
                Type tiposAcessoType = assembly.GetType(classPrefix + tiposAcessoClassName);
                if (tiposAcessoType == null)
                {
                    _logger.Error("Class " + tiposAcessoClassName + " not found in the assembly.");
                    return -1;
                }

                MethodInfo convertMethod = tiposAcessoType.GetMethod(converterMethodName, new Type[] { typeof(int) });
                if (convertMethod == null)
                {
                    _logger.Error($"Method {converterMethodName} not found in the class {tiposAcessoClassName}.");
                    return -1;
                }

                var tiposAcessoConvertidos = convertMethod.Invoke(null, new object[] { tipoProduto });

                // Create an instance of the class, passing the converted tipoProduto to the constructor
                var classInstance = Activator.CreateInstance(classType, tiposAcessoConvertidos);
                if (classInstance == null)
                {
                    _logger.Error("Unable to create an instance of the class " + className + ".");
                    return -1;
                }

                var methodInfo = classType.GetMethod(methodName);

                if (methodInfo == null)
                {
                    _logger.Error($"Method {methodName} not found in the class {className}.");

                    return -1;
                }

                object[] parameters = { pParametrosRotinas };
                methodInfo.Invoke(classInstance, parameters);
            }
            catch (FileNotFoundException ex)
            {
                _logger.Error(ex, "DLL not found: " + ex.Message);
                return -1;
            }
            catch (BadImageFormatException ex)
            {
                _logger.Error(ex, "Invalid DLL: " + ex.Message);
                return -1;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Realiza a inclusão das rotinas vindas do arquivo RotinasFuncionalidades.xml
        /// </summary>
        /// <param name="tipoProduto"></param>
        /// <param name="pDiretorioBase"></param>
        /// <param name="pSistema"></param>
        /// <param name="pRotinas"></param>
        /// <returns></returns>
        private static int IncluirRotinasFuncionalidades(int tipoProduto, string pDiretorioBase, string pSistema, Rotinas pRotinas)
        {
            string assemblyPath = Path.Combine(string.IsNullOrEmpty(pDiretorioBase) ? Directory.GetCurrentDirectory() : pDiretorioBase, "IXTEREN.Acesso.dll");
            string classPrefix = "IXTEREN.Acesso.";
            string className = "BLL.BoRotinas";
            string methodName = "IncluirRotinasFuncionalidades";
            string tiposAcessoClassName = "DML.TiposAcesso";
            string converterMethodName = "ConverterTipoProduto";

            try
            {
                Assembly assembly = Assembly.LoadFile(assemblyPath);

                Type classType = assembly.GetType(classPrefix + className);
                if (classType == null)
                {
                    _logger.Error("Class " + className + " not found in the assembly.");
                    return -1;
                }

                Type tiposAcessoType = assembly.GetType(classPrefix + tiposAcessoClassName);
                if (tiposAcessoType == null)
                {
                    _logger.Error("Class " + tiposAcessoClassName + " not found in the assembly.");
                    return -1;
                }

                MethodInfo convertMethod = tiposAcessoType.GetMethod(converterMethodName, new Type[] { typeof(int) });
                if (convertMethod == null)
                {
                    _logger.Error($"Method {converterMethodName} not found in the class {tiposAcessoClassName}.");
                    return -1;
                }

                var tiposAcessoConvertidos = convertMethod.Invoke(null, new object[] { tipoProduto });

                object classInstance = Activator.CreateInstance(classType, tiposAcessoConvertidos);
                if (classInstance == null)
                {
                    _logger.Error("Unable to create an instance of the class " + className + ".");
                    return -1;
                }

                var methodInfo = classType.GetMethod(methodName);
                if (methodInfo == null)
                {
                    _logger.Error($"Method {methodName} not found in the class {className}.");
                    return -1;
                }

                object[] parameters = { pSistema, pRotinas };
                methodInfo.Invoke(classInstance, parameters);
            }
            catch (FileNotFoundException ex)
            {
                _logger.Error(ex, "DLL not found: " + ex.Message);
                return -1;
            }
            catch (BadImageFormatException ex)
            {
                _logger.Error(ex, "Invalid DLL: " + ex.Message);
                return -1;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error: " + ex.Message);
                return -1;
            }

            _logger.Info("Rotinas incluídas com sucesso.");

            return 0;
        }

        /// <summary>
        /// Procura nome do sistema no atributo roles do primeiro nó do arquivo .sitemap
        /// </summary>
        /// <param name="pXmlNo"></param>
        /// <returns></returns>
        private static string ProcurarNomeSistema(XmlNode pXmlNo)
        {
            if (pXmlNo is null)
            {
                _logger.Warn("Xml nulo -> não será possivel procurar o nome do sistema");

                return string.Empty;
            }

            while (pXmlNo is not null)
            {
                string nomeSistema = string.Empty;

                XmlAttribute roles = null;

                if (pXmlNo.Attributes is not null)
                {
                    roles = pXmlNo.Attributes["roles"];
                }

                if (roles != null)
                {
                    var valuesArray = roles.Value.Split('_');

                    if (valuesArray.Length != 0 && !string.IsNullOrEmpty(valuesArray[0]))
                    {
                        return valuesArray[0];
                    }
                }

                if (pXmlNo.FirstChild is not null)
                {
                    nomeSistema = ProcurarNomeSistema(pXmlNo.FirstChild);
                }

                if (!string.IsNullOrEmpty(nomeSistema))
                {
                    return nomeSistema;
                }

                pXmlNo = pXmlNo.NextSibling;
            }

            return string.Empty;
        }

        /// <summary>
        /// Procura pelos parametros das rotinas na DLL do sistema
        /// </summary>
        /// <param name="pSistema"></param>
        /// <returns></returns>
        private static List<ParametrosRotina> ProcurarListaParametrosRotina(string pSistema = "", string pDiretorioBase = "")
        {
            try
            {
                var nomeDLL = RetornarDllProcessosPorNomeSistema(pSistema);

                var pathDLL = Path.Combine(pDiretorioBase, nomeDLL);

                if (!File.Exists(pathDLL))
                    return [];

                IXTEREN.Dados.CriarProc.AlimentarTodosOsScripts(pDiretorioBase);

                var assembly = Assembly.Load(File.ReadAllBytes(pathDLL));

                if (assembly == null) return [];

                var type = assembly.GetType("ParametrosDisponiveis") ??
                    assembly.GetType($"{assembly.GetName().Name}.ParametrosDisponiveis");

                if (type == null) return [];

                var method = type.GetMethod("RetornaParametrosRotinasDisponiveis",
                    BindingFlags.Static | BindingFlags.Public);

                if (method == null) return [];

                var rotinasRetorno = method.Invoke(type, Array.Empty<object>());

                if (rotinasRetorno is null) return [];

                return (List<ParametrosRotina>)rotinasRetorno;

            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ocorreu um erro durante a busca por parametros de rotinas");

                return [];
            }
        }

        /// <summary>
        /// Procura na DLL App_Code ou na DLL do sistema pela classe e método RotinasDisponiveis
        /// e retorna todas as rotinas configuradas
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> ProcurarListaRotinas(string pSistema, string pDiretorioBase = "")
        {
            try
            {
                if (string.IsNullOrEmpty(pDiretorioBase))
                {
                    pDiretorioBase = Directory.GetCurrentDirectory();
                }

                var dllPath = Path.Combine(pDiretorioBase, "App_Code.dll");

                if (File.Exists(dllPath))
                {
                    var assembly = Assembly.Load(File.ReadAllBytes(dllPath));

                    if (assembly != null)
                    {
                        var type = assembly.GetType("RotinasDisponiveis");

                        if (type != null)
                        {
                            var method = type.GetMethod("RetornarRotinasDisponiveis", BindingFlags.Static | BindingFlags.Public);

                            if (method != null)
                            {
                                var rotinasRetorno = method.Invoke(type, Array.Empty<object>());
                                if (rotinasRetorno != null)
                                {
                                    return (Dictionary<string, string>)rotinasRetorno;
                                }
                            }
                        }
                    }

                    return new Dictionary<string, string>();
                }

                var nomeDLL = RetornarDllProcessosPorNomeSistema(pSistema);

                var pathDLL = Path.Combine(pDiretorioBase, nomeDLL);

                if (File.Exists(pathDLL))
                {
                    var assembly = Assembly.Load(File.ReadAllBytes(pathDLL));

                    if (assembly != null)
                    {
                        var type = assembly.GetType("RotinasDisponiveis") ?? assembly.GetType($"{assembly.GetName().Name}.RotinasDisponiveis") ?? assembly.GetType($"{assembly.GetName().Name}.AppCode.RotinasDisponiveis");

                        if (type != null)
                        {
                            var method = type.GetMethod("RetornarRotinasDisponiveis", BindingFlags.Static | BindingFlags.Public);

                            if (method != null)
                            {
                                var rotinasRetorno = method.Invoke(type, Array.Empty<object>());
                                if (rotinasRetorno != null)
                                {
                                    return (Dictionary<string, string>)rotinasRetorno;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "JD.SQL.EXE");
            }

            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Procura na DLL App_Code ou na DLL do sistema pela classe e método RotinasDisponiveis
        /// e retorna todas as rotinas de funcionalidades configuradas
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> ProcurarListaRotinasFuncionalidades(string pSistema, string pDiretorioBase = "")
        {
            try
            {
                if (string.IsNullOrEmpty(pDiretorioBase))
                {
                    pDiretorioBase = Directory.GetCurrentDirectory();
                }

                var dllPath = Path.Combine(pDiretorioBase, "App_Code.dll");

                if (File.Exists(dllPath))
                {
                    var assembly = Assembly.Load(File.ReadAllBytes(dllPath));

                    if (assembly != null)
                    {
                        var type = assembly.GetType("RotinasDisponiveis");

                        if (type != null)
                        {
                            var method = type.GetMethod("RetornarRotinasFuncionalidades", BindingFlags.Static | BindingFlags.Public);

                            if (method != null)
                            {
                                var rotinasRetorno = method.Invoke(type, Array.Empty<object>());
                                if (rotinasRetorno != null)
                                {
                                    return (Dictionary<string, string>)rotinasRetorno;
                                }
                            }
                        }
                    }

                    return [];
                }

                var nomeDLL = RetornarDllProcessosPorNomeSistema(pSistema);
                var pathDLL = Path.Combine(pDiretorioBase, nomeDLL);

                if (File.Exists(pathDLL))
                {
                    var assembly = Assembly.Load(File.ReadAllBytes(pathDLL));

                    if (assembly != null)
                    {
                        var type = assembly.GetType("RotinasDisponiveis") ??
                            assembly.GetType($"{assembly.GetName().Name}.RotinasDisponiveis");

                        if (type != null)
                        {
                            var method = type.GetMethod("RetornarRotinasFuncionalidades", BindingFlags.Static | BindingFlags.Public);

                            if (method != null)
                            {
                                var rotinasRetorno = method.Invoke(type, Array.Empty<object>());
                                if (rotinasRetorno != null)
                                {
                                    return (Dictionary<string, string>)rotinasRetorno;
                                }
                            }
                            else
                            {
                                _logger.Error("Method 'RetornarRotinasFuncionalidades' not found in class 'RotinasDisponiveis'.");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "JD.SQL.EXE");
            }

            return [];
        }

        /// <summary>
        /// Remove do arquivo todas as rotinas não autorizadas que constam no sistema
        /// </summary>
        /// <param name="pListaDeNos"></param>
        /// <param name="pRotinasDisponiveis"></param>
        /// <param name="isFuncionalidades"></param>
        private static void RemoverRotinasNaoAutorizadas(XmlNodeList pListaDeNos, Dictionary<string, string> pRotinasDisponiveis, bool isFuncionalidades)
        {
            if (pListaDeNos is null)
            {
                _logger.Warn("Lista de nós XML nula -> não sera possivel remover as rotinas não autorizados");

                return;
            }

            if (pRotinasDisponiveis == null || pRotinasDisponiveis.Count == 0)
            {
                for (var i = pListaDeNos.Count - 1; i >= 0; i--)
                {
                    var no = pListaDeNos[i];

                    if (no is not null)
                    {
                        no.ParentNode?.RemoveChild(no);
                    }
                }

                return;
            }

            for (var i = pListaDeNos.Count - 1; i >= 0; i--)
            {
                var no = pListaDeNos[i];

                if (no is null) continue;

                if (no.NodeType == XmlNodeType.Element)
                {
                    var estaAutorizado = false;

                    if (no.Attributes?["roles"] is not null)
                    {
                        var rolesValor = no.Attributes["roles"]?.Value;
                        var rolesArray = rolesValor?.Split(rolesValor.Contains("|") ? '|' : '_');

                        if (rolesArray is not null && rolesArray.Length == 2 && pRotinasDisponiveis.ContainsKey(rolesArray[1]))
                        {
                            estaAutorizado = true;
                        }
                    }

                    if (no.HasChildNodes)
                    {
                        RemoverRotinasNaoAutorizadas(no.ChildNodes, pRotinasDisponiveis, isFuncionalidades);
                    }

                    var itensValidos = VerificarItensValidos(no.ChildNodes);

                    if (!estaAutorizado && !itensValidos)
                    {
                        no.ParentNode?.RemoveChild(no);
                    }
                }
            }
        }

        /// <summary>
        /// Retorna o arquivo .DLL de acordo com o sistema informado
        /// </summary>
        /// <param name="pSistema"></param>
        /// <returns></returns>
        private static string RetornarDllProcessosPorNomeSistema(string pSistema)
        {
            switch (pSistema)
            {
                case "BPOCMSS":
                    return "WebAppComissoes.dll";
                case "BPOBACK":
                    return "WebAppBackOffice.dll";
                case "BPOCONSIG":
                    return "WebAppConsig.dll";
                case "BPOCARTAO":
                    return "WebAppCartao.dll";
                case "BPOACESSO":
                    return "WebAppAcesso.dll";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Verifica se é um item que fará parte do menu, ou seja, itens válidos
        /// </summary>
        /// <param name="pListaDeNos"></param>
        /// <returns></returns>
        private static bool VerificarItensValidos(XmlNodeList pListaDeNos)
        {
            for (var i = 0; i < pListaDeNos.Count; i++)
            {
                var no = pListaDeNos[i];

                if (no is not null && no.NodeType == XmlNodeType.Element)
                {
                    if (no.Attributes?["title"]?.Value != "-")
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion Métodos Privados

        #region Métodos Públicos
        public static bool WebServiceControleAcesso(string pDiretorioBase = "")
        {
            CarregarMetodosWsDisponiveis(pDiretorioBase);
            return metodosDisponiveis is not null;
        }
        #endregion Métodos Públicos

        #region Métodos Auxiliares
        /// <summary>
        /// Retorna a descrição do sistema de acordo com o nome informado
        /// </summary>
        /// <param name="pNomeSistema"></param>
        /// <returns></returns>
        private static string ObterDescricaoMenu(string pNomeSistema)
        {
            switch (pNomeSistema)
            {
                case "BPOCMSS":
                    return "Comissões";
                case "BPOBACK":
                    return "BackOffice";
                case "BPOCONSIG":
                    return "Front Empréstimo";
                case "BPOCARTAO":
                    return "Front Cartao";
                case "BPOVEIC":
                    return "Front Veículos";
                case "BPOACESSO":
                    return "Acesso";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Realiza a inclusão de um registro referente a rotina na lista
        /// </summary>
        /// <param name="pRotinas"></param>
        /// <param name="pCampos"></param>
        private static void IncluiRegistroRotinas(Rotinas pRotinas, object[] pCampos)
        {
            pRotinas.Add(
                new Rotina
                {
                    NomeSistema = Convert.ToString(pCampos[0]),
                    NomeRotina = Convert.ToString(pCampos[1]),
                    DescricaoRotina = Convert.ToString(pCampos[2]),
                    DescricaoMenu = Convert.ToString(pCampos[3]),
                    Nivel = Convert.ToString(pCampos[4])
                }
            );
        }
        #endregion Métodos Auxiliares

        #region Métodos do MenuCompleto
        /// <summary>
        /// Converte os arquivos XML em uma lista para a inclusão no Banco de dados
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="pNomeSistema"></param>
        /// <param name="isFuncionalidades"></param>
        /// <returns></returns>
        private static Rotinas ConverterXMLParaRotinas(XmlDocument xmlDoc, string pNomeSistema, bool isFuncionalidades)
        {
            var contador = 0;
            var rotinas = new Rotinas();

            if (isFuncionalidades)
            {
                var indiceRaiz = 0;

                foreach (XmlNode childNode in xmlDoc.DocumentElement.ChildNodes)
                {
                    if (childNode.NodeType == XmlNodeType.Element)
                    {
                        var descricaoMenu = childNode.Attributes?["title"]?.InnerText ?? ObterDescricaoMenu(pNomeSistema);
                        var nivel = GenerateNextCode(codigoPai: string.Empty, index: indiceRaiz++, isFuncionalidades);

                        IncluiRegistroRotinas(
                        rotinas,
                        new object[]
                        {
                            pNomeSistema,
                            string.Empty,
                            descricaoMenu,
                            descricaoMenu,
                            nivel
                        }
                        );

                        MontarRotinasRecursivo(childNode, nivel, pNomeSistema, ref rotinas, ref contador, isFuncionalidades);
                    }
                }

                return rotinas;
            }

            var menu = ObterDescricaoMenu(pNomeSistema);

            IncluiRegistroRotinas(
            rotinas,
            new object[]
            {
                pNomeSistema,
                string.Empty,
                menu,
                menu,
                string.Empty
            }
            );

            var primeiroNo = xmlDoc.DocumentElement?.FirstChild;

            if (primeiroNo is not null)
                MontarRotinasRecursivo(primeiroNo, string.Empty, pNomeSistema, ref rotinas, ref contador, isFuncionalidades);

            return rotinas;
        }

        /// <summary>
        /// Realiza a montagem em loop para MenuCompleto
        /// </summary>
        /// <param name="no"></param>
        /// <param name="codigoPai"></param>
        /// <param name="pNomeSistema"></param>
        /// <param name="rotinas"></param>
        /// <param name="pContador"></param>
        /// <param name="isFuncionalidades"></param>
        private static void MontarRotinasRecursivo(XmlNode no, string codigoPai, string pNomeSistema, ref Rotinas rotinas, ref int pContador, bool isFuncionalidades)
        {
            var index = 0;

            for (var ni = 0; ni < no.ChildNodes.Count; ni++)
            {
                if (no.ChildNodes[ni].NodeType == XmlNodeType.Element)
                {
                    if (no.ChildNodes[ni].Attributes?.GetNamedItem("title") is not null)
                    {
                        if (no.ChildNodes[ni].Attributes["title"].InnerText != "-")
                        {
                            var nivel = GenerateNextCode(codigoPai, index, isFuncionalidades);
                            index++;

                            if (no.ChildNodes[ni].Attributes["roles"] is not null)
                            {
                                string[] partesRoles;

                                var roles = no.ChildNodes[ni].Attributes["roles"].InnerText;

                                if (roles.Contains("|"))
                                {
                                    partesRoles = roles.Split('|');
                                }
                                else
                                {
                                    partesRoles = roles.Split('_');
                                }

                                if (partesRoles.Length == 2)
                                {
                                    var descricao = no.ChildNodes[ni].Attributes["description"]?.InnerText ?? no.ChildNodes[ni].Attributes["title"].InnerText;

                                    IncluiRegistroRotinas(
                                    rotinas,
                                    new object[]
                                    {
                                        pNomeSistema,
                                        partesRoles[1],
                                        no.ChildNodes[ni].Attributes["title"].InnerText,
                                        descricao,
                                        nivel
                                    }
                                    );
                                }
                            }
                            else
                            {
                                pContador = pContador + 1;
                                var descricao = no.ChildNodes[ni].Attributes["description"]?.InnerText ?? no.ChildNodes[ni].Attributes["title"].InnerText;

                                IncluiRegistroRotinas(
                                rotinas,
                                new object[]
                                {
                                    pNomeSistema,
                                    string.Empty,
                                    no.ChildNodes[ni].Attributes["title"].InnerText,
                                    $"{pContador}_{descricao}",
                                    nivel
                                }
                                );
                            }

                            MontarRotinasRecursivo(no.ChildNodes[ni], nivel, pNomeSistema, ref rotinas, ref pContador, isFuncionalidades);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Regra de geração de nível, A-B-AA-AB-BA-BB
        /// </summary>
        /// <param name="codigoPai"></param>
        /// <param name="index"></param>
        /// <param name="isFuncionalidades"></param>
        /// <returns></returns>
        private static string GenerateNextCode(string codigoPai, int index, bool isFuncionalidades)
        {
            if (isFuncionalidades)
            {
                var alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
                string code = string.Empty;

                do
                {
                    char first = alphabet[index % 26];
                    code = first + code;
                    index = (index / 26) - 1;
                }
                while (index >= 0);

                return codigoPai + code;
            }

            return codigoPai + (index > 9 ? char.ConvertFromUtf32(index - 10 + 'A') : index.ToString());
        }
        #endregion Métodos do MenuCompleto
    }
}
