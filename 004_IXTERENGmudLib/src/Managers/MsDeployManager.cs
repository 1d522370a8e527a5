/*
 * Mirrors a source directory onto a destination by running msdeploy as a child process with the
 * sync verb. Run builds skip rules from the product and install flag, then resolves the executable
 * through the same probe that IsAvailable uses. It logs the tool's output lines and turns a
 * non-zero exit code into an exception. The only instance state is a logger that may be null, so
 * every log call goes through the null-conditional operator.
 */
using IXTEREN.Clientes;
using Microsoft.Extensions.Logging;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace IXTEREN.Gmud.Lib.Managers;

public class MsDeployManager
{
    private readonly ILogger<MsDeployManager> _logger;

    /// <summary>
    /// If getting or casting the NLog logger throws, the field is left null, and all later logging
    /// is skipped instead of failing.
    /// </summary>
    public MsDeployManager()
    {
        try
        {
            _logger = (ILogger<MsDeployManager>)NLog.LogManager.GetCurrentClassLogger();
        }
        catch (Exception)
        {
            _logger = null!;
        }
    }

    public MsDeployManager(ILogger<MsDeployManager> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Returns true only when the executable probe succeeds and the Sigla check for Calsalin
    /// passes. The probe runs first, so the Sigla check is not reached when no executable is found.
    /// </summary>
    public static bool IsAvailable()
    {
        return new MsDeployManager().TryFindMsDeployExecutable(out _) && Sigla.Any(Sigla.Clientes.Calsalin);
    }

    public void Run(ProdutoIXTEREN produto, string sourcePath, string destPath, bool install)
    {
        _logger?.LogInformation("Usando MSDeploy para sincronizar arquivos.");

        string skipRules = GetMsDeploySkipRules(produto, install);

        string args = $"-verb:sync -source:dirPath=\"{sourcePath}\" -dest:dirPath=\"{destPath}\" {skipRules}";

        _logger?.LogDebug("MSDeploy Arguments : {Args}", args);

        // When the probe finds nothing, the bare name msdeploy.exe is still tried and the
        // operating system resolves it. Start throws if that fails too.
        var psi = new ProcessStartInfo
        {
            FileName = TryFindMsDeployExecutable(out string msDeployPath) ? msDeployPath : "msdeploy.exe",
            Arguments = args,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };

        using var proc = new Process { StartInfo = psi };

        proc.OutputDataReceived += (sender, args) =>
        {
            if (!string.IsNullOrWhiteSpace(args.Data)) _logger?.LogDebug("[MSDeploy] {Data}", args.Data);
        };
        proc.ErrorDataReceived += (sender, args) =>
        {
            if (!string.IsNullOrWhiteSpace(args.Data)) _logger?.LogDebug("[MSDeploy ERROR] {Data}", args.Data);
        };

        proc.Start();
        // Both redirected streams are read asynchronously before WaitForExit, which keeps the
        // pipes drained so the child cannot stall on a full buffer.
        proc.BeginOutputReadLine();
        proc.BeginErrorReadLine();

        proc.WaitForExit();

        if (proc.ExitCode != 0)
        {
            throw new InvalidOperationException($"MSDeploy failed with exit code {proc.ExitCode}");
        }

        _logger?.LogInformation("MSDeploy terminou com sucesso.");
    }

    internal static string GetMsDeploySkipRules(ProdutoIXTEREN produto, bool install)
    {
        // This rule applies to every product: any file path ending in \NLog.config is left out of
        // the sync.
        var rules = new List<string>
        {
            "-skip:objectName=filePath,absolutePath='.*\\\\NLog\\.config$'"
        };

        if (produto is ProdutoIXTEREN.LanveRa
                or ProdutoIXTEREN.LegadoLanveRa
                or ProdutoIXTEREN.TermSoft
                or ProdutoIXTEREN.ObdeRiaOffLine
                or ProdutoIXTEREN.IxnoTra
                or ProdutoIXTEREN.Drasavel
                or ProdutoIXTEREN.Valrarel
                or ProdutoIXTEREN.MeldeDex)
        {
            // Escaped and anchored on the folder name so this exact folder matches on both source
            // and destination, not names that merely contain it.
            string comunicadosPath = Regex.Escape(Path.DirectorySeparatorChar + "Comunicados");
            string documentosPath = Regex.Escape(Path.DirectorySeparatorChar + "Documentos");
            rules.AddRange(new[]
            {
                $"-skip:objectName=dirPath,absolutePath='{comunicadosPath}$'",
                $"-skip:objectName=dirPath,absolutePath='{documentosPath}$'"
            });

            // Configuracoes is skipped only when install is false. For example, TermSoft with
            // install false gives four rules (NLog.config, Comunicados, Documentos,
            // Configuracoes), and with install true it gives three.
            if (!install)
            {
                string configuracoesPath = Regex.Escape(Path.DirectorySeparatorChar + "Configuracoes");
                rules.Add($"-skip:objectName=dirPath,absolutePath='{configuracoesPath}$'");
            }
        }
        else
        {
            // Products outside the list instead skip any file path containing \appsettings.
            // followed by more text, such as appsettings.json.
            rules.Add("-skip:objectName=filePath,absolutePath='.*\\\\appsettings\\..*$'");
        }

        // The rules are joined with single spaces and appended unchanged to the argument string
        // built in Run.
        return string.Join(" ", rules);
    }

    private bool TryFindMsDeployExecutable(out string path)
    {
        path = string.Empty;

        // 1. Tenta achar no PATH via chamada direta
        try
        {
            var psi = new ProcessStartInfo
            {
                FileName = "msdeploy",
                Arguments = "-version",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var proc = new Process { StartInfo = psi };
            proc.Start();
            // If the process is still running after the 3-second wait, reading ExitCode throws.
            // The catch below then treats this like a missing executable.
            proc.WaitForExit(3000);

            // Para o -version, o retorno legítimo é 0.
            if (proc.ExitCode == 0)
            {
                path = "msdeploy";
            }
        }
        catch
        {
            // Ignora e tenta os caminhos físicos comuns abaixo
        }

        // 2. Caminhos físicos padrão
        var possiblePaths = new[]
        {
            @"C:\Program Files\IIS\Microsoft Web Deploy V3\msdeploy.exe",
            @"C:\Program Files (x86)\IIS\Microsoft Web Deploy V3\msdeploy.exe"
        };

        // This check runs even after a PATH hit, so a file found at either fixed location replaces
        // path. Program Files is checked before Program Files (x86).
        foreach (var p in possiblePaths)
        {
            if (File.Exists(p))
            {
                path = p;
                break;
            }
        }

        return !string.IsNullOrEmpty(path);
    }
}
