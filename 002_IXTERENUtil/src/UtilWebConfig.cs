using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace IXTEREN.Util
{
	public class UtilWebConfig
	{
		private static string _diretorioAppSettingsWebConfig;

		/// <summary>
		/// Returns the first *.sitemap found, or an empty string when none exists anywhere under
		/// the searched paths.
		/// </summary>
		public static string PegarArquivoWebSiteMap(string pDiretorioBase = "")
		{
			return PegarArquivoRotinas(pDiretorioBase, "sitemap", "*.sitemap");
		}

		public static string PegarArquivoRotinasFuncionalidades(string pDiretorioBase = "")
		{
			return PegarArquivoRotinas(pDiretorioBase, "RotinasFuncionalidades", "RotinasFuncionalidades.xml");
		}

		public static string PegarArquivoRotinas(string pDiretorioBase, string pSubDiretorio, string pNomeArquivo)
		{
			// An empty or null base falls back to the process working directory, so results depend
			// on where the host was started.
			string diretorioBase = (string.IsNullOrEmpty(pDiretorioBase) ? Directory.GetCurrentDirectory() : pDiretorioBase);

			// Primeiro, tentar caminhos comuns (mais rápido)
			List<string> caminhosComuns = new List<string>
			{
				diretorioBase,
				Path.Combine(diretorioBase, "..", "lib", pSubDiretorio),
				Path.Combine(diretorioBase, "lib", pSubDiretorio),
			};

			// Se não encontrar em caminhos comuns, buscar recursivamente
			return BuscarArquivoRecursivo(caminhosComuns, pNomeArquivo);
		}

		public static bool ExisteWebSiteMap(string pDiretorioBase = "")
		{
			string fileName = PegarArquivoWebSiteMap(pDiretorioBase);
			if (string.IsNullOrWhiteSpace(fileName))
			{
				return false;
			}
			return File.Exists(fileName);

		}

		/// <summary>
		/// A trailing directory separator is required so the Uri treats FullPath as a directory; without it
		/// the last segment would be replaced by RelativePath.
		/// </summary>
		public static string GetFullPath(string FullPath, string RelativePath)
		{
			if (!FullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				FullPath += Path.DirectorySeparatorChar;
			}
			System.Uri.TryCreate(FullPath, System.UriKind.Absolute, out System.Uri baseUri);
			// RelativePath is resolved against the base directory, so "..\cfg\app.config" climbs
			// one level from it.
			return new System.Uri(baseUri, RelativePath).LocalPath;
		}
        
        public static string RetornarDiretorioAppSettingsWebConfig(string pFileNameWebConfig)
        {

            // The first non-empty result is cached for the process, so later calls return it even
            // for a different file name.
            if (!string.IsNullOrEmpty(_diretorioAppSettingsWebConfig)) //se já foi encontrado retorna
            {
                return _diretorioAppSettingsWebConfig;
            }

            string fileName = Path.GetFileName( pFileNameWebConfig);

            // Only appsettings*.json names are treated as JSON; this result is returned without
            // being cached.
            if (fileName.StartsWith("appsettings") && fileName.EndsWith(".json"))
            {
                //é um arquivo appsettings.JSON retornar o diretório base
                if (File.Exists(pFileNameWebConfig))
                {
                    return Path.GetDirectoryName(pFileNameWebConfig);
                }
            }

            string dirAppSetings = string.Empty;
            if (File.Exists(pFileNameWebConfig))
			{
				FactoryUtil.Logger.Trace("Carregar arquivo xml config {FileName}", pFileNameWebConfig);
				XmlDocument doc = new XmlDocument();
				// A null resolver stops the loader from fetching external DTDs or entities.
				doc.XmlResolver = null;
				doc.Load(pFileNameWebConfig);

				System.Xml.XmlNode appSetting = doc.SelectSingleNode("/configuration/appSettings");
				if (appSetting != null)
				{
					// "file" is checked first, so when both attributes are present, configSource
					// is ignored.
					if (appSetting.Attributes != null && appSetting.Attributes["file"] != null)
					{
						string fileAppSettings = appSetting.Attributes["file"].Value;
						if (!string.IsNullOrEmpty(pFileNameWebConfig))
						{
							dirAppSetings = GetFullPath(Path.GetDirectoryName(Path.GetFullPath(pFileNameWebConfig)), fileAppSettings);
						}
					}
					else if (appSetting.Attributes != null && appSetting.Attributes["configSource"] != null)
					{
						string fileAppSettings = appSetting.Attributes["configSource"].Value;
						if (!string.IsNullOrEmpty(pFileNameWebConfig))
						{
							dirAppSetings = GetFullPath(Path.GetDirectoryName(Path.GetFullPath(pFileNameWebConfig)), fileAppSettings);
						}
					}
				}
			}
			// An empty result is also stored, but the empty check above means the lookup runs
			// again next time.
			_diretorioAppSettingsWebConfig = dirAppSetings;
			return dirAppSetings;
		}

		/// <summary>
		/// Busca recursivamente um arquivo em uma lista de caminhos
		/// </summary>
		/// <param name="caminhos">Lista de caminhos onde a busca será realizada</param>
		/// <param name="padraoArquivo">Padrão do arquivo a ser buscado (ex: "*.sitemap")</param>
		/// <returns>Caminho completo do arquivo encontrado ou string vazia se não encontrado</returns>
		private static string BuscarArquivoRecursivo(IEnumerable<string> caminhos, string padraoArquivo)
		{
			// Each path is checked directly and then through all its subfolders before moving on,
			// so an earlier path always wins.
			foreach (string caminho in caminhos)
			{
				string caminhoCompleto = Path.GetFullPath(caminho);

				if (Directory.Exists(caminhoCompleto))
				{
					string[] arquivos = Directory.GetFiles(caminhoCompleto, padraoArquivo);
					if (arquivos.Length > 0)
					{
						return arquivos[0];
					}
				}

				// This also runs when the directory is missing; the callee returns empty in that
				// case.
				string arquivoEncontrado = BuscarArquivoEmSubdiretorios(caminhoCompleto, padraoArquivo);
				if (!string.IsNullOrEmpty(arquivoEncontrado))
				{
					return arquivoEncontrado;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Busca recursivamente um arquivo em um diretório e seus subdiretórios
		/// </summary>
		/// <param name="diretorio">Diretório base para busca</param>
		/// <param name="padraoArquivo">Padrão do arquivo a ser buscado</param>
		/// <returns>Caminho completo do arquivo encontrado ou string vazia se não encontrado</returns>
		private static string BuscarArquivoEmSubdiretorios(string diretorio, string padraoArquivo)
		{
			if (!Directory.Exists(diretorio))
			{
				return string.Empty;
			}

			// One unreadable or vanished folder abandons the rest of this branch and returns
			// empty, not only that folder.
			try
			{
				// Buscar em subdiretórios
				foreach (string subDiretorio in Directory.GetDirectories(diretorio))
				{
					// Depth-first: a match in an earlier sibling's subtree beats a shallower match
					// in a later sibling.
					string[] arquivos = Directory.GetFiles(subDiretorio, padraoArquivo);
					if (arquivos.Length > 0)
					{
						return arquivos[0];
					}

					// Busca recursiva em níveis mais profundos
					string arquivoEncontrado = BuscarArquivoEmSubdiretorios(subDiretorio, padraoArquivo);
					if (!string.IsNullOrEmpty(arquivoEncontrado))
					{
						return arquivoEncontrado;
					}
				}
			}
			catch (UnauthorizedAccessException)
			{
				// Ignora diretórios sem permissão de acesso
				return string.Empty;
			}
			catch (DirectoryNotFoundException)
			{
				// Ignora diretórios inválidos
				return string.Empty;
			}

			return string.Empty;
		}
	}
}
