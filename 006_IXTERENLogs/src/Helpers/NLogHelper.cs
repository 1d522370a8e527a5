using IXTEREN.Logs.Models;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace IXTEREN.Logs.Helpers
{
    public static class NLogHelper
    {
        public static List<LogFileInfoModel> GetAllLogFiles(string siglaCliente, IEnumerable<string> produtos, int daysBack = 1)
        {
            var externals = GetExternalLogs(siglaCliente, produtos, daysBack);
            var internals = GetRecentLogFiles(daysBack);

            // Externals come first, so when both list the same path (ignoring case) the external
            // entry is kept.
            return DedupAndSort(externals.Concat(internals).ToList());
        }

        /// <summary>
        ///     Itera sobre os produtos resolvendo qual é o path da pasta de logs NLog.
        /// Pode não encontrar o arquivo se é customizado no PRODUTO, nesse caso precisaria um método
        /// específico
        /// </summary>
        /// <param name="siglaCliente">Sigla do cliente alvo</param>
        /// <param name="produtos">Lista de produtos para verificar pasta configurada no NLog</param>
        /// <param name="daysBack">Dias limite para o arquivo</param>
        /// <returns></returns>
        public static List<LogFileInfoModel> GetExternalLogs(string siglaCliente, IEnumerable<string> produtos, int daysBack = 1)
        {
            var lista = new List<LogFileInfoModel>();

            // produtos must not be null; only each product's lookup is guarded.
            foreach (var logFile in GetNLogFiles(siglaCliente, produtos))
            {
                try
                {
                    var externalLogs = GetLogFilesFromExternalConfig(logFile, daysBack);
                    lista.AddRange(externalLogs);
                }
                catch (Exception ex)
                {
                    NLog.Common.InternalLogger.Warn(ex, "NLogHelper: Erro ao ler logs da pasta {0}", logFile);
                }
            }
            return DedupAndSort(lista);
        }

        /// <summary>
        ///     Itera os produtos e resolve o caminho exato do arquivo de configuração NLog de cada um no ambiente atual.
        /// </summary>
        private static List<string> GetNLogFiles(string siglaCliente, IEnumerable<string> produtos)
        {
            var retorno = new List<string>();

            // Sigla do cliente é obrigatória para resolver o path do NLog externo
            if (string.IsNullOrEmpty(siglaCliente))
            {
                return retorno;
            }

            foreach (var produto in produtos)
            {
                if (string.IsNullOrWhiteSpace(produto))
                {
                    continue;
                }

                try
                {
                    // Monta a chave de ambiente com o caminho do NLog config do produto
                    var envKey = produto + "_LOG_CONFIG_PATH";
                    string envVar;
                    // Produto "crm" with sigla "abc" reads LANLALOR_ABC__CRM_LOG_CONFIG_PATH; with
                    // sigla "LANLALOR" it reads LANLALOR__CRM_LOG_CONFIG_PATH. ToUpper uses the
                    // current culture.
                    if (siglaCliente.Equals("LANLALOR", StringComparison.OrdinalIgnoreCase))
                    {
                        envVar = "LANLALOR__" + envKey;
                    }
                    else
                    {
                        envVar = "LANLALOR_" + siglaCliente + "__" + envKey;
                    }
                    envVar = envVar.ToUpper();

                    // Primeiro verifica se a chave está configurada no ambiente do processo
                    // depois no ambiente do usuario (quando nao rodar dotnet run, por ex)
                    // E depois verifica se está configurada no sistema todo, em variáveis de ambiente
                    var path = Environment.GetEnvironmentVariable(envVar, EnvironmentVariableTarget.Process) ?? string.Empty;
                    // The User and Machine scopes are only read on Windows; elsewhere only the
                    // process variable counts.
                    if (string.IsNullOrEmpty(path))
                    {
                        path = Environment.GetEnvironmentVariable(envVar, EnvironmentVariableTarget.User) ?? string.Empty;
                    }
                    if (string.IsNullOrEmpty(path))
                    {
                        path = Environment.GetEnvironmentVariable(envVar, EnvironmentVariableTarget.Machine) ?? string.Empty;
                    }

                    // Only an existing file is kept; a directory path fails File.Exists.
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        retorno.Add(path);
                    }
                }
                catch (Exception ex)
                {
                    NLog.Common.InternalLogger.Warn(ex, "NLogHelper: Erro ao resolver diretório para {Produto}", produto);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Lê o arquivo de configuração externo NLog e enumera logs recentes de todos os seus FileTargets
        /// </summary>
        private static List<LogFileInfoModel> GetLogFilesFromExternalConfig(
            string nlogConfigPath,
            int daysBack = 1
        )
        {
            var lista = new List<LogFileInfoModel>();
            if (string.IsNullOrWhiteSpace(nlogConfigPath) || !File.Exists(nlogConfigPath))
            {
                return lista;
            }

            // Cutoff is local midnight today minus daysBack: 1 keeps files written since the start
            // of yesterday, 0 only today's. A negative value is not clamped here and moves the
            // cutoff into the future.
            var limite = DateTime.Today.AddDays(-daysBack);
            // Diretório onde está o NLog.config, usado para resolver ${basedir} em paths relativos
            var nlogDir = Path.GetDirectoryName(nlogConfigPath) ?? string.Empty;

            // The product's config is parsed only to read its targets; it is not made active in
            // this process.
            try
            {
                // Carrega o NLog config do produto para listar os arquivos de log
                var config = new NLog.Config.XmlLoggingConfiguration(nlogConfigPath);
                var allTargets = config.AllTargets;
                var fileTargets = GetFileTargetsRecursively(allTargets);

                foreach (var fileTarget in fileTargets)
                {
                    // nlogDir stands in for this process's base directory, because the layouts
                    // render here, not in the product.
                    var files = EnumerateFilesForTarget(fileTarget, nlogDir);
                    foreach (var full in files)
                    {
                        try
                        {
                            var fi = new FileInfo(full);
                            if (fi.LastWriteTime < limite)
                            {
                                continue;
                            }

                            lista.Add(new LogFileInfoModel
                            {
                                FullPath = fi.FullName,
                                FileName = fi.Name,
                                LastModified = fi.LastWriteTime,
                                Length = fi.Length
                            });
                        }
                        catch
                        {
                            // ignora arquivos indisponíveis
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NLog.Common.InternalLogger.Warn(ex, "NLogHelper: Falha ao ler config externo: {0}", nlogConfigPath);
            }

            return DedupAndSort(lista);
        }

        /// <summary>
        /// minLevelFilter matches a target's lowest enabled level exactly, not that level or above:
        /// Info selects only targets whose lowest level is Info.
        /// </summary>
        public static List<LogFileInfoModel> GetRecentLogFiles(int daysBack = 1, LogLevel minLevelFilter = null)
        {
            var lista = new List<LogFileInfoModel>();

            var config = LogManager.Configuration;
            if (config == null)
            {
                return lista;
            }

            if (daysBack < 0)
            {
                daysBack = 0;
            }

            var limite = DateTime.Today.AddDays(-daysBack);

            var targetLevelMap = BuildMinLevelMap(config.LoggingRules ?? new List<LoggingRule>());

            foreach (var kv in targetLevelMap)
            {
                var ft = kv.Key;
                var minLevel = kv.Value;

                // Filtro opcional por nível
                if (minLevelFilter != null && !string.Equals(minLevel.Name, minLevelFilter.Name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // No override: relative paths and ${basedir} resolve against this process.
                var files = EnumerateFilesForTarget(ft, null);
                foreach (var full in files)
                {
                    try
                    {
                        var fi = new FileInfo(full);
                        if (fi.LastWriteTime < limite)
                        {
                            continue;
                        }

                        lista.Add(new LogFileInfoModel
                        {
                            FullPath = fi.FullName,
                            FileName = fi.Name,
                            LastModified = fi.LastWriteTime,
                            Length = fi.Length
                        });
                    }
                    catch (Exception ex)
                    {
                        NLog.Common.InternalLogger.Warn(ex, "NLogHelper: falha ao ler metadados: " + full);
                    }
                }
            }

            return DedupAndSort(lista);
        }

        /// <summary>
        /// Lê as últimas linhas do arquivo no modo "FileShare Delete/Write" para
        /// permitir que o NLog rotacione enquanto estamos lendo.
        /// </summary>
        /// <param name="filePath">Path do arquivo</param>
        /// <param name="lines">Qtd de linhas a partir do fim do arquivo</param>
        /// <returns></returns>
        public static string ReadTail(string filePath, int lines)
        {
            // Zero or negative means 100 lines.
            if (lines <= 0)
            {
                lines = 100;
            }

            // A missing file throws FileNotFoundException from the FileStream below.
            var utf8 = Encoding.UTF8;

            // FileShare.Delete | ReadWrite: o SO e outros processos NAO travam o arquivo
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Delete | FileShare.ReadWrite))
            {
                if (fs.Length == 0)
                {
                    return string.Empty;
                }

                long pos = fs.Length;
                // Reads backwards in 32 KB blocks, each scanned from its end to its start, so
                // collected holds bytes last to first until the Reverse.
                var buffer = new byte[32 * 1024];
                var collected = new List<byte>(4 * 32 * 1024);
                int foundLines = 0;

                while (pos > 0 && foundLines < lines)
                {
                    int toRead = (int)Math.Min(buffer.Length, pos);
                    pos -= toRead;

                    fs.Seek(pos, SeekOrigin.Begin);
                    int read = fs.Read(buffer, 0, toRead);
                    if (read <= 0)
                    {
                        break;
                    }

                    for (int i = read - 1; i >= 0; i--)
                    {
                        byte b = buffer[i];
                        collected.Add(b);
                        // Counts newline bytes, except one that ends the file. The newline that
                        // reaches the count is kept and trimmed at the end. Stopping at a '\n'
                        // never splits a UTF-8 sequence, since that byte never occurs inside one.
                        if (b == (byte)'\n' && pos + i < fs.Length - 1)
                        {
                            foundLines++;
                            if (foundLines >= lines)
                            {
                                break;
                            }
                        }
                    }
                }

                collected.Reverse();

                // Decoded once over all collected bytes, so block boundaries never split a
                // character.
                var text = utf8.GetString(collected.ToArray());

                // Only the outer CR and LF are trimmed; inner lines keep their line breaks.
                return text.Trim('\r', '\n');
            }
        }

        // ---------------------- NLog Config (Core) ----------------------
        /// <summary>
        ///     Percorre recursivamente a config do NLog (qualquer wrapper/compound) e
        ///     retorna todos os FileTarget configurados (pode ter dois targets apontando no mesmo arquivo).
        /// </summary>
        /// <param name="targets">Targets para iterar</param>
        /// <returns></returns>
        static List<FileTarget> GetFileTargetsRecursively(IList<Target> targets)
        {
            // Unwraps wrapper and compound targets to reach FileTargets; other target types are
            // dropped. The same target can appear more than once.
            var result = new List<FileTarget>();
            if (targets == null)
            {
                return result;
            }

            foreach (var t in targets)
            {
                switch (t)
                {
                    case FileTarget ft:
                        result.Add(ft);
                        break;

                    case WrapperTargetBase wrapper:
                        if (wrapper.WrappedTarget != null)
                        {
                            result.AddRange(GetFileTargetsRecursively(new List<Target> { wrapper.WrappedTarget }));
                        }
                        break;

                    case CompoundTargetBase compound:
                        if (compound.Targets != null)
                        {
                            result.AddRange(GetFileTargetsRecursively(compound.Targets));
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Lista todas as regras do NLog e, se a regra incluir um FileTarget, registra o menor nível habilitado nessa regra
        /// </summary>
        /// <param name="rules">Lista de regras</param>
        /// <returns>Dicinário com o target FileTarget apontando para pasta e nome do arquivo e nivel de log mais baixo configurado</returns>
        static Dictionary<FileTarget, LogLevel> BuildMinLevelMap(IList<LoggingRule> rules)
        {
            // Keyed by target instance. Rules with no enabled level, e.g. Off, are skipped, so
            // their targets are left out of the map.
            var map = new Dictionary<FileTarget, LogLevel>();
            foreach (var rule in rules)
            {
                if (rule == null || rule.Targets == null)
                {
                    continue;
                }

                var minLevel = FirstEnabledLevel(rule);
                if (minLevel == null)
                {
                    continue;
                }

                var fileTargets = GetFileTargetsRecursively(rule.Targets);
                foreach (var ft in fileTargets)
                {
                    // Lower ordinal means more verbose (Trace 0, Debug 1, Info 2), so the most
                    // verbose level across all rules wins.
                    if (!map.TryGetValue(ft, out var existing))
                    {
                        map[ft] = minLevel;
                    }
                    else
                    {
                        // pega o menor nível (vai antes) que faz log
                        map[ft] = (existing.Ordinal <= minLevel.Ordinal) ? existing : minLevel;
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// Obtém o primeiro nível que o log será gravado no NLog, via regra de config
        /// </summary>
        /// <param name="rule">Regra do NLog</param>
        /// <returns>Nivel de log</returns>
        static LogLevel FirstEnabledLevel(LoggingRule rule)
        {
            // AllLevels runs from Trace to Fatal, so the first enabled level is the rule's lowest;
            // null when none is enabled.
            foreach (var lvl in LogLevel.AllLevels)
            {
                if (rule.IsLoggingEnabledForLevel(lvl))
                {
                    return lvl;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolve os arquivos físicos de um FileTarget.
        /// Se <paramref name="baseDirOverride"/> for passado (diretório do NLog.config externo),
        /// o ${basedir} é substituído por esse caminho.
        /// </summary>
        static List<string> EnumerateFilesForTarget(FileTarget fileTarget, string baseDirOverride)
        {
            var result = new List<string>();
            if (fileTarget == null)
            {
                return result;
            }

            // Both the active file name and the archive name are searched.
            var layouts = new[] { fileTarget.FileName, fileTarget.ArchiveFileName };

            foreach (var layout in layouts)
            {
                if (layout == null)
                {
                    continue;
                }

                // NLog 4.7 quotes SimpleLayout.ToString() ('...'), so the layout text is read as written.
                string rawLayoutString = layout is SimpleLayout simpleLayout ? simpleLayout.OriginalText : layout.ToString();

                string rendered;
                try
                {
                    // Rendered with an empty event, so layout parts that read event data come out
                    // empty.
                    rendered = layout.Render(LogEventInfo.CreateNullEvent());
                }
                catch
                {
                    continue;
                }

                // Substitui qualquer ${basedir} já renderizado pelo caminho real do NLog.config
                if (!string.IsNullOrEmpty(baseDirOverride))
                {
                    // Relative results are placed under the external config folder. A rooted path
                    // built from ${basedir} points at this process's base directory, so only its
                    // file name is kept: "${basedir}/logs/app.log" is searched as app.log directly
                    // in the config folder, dropping the logs subfolder.
                    if (!Path.IsPathRooted(rendered))
                    {
                        rendered = Path.Combine(baseDirOverride, rendered);
                    }
                    else if (rawLayoutString.Contains("${basedir}"))
                    {
                        // Extrai apenas o nome do arquivo e forçar a leitura na
                        // pasta do NLog.config externo
                        var renderedFileName = Path.GetFileName(rendered);
                        rendered = Path.Combine(baseDirOverride, renderedFileName);
                    }
                }

                // The file name comes from the unrendered layout, so its macros survive and become
                // wildcards. The directory comes from the rendered path.
                var fileName = Path.GetFileName(rawLayoutString) ?? string.Empty;
                var dir = Path.GetDirectoryName(rendered) ?? string.Empty;

                if (string.IsNullOrWhiteSpace(dir) || string.IsNullOrWhiteSpace(fileName))
                {
                    continue;
                }

                string searchMask = BuildSearchMaskFromLayoutName(fileName); // troca ${...} por '*'

                // Gerar uma regex estrita baseada no nome original do arquivo
                Regex fileNameRegex = BuildStrictFileNameRegex(fileName);

                if (string.IsNullOrWhiteSpace(searchMask))
                {
                    continue;
                }

                try
                {
                    if (!Directory.Exists(dir))
                    {
                        continue;
                    }

                    // The mask only gathers candidates. The regex then drops loose matches, e.g.
                    // "app-notes.log" fits "app-*.log" but not the date pattern.
                    var files = Directory.EnumerateFiles(dir, searchMask, SearchOption.TopDirectoryOnly);

                    // Remove qualquer arquivo que não se encaixa na máscara original do NLog
                    // (por exemplo arquivos de documentação na mesma pasta que casam com a máscara de busca)
                    foreach (var full in files)
                    {
                        var name = Path.GetFileName(full) ?? string.Empty;

                        if (fileNameRegex.IsMatch(name))
                        {
                            result.Add(full);
                        }
                    }
                }
                catch
                {
                    // ignora erros do FS
                }
            }

            return result;
        }

        /// <summary>
        /// Troca macros ${...} por '*' para busca
        /// </summary>
        /// <param name="layout">"Macro" do nome de arquivo de log</param>
        /// <returns>Máscara de arquivos do NLog no caso de todos arquivos de um mesmo dia (ao rotacionar)</returns>
        static string BuildSearchMaskFromLayoutName(string layout)
        {
            if (string.IsNullOrEmpty(layout))
            {
                return layout;
            }

            // "app-${shortdate}.log" becomes "app-*.log".
            return Regex.Replace(layout, @"\$\{[^}]+\}", "*");
        }

        static Regex BuildStrictFileNameRegex(string rawFileLayout)
        {
            if (string.IsNullOrEmpty(rawFileLayout))
            {
                return new Regex("^$", RegexOptions.Compiled);
            }

            string escaped = Regex.Escape(rawFileLayout);

            // ${shortdate} must be a yyyy-MM-dd shaped date, ${longdate} and ${date} match any
            // text lazily, and the macros listed below need at least one character with no path
            // separator. Example: "app-${shortdate}.log" gives ^app-\d{4}-\d{2}-\d{2}\.log$,
            // matched ignoring case.
            escaped = escaped.Replace(Regex.Escape("${shortdate}"), @"\d{4}-\d{2}-\d{2}");
            escaped = escaped.Replace(Regex.Escape("${longdate}"), @".+?");
            escaped = escaped.Replace(Regex.Escape("${date}"), @".+?");

            string[] wildcards = new[] {
                "${level}", "${logger}", "${processid}",
                "${machinename}", "${appdomain}", "${assembly-version}",
                "${threadid}", "${guid}"
            };

            foreach (var macro in wildcards)
            {
                escaped = escaped.Replace(Regex.Escape(macro), @"[^\\/]+"); // Substitui por curingas seguros
            }

            // Regex.Escape turns "${" into "\$\{" (and leaves "}"), so the fallback matches that form.
            escaped = Regex.Replace(escaped, @"\\\$\\\{[^}]+\}", @"[^\\/]+");
            var regexPattern = "^" + escaped + "$"; // fecha com $ para nao casar no meio
            return new Regex(regexPattern, RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Remove duplicados e ordena pela data da última modificação de mais recente para mais antiga
        /// </summary>
        /// <param name="list">Lista não ordenada</param>
        /// <returns>Lista ordenada</returns>
        static List<LogFileInfoModel> DedupAndSort(List<LogFileInfoModel> list)
        {
            // GroupBy keeps the first entry per path in input order, comparing paths ignoring
            // case; the result is newest first.
            return list
                .GroupBy(f => f.FullPath, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .OrderByDescending(f => f.LastModified)
                .ToList();
        }
    }
}
