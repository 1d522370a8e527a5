/*
 * Finds the files written by the FileTargets of the current NLog configuration and reads the end
 * of a log file. GetRecentLogFiles maps each FileTarget to the lowest level any of its rules
 * enables. It turns the target's file and archive name layouts into a directory, a wildcard mask
 * and a strict regex, keeps matching files written since the cutoff, removes duplicate paths and
 * sorts newest first. ReadTail works on any path and shares no state with the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IXTEREN.Util.Tipos;
using NLog;
using NLog.Common;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;


namespace IXTEREN.Util.Helpers
{
    /// <summary>
    /// Helper para operações com NLog
    /// </summary>
    public static class NLogHelper
    {
        /// <summary>
        /// Returns an empty list when NLog has no configuration or no rule reaches a FileTarget; a
        /// failure on a single file is logged to NLog's internal logger and that file skipped.
        /// </summary>
        public static List<LogFileInfoSimple> GetRecentLogFiles(int daysBack = 1, LogLevel minLevelFilter = null)
        {
            var result = new List<LogFileInfoSimple>();

            var loggingConfiguration = LogManager.Configuration;
            if (loggingConfiguration == null)
            {
                return result;
            }

            // Negative values become 0, so the cutoff is today's midnight; with the default 1, a
            // file last written yesterday at 23:00 is kept.
            if (daysBack < 0) daysBack = 0;

            var threshold = DateTime.Today.AddDays(-daysBack);
            var minLevelMap = BuildMinLevelMap(loggingConfiguration.LoggingRules ?? new List<LoggingRule>());

            if (minLevelMap.Count == 0)
            {
                return result;
            }

            foreach (var kvp in minLevelMap)
            {
                var fileTarget = kvp.Key;
                var targetMinLevel = kvp.Value;

                // The filter compares level names for equality, not as a minimum: a Warn filter
                // keeps only targets whose lowest enabled level is Warn.
                if (minLevelFilter != null && !string.Equals(targetMinLevel.Name, minLevelFilter.Name, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                foreach (var fullPath in EnumerateFilesForTarget(fileTarget))
                {
                    try
                    {
                        var fi = new FileInfo(fullPath);
                        if (fi.LastWriteTime < threshold) continue;

                        result.Add(new LogFileInfoSimple
                        {
                            FullPath = fi.FullName,
                            FileName = fi.Name,
                            LastWriteTime = fi.LastWriteTime,
                            LengthBytes = fi.Length,
                        });
                    }
                    catch (Exception ex)
                    {
                        InternalLogger.Warn(ex, "NLogHelper: falha ao ler metadados do arquivo de log: {0}", fullPath);
                    }
                }
            }

            // The same file can come from both the file and archive layouts or from two targets,
            // so paths are deduplicated case-insensitively before sorting.
            return result
                .GroupBy(f => f.FullPath, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .OrderByDescending(f => f.LastWriteTime)
                .ToList();
        }

        /// <summary>
        /// Reads backwards in 32 KB chunks, collecting bytes in reverse until enough line breaks
        /// are seen, so a large file is not read whole; a line count of 0 or less falls back to
        /// 100.
        /// </summary>
        public static string ReadTail(string filePath, int lines)
        {
            if (lines <= 0) lines = 100;

            var encoding = Encoding.UTF8;

            // Sharing read, write and delete lets the tail be read while the logger still writes
            // to or archives the file.
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (fs.Length == 0) return string.Empty;

                long position = fs.Length;
                var buffer = new byte[32 * 1024];
                var rev = new List<byte>(128 * 1024);
                int found = 0;

                while (position > 0 && found < lines)
                {
                    // For a 40,000-byte file the first pass reads 32,768 bytes from offset 7,232
                    // and the second the remaining 7,232 bytes from offset 0.
                    int toRead = (int)Math.Min(buffer.Length, position);
                    position -= toRead;

                    fs.Seek(position, SeekOrigin.Begin);
                    int read = fs.Read(buffer, 0, toRead);
                    if (read <= 0) break;

                    for (int i = read - 1; i >= 0; i--)
                    {
                        var b = buffer[i];
                        rev.Add(b);
                        // Stops right after the Nth newline counted from the end, the file's final
                        // newline not counted. That newline is kept and removed by the trim below.
                        if (b == (byte)'\n' && position + i < fs.Length - 1)
                        {
                            found++;
                            if (found >= lines) break;
                        }
                    }
                }

                rev.Reverse();
                // Decoding happens only after all bytes are gathered, so a UTF-8 character split
                // across two chunks is still rebuilt correctly.
                var content = encoding.GetString(rev.ToArray());
                return content.Trim('\r', '\n');
            }
        }

        /// <summary>
        /// When several rules reach one target, the lowest level wins, e.g. Info from one rule and
        /// Debug from another gives Debug; targets of any other type, wrappers included, are
        /// skipped.
        /// </summary>
        private static Dictionary<FileTarget, LogLevel> BuildMinLevelMap(IList<LoggingRule> rules)
        {
            var map = new Dictionary<FileTarget, LogLevel>();

            foreach (var rule in rules)
            {
                if (rule?.Targets == null || rule.Targets.Count == 0) continue;

                var ruleMin = FirstEnabledLevel(rule);
                if (ruleMin == null) continue;

                foreach (var target in rule.Targets)
                {
                    var fileTarget = target as FileTarget;
                    if (fileTarget == null) continue;

                    if (!map.TryGetValue(fileTarget, out var existing))
                    {
                        map[fileTarget] = ruleMin;
                    }
                    else
                    {
                        map[fileTarget] = existing.Ordinal <= ruleMin.Ordinal ? existing : ruleMin;
                    }
                }
            }

            return map;
        }

        private static LogLevel FirstEnabledLevel(LoggingRule rule)
        {
            // AllLevels runs from the lowest level upward, so the first enabled one is the rule's
            // minimum; null when the rule enables none.
            foreach (var lvl in LogLevel.AllLevels)
            {
                if (rule.IsLoggingEnabledForLevel(lvl))
                    return lvl;
            }

            return null;
        }

        private static List<string> EnumerateFilesForTarget(FileTarget fileTarget)
        {
            var files = new List<string>();
            if (fileTarget == null) return files;

            Layout[] layouts =
            {
                fileTarget.FileName,
                fileTarget.ArchiveFileName
            };

            foreach (var layout in layouts)
            {
                if (layout == null) continue;

                // The raw text keeps the ${...} placeholders needed to build name patterns, while
                // the rendered text gives a concrete directory.
                var rawLayoutText = layout.ToString();

                string rendered;
                try
                {
                    rendered = layout.Render(LogEventInfo.CreateNullEvent());
                }
                catch (Exception ex)
                {
                    InternalLogger.Warn(ex, "NLogHelper: falha ao enumerar arquivos (Render layout) para FileTarget '{0}'", fileTarget?.Name);
                    continue;
                }

                var fileLayoutName = Path.GetFileName(rawLayoutText) ?? string.Empty;
                var directory = Path.GetDirectoryName(rendered) ?? string.Empty;

                if (string.IsNullOrWhiteSpace(directory) || string.IsNullOrWhiteSpace(fileLayoutName))
                    continue;

                // The mask narrows the directory listing, and the strict regex then drops files
                // that a '*' matched too loosely.
                var searchMask = BuildSearchMaskFromLayoutName(fileLayoutName);
                var strict = BuildStrictFileNameRegex(fileLayoutName);
                if (string.IsNullOrWhiteSpace(searchMask) || strict == null)
                    continue;

                IEnumerable<string> candidates;
                try
                {
                    // Only the top directory is searched; a missing or unreadable directory is
                    // logged and this layout skipped.
                    candidates = Directory.EnumerateFiles(directory, searchMask, SearchOption.TopDirectoryOnly);
                }
                catch (Exception ex)
                {
                    InternalLogger.Warn(ex, "NLogHelper: falha ao enumerar arquivos (Render layout) para FileTarget '{0}'", fileTarget?.Name);
                    continue;
                }

                foreach (var f in candidates)
                {
                    var name = Path.GetFileName(f) ?? string.Empty;
                    if (!strict.IsMatch(name)) continue;

                    files.Add(f);
                }
            }

            return files;
        }

        /// <summary>
        /// Each ${...} becomes '*', e.g. 'app-${shortdate}.log' gives 'app-*.log'; each match ends
        /// at the first '}'.
        /// </summary>
        private static string BuildSearchMaskFromLayoutName(string layout)
        {
            if (string.IsNullOrEmpty(layout)) return layout;
            return Regex.Replace(layout, @"\$\{[^}]+\}", "*");
        }

        private static Regex BuildStrictFileNameRegex(string rawFileLayout)
        {
            if (string.IsNullOrEmpty(rawFileLayout))
                return new Regex("^$", RegexOptions.Compiled);

            // Regex.Escape escapes '$' and '{' but not '}', which is why the escaped tokens and
            // the catch-all below keep a plain '}'.
            var p = Regex.Escape(rawFileLayout);
            // For 'app-${shortdate}.log' this yields ^app-\d{4}-\d{2}-\d{2}\.log$, matched
            // case-insensitively.
            p = p.Replace(Regex.Escape("${shortdate}"), @"\d{4}-\d{2}-\d{2}");
            p = p.Replace(Regex.Escape("${longdate}"), @".+?");
            p = p.Replace(Regex.Escape("${date}"), @".+?");

            var coreLayouts = new[] { "${level}", "${logger}", "${processid}", "${machinename}", "${appdomain}", "${assembly-version}", "${threadid}", "${guid}" };
            foreach (var core in coreLayouts)
                p = p.Replace(Regex.Escape(core), @"[^\\\/]+");

            // Any remaining placeholder, including ones with options such as ${date:format=...},
            // matches one or more characters without a path separator.
            p = Regex.Replace(p, @"\\\$\\\{[^}]+\}", @"[^\\\/]+");

            return new Regex("^" + p + "$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }
    }
}
