using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Helpers;

/// <summary>
/// Executa o utilitário de recursos SQL (JD.SQL.exe) do diretório configurado.
/// </summary>
public static class JDSQLHelper
{
    public const string Executavel = "JD.SQL.exe";

    /// <summary>
    /// Roda "JD.SQL.exe {opcao} "{diretorioExecucao}"" a partir do diretório da JD.SQL e devolve o código de saída.
    /// </summary>
    public static int RunFromDir(string diretorioJdSql, string diretorioExecucao, string opcao, ILogger logger)
    {
        var psi = new ProcessStartInfo
        {
            FileName = Path.Combine(diretorioJdSql, Executavel),
            Arguments = $"{opcao} \"{diretorioExecucao}\"",
            WorkingDirectory = diretorioJdSql,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };

        using var proc = new Process { StartInfo = psi };
        proc.OutputDataReceived += (_, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) logger.LogDebug("[JD.SQL] {Data}", e.Data); };
        proc.ErrorDataReceived += (_, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) logger.LogError("[JD.SQL] {Data}", e.Data); };
        logger.LogDebug("JD.SQL Arguments : {Args}", psi.Arguments);
        proc.Start();
        proc.BeginOutputReadLine();
        proc.BeginErrorReadLine();
        proc.WaitForExit();
        return proc.ExitCode;
    }
}
