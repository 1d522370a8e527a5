// Stand-in for Microsoft.Web.Administration (IIS administration), which is not served here.
// Only the types and members IXTEREN.Gmud.Lib calls. Pools, sites, their environment variables and
// the configuration sections live in ONE XML file, in the applicationHost.config layout; its path
// comes from the IXTEREN_IIS_STUB_FILE environment variable (default: IXTEREN.Gmud/iis-stub.xml
// under the temp folder). Changes are written on CommitChanges, as IIS does; Start/Stop of a pool
// is written at once. A later run sees what an earlier one wrote.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ObjectState { Starting, Started, Stopped }

    public enum ManagedPipelineMode { Integrated }

    public enum ProcessModelIdentityType { SpecificUser }

    public sealed class ServerManager : IDisposable
    {
        private readonly XDocument _document;

        public ServerManager()
        {
            _document = File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("configuration"));
            ApplicationPools = new ApplicationPoolCollection(this, Section(_document.Root, "system.applicationHost/applicationPools"));
            Sites = new SiteCollection(Section(_document.Root, "system.applicationHost/sites"));
        }

        private static string FilePath =>
            Environment.GetEnvironmentVariable("IXTEREN_IIS_STUB_FILE") is { Length: > 0 } path
                ? path
                : Path.Combine(Path.GetTempPath(), "IXTEREN.Gmud", "iis-stub.xml");

        public ApplicationPoolCollection ApplicationPools { get; }

        public SiteCollection Sites { get; }

        public Configuration GetApplicationHostConfiguration() => new(_document.Root);

        /// <summary>Configuração do site: um elemento location com o nome do site.</summary>
        public Configuration GetWebConfiguration(string siteName)
        {
            var location = _document.Root.Elements("location").FirstOrDefault(e => (string)e.Attribute("path") == siteName);
            if (location is null)
            {
                location = new XElement("location", new XAttribute("path", siteName));
                _document.Root.Add(location);
            }

            return new Configuration(location);
        }

        public void CommitChanges()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            _document.Save(FilePath);
        }

        /// <summary>
        /// Empty in this stub, since only the in-memory XML is held; edits not saved by
        /// CommitChanges are lost, as they are when a real ServerManager is disposed without
        /// committing.
        /// </summary>
        public void Dispose()
        {
        }

        internal static XElement Section(XElement root, string path)
        {
            var element = root;
            foreach (var name in path.Split('/'))
            {
                var child = element.Element(name);
                if (child is null)
                {
                    child = new XElement(name);
                    element.Add(child);
                }

                element = child;
            }

            return element;
        }
    }

    public sealed class Configuration
    {
        private readonly XElement _root;

        internal Configuration(XElement root) => _root = root;

        public ConfigurationSection GetSection(string sectionPath) => new(ServerManager.Section(_root, sectionPath));
    }

    public class ConfigurationElement
    {
        internal ConfigurationElement(XElement element) => Element = element;

        internal XElement Element { get; }

        public object this[string attributeName]
        {
            get => GetAttributeValue(attributeName);
            set => SetAttributeValue(attributeName, value);
        }

        /// <summary>
        /// Sem o esquema do IIS, o tipo vem do texto gravado: "true"/"false" voltam bool, números
        /// int; name e value são sempre texto.
        /// </summary>
        public object GetAttributeValue(string attributeName)
        {
            var text = (string)Element.Attribute(attributeName);
            if (text is null || attributeName is "name" or "value") return text;
            if (text is "true" or "false") return text == "true";
            if (int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var number) && number.ToString(CultureInfo.InvariantCulture) == text) return number;
            return text;
        }

        public void SetAttributeValue(string attributeName, object value) =>
            Element.SetAttributeValue(attributeName, value is bool flag
                ? (flag ? "true" : "false")
                : Convert.ToString(value, CultureInfo.InvariantCulture));

        public ConfigurationElementCollection GetCollection(string collectionName) =>
            new(ServerManager.Section(Element, collectionName));

        public ConfigurationElement GetChildElement(string elementName) =>
            new(ServerManager.Section(Element, elementName));
    }

    public sealed class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement element) : base(element)
        {
        }

        public ConfigurationElementCollection GetCollection() => new(Element);
    }

    public sealed class ConfigurationElementCollection : ConfigurationElement, IEnumerable<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XElement element) : base(element)
        {
        }

        public int Count => Element.Elements("add").Count();

        public ConfigurationElement CreateElement(string elementTagName) => new(new XElement(elementTagName));

        public void Add(ConfigurationElement element) => Element.Add(element.Element);

        public void Remove(ConfigurationElement element) =>
            Element.Elements("add").FirstOrDefault(e => ReferenceEquals(e, element.Element))?.Remove();

        public IEnumerator<ConfigurationElement> GetEnumerator() =>
            Element.Elements("add").Select(e => new ConfigurationElement(e)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class ApplicationPoolCollection : IEnumerable<ApplicationPool>
    {
        private readonly ServerManager _serverManager;
        private readonly XElement _element;

        internal ApplicationPoolCollection(ServerManager serverManager, XElement element)
        {
            _serverManager = serverManager;
            _element = element;
        }

        public ApplicationPool this[string name] => this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public ApplicationPool Add(string name)
        {
            var element = new XElement("add", new XAttribute("name", name));
            _element.Add(element);
            return new ApplicationPool(_serverManager, element);
        }

        public IEnumerator<ApplicationPool> GetEnumerator() =>
            _element.Elements("add").Select(e => new ApplicationPool(_serverManager, e)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class ApplicationPool : ConfigurationElement
    {
        private readonly ServerManager _serverManager;

        internal ApplicationPool(ServerManager serverManager, XElement element) : base(element)
        {
            _serverManager = serverManager;
            ProcessModel = new ApplicationPoolProcessModel(GetChildElement("processModel").Element);
        }

        public string Name => (string)Element.Attribute("name");

        /// <summary>Um pool novo fica iniciado, como no IIS.</summary>
        public ObjectState State => Enum.TryParse<ObjectState>((string)Element.Attribute("state"), out var state) ? state : ObjectState.Started;

        /// <summary>
        /// Write-only in this stub; the real ApplicationPool.ManagedRuntimeVersion can also be
        /// read.
        /// </summary>
        public string ManagedRuntimeVersion
        {
            set => Element.SetAttributeValue("managedRuntimeVersion", value);
        }

        public ManagedPipelineMode ManagedPipelineMode
        {
            set => Element.SetAttributeValue("managedPipelineMode", value.ToString());
        }

        public ApplicationPoolProcessModel ProcessModel { get; }

        public ObjectState Start() => SetState(ObjectState.Started);

        public ObjectState Stop() => SetState(ObjectState.Stopped);

        private ObjectState SetState(ObjectState state)
        {
            Element.SetAttributeValue("state", state.ToString());
            // Saves the whole document, so every edit made so far through this ServerManager is
            // written too; the real Start and Stop act on the running pool and leave pending
            // configuration edits uncommitted.
            _serverManager.CommitChanges();
            return state;
        }
    }

    public sealed class ApplicationPoolProcessModel : ConfigurationElement
    {
        internal ApplicationPoolProcessModel(XElement element) : base(element)
        {
        }

        public ProcessModelIdentityType IdentityType
        {
            set => Element.SetAttributeValue("identityType", value.ToString());
        }

        public string UserName
        {
            set => Element.SetAttributeValue("userName", value);
        }

        public string Password
        {
            set => Element.SetAttributeValue("password", value);
        }
    }

    public sealed class SiteCollection : IEnumerable<Site>
    {
        private readonly XElement _element;

        internal SiteCollection(XElement element) => _element = element;

        public Site this[string name] => this.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<Site> GetEnumerator() =>
            _element.Elements("site").Select(e => new Site(e)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Site : ConfigurationElement
    {
        internal Site(XElement element) : base(element)
        {
        }

        public string Name => (string)Element.Attribute("name");
    }
}
