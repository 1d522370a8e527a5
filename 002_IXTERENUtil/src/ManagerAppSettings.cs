/*
 * Reads application settings from either an XML appSettings file or an appsettings JSON file,
 * depending on the configuration file registered under APP_CONFIG_FILE. The XML document is loaded
 * under a lock and cached. Once the JSON configuration has been built, the XML path returns null
 * and lookups fall through to IConfiguration. Building the directory path also starts the JSON
 * configuration as a side effect when the file name matches appsettings*.json, so the first call
 * to GetValue decides the mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Microsoft.Extensions.Configuration;

namespace IXTEREN.Util
{
    public static class ManagerAppSettings
    {
        private static XmlDocument AppSettingsConfig;
        private static string _configFile;
        private static string ConfigFile
        {
            get
            {
                // The file name is cached after the first non-empty read from the application
                // domain data.
                if (!string.IsNullOrEmpty(_configFile))
                    return _configFile;

                var data = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE");
                if (data != null)
                    _configFile = Convert.ToString(data);
                return _configFile;
            }
        }

        private static string DirAppSettings
        {
            get
            {
                // Reading this property has a side effect: for an appsettings*.json file it builds
                // the JSON configuration, which switches RetornarXMLAppSettings to returning null.
                string dir = UtilWebConfig.RetornarDiretorioAppSettingsWebConfig(ConfigFile);

                var fileName = Path.GetFileName(ConfigFile);
                if (fileName.StartsWith("appsettings") && fileName.EndsWith(".json"))
                {
                    InicializarJsonConfig(ConfigFile);
                }

                return dir;
            }
        }

        private static object Objectlock = new object();
        private static IConfigurationRoot AppSettingsJsonConfig;

        /// <summary>
        /// Builds the JSON configuration at most once; later calls, even with another file, keep
        /// the first one.
        /// </summary>
        public static void InicializarJsonConfig(string pConfigFile)
        {
            if (AppSettingsJsonConfig != null)
                return;

            FactoryUtil.Logger.Trace("Inicializar JsonConfig {FileName}", pConfigFile);
            AppSettingsJsonConfig = new ConfigurationBuilder().AddJsonFile(pConfigFile).Build();
        }

        /// <summary>
        /// XML takes priority when loaded. Otherwise an appsettings JSON file answers, where a
        /// missing key gives null and nested keys use colon paths.
        /// </summary>
        public static string GetValue(string pKey)
        {
            var xmlAppSettings = RetornarXMLAppSettings();
            if (xmlAppSettings != null)
            {
                return GetValue(xmlAppSettings, pKey);
            }
            else
            {
                var fileName = Path.GetFileName(ConfigFile);
                if (fileName.StartsWith("appsettings") && fileName.EndsWith(".json"))
                {
                    InicializarJsonConfig(ConfigFile);
                    return AppSettingsJsonConfig[pKey];
                }
            }
            return null;
        }

        public static string[] GetAllKeys()
        {
            return GetAllKeys(RetornarXMLAppSettings());
        }




        private static void InicializarMonitorConfig()
        {
            // Reading DirAppSettings here can trigger the JSON initialization.
            var filePath = DirAppSettings;

            File.Exists(filePath);
        }
        private static XmlDocument RetornarXMLAppSettings()
        {
            lock (Objectlock)
            {
                //caso a configuração seja appsettings.json retorna null pois utiliza IConfiguration
                if (AppSettingsJsonConfig != null)
                    return null;
                // A null result from LerConfig is not cached, so the file is tried again on the
                // next call.
                if (AppSettingsConfig == null)
                {
                    AppSettingsConfig = LerConfig();
                    InicializarMonitorConfig();
                }
                return AppSettingsConfig;
            }
        }
        private static XmlDocument LerConfig()
        {
            string path = DirAppSettings;
            if (!File.Exists(path))
                return null;
            // JSON files are not parsed as XML; the JSON branch of GetValue handles them.
            if (Path.GetExtension(path).ToLower().Contains("json"))
                return null;

            FactoryUtil.Logger.Trace("Ler config: Carregando aquivo config {FileName}", path);

            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (var fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var xmlAppSettings = new XmlDocument();
                xmlAppSettings.Load(fs);
                return xmlAppSettings;
            }
        }
        private static string GetValue(XmlDocument pXmlAppSettings, string pKey)
        {

            if (pXmlAppSettings != null)
                if (pXmlAppSettings.HasChildNodes)
                {
                    // The key match ignores case: translate lowers A–Z in each @key, and the
                    // searched key is lowered before quoting, so "TimeOut" finds key="timeout".
                    XmlNode node = pXmlAppSettings.SelectSingleNode("/appSettings/add[translate(@key, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz') =" + XPathLiteral(pKey.ToLower()) + "]");
                    if (node != null)
                    {
                        return node.Attributes["value"].Value;
                    }
                }
            return null;
        }
        /// <summary>
        /// Builds an XPath string literal for any text. Text with no single quote gives 'abc', text
        /// with no double quote gives "O'Brien", and text with both is joined with concat, so a'b"c
        /// becomes concat('a', "'", 'b"c').
        /// </summary>
        private static string XPathLiteral(string pValor)
        {
            if (!pValor.Contains("'"))
                return "'" + pValor + "'";
            if (!pValor.Contains("\""))
                return "\"" + pValor + "\"";
            return "concat('" + pValor.Replace("'", "', \"'\", '") + "')";
        }
        /// <summary>
        /// Returns an empty array when no XML document is loaded, including in JSON mode. Every
        /// non-comment child of appSettings must have a key attribute.
        /// </summary>
        private static string[] GetAllKeys(XmlDocument pXmlAppSettings)
        {
            var keys = new List<string>();
            if (pXmlAppSettings != null)
                if (pXmlAppSettings.HasChildNodes)
                {
                    foreach (XmlNode node in pXmlAppSettings.SelectSingleNode("/appSettings").ChildNodes)
                    {
                        if (node.NodeType != XmlNodeType.Comment)
                            keys.Add(node.Attributes["key"].Value);
                    }
                }
            return keys.ToArray();
        }
    }
}
