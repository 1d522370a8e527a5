using System.Diagnostics;
using IXTEREN.Clientes;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Helpers;

/// <summary>
/// Cópia dos arquivos do pacote com o robocopy (achado no PATH).
/// </summary>
public static class RobocopyHelper
{
    /// <summary>
    /// Mesmas exclusões do MSDeploy: NLog.config sempre; Comunicados, Documentos e, fora da
    /// instalação, Configuracoes nos produtos LanveRa e afins; appsettings.* nos demais. A
    /// restauração de backup copia tudo.
    /// </summary>
    public static string GetRobocopyOptions(ProdutoIXTEREN produto, bool install, string sourcePath, bool restore)
    {
        var options = new List<string> { "/E", "/R:3", "/W:5", "/NP" };
        if (restore)
            return string.Join(" ", options);

        options.Add("/XF NLog.config");
        if (produto is ProdutoIXTEREN.LanveRa or ProdutoIXTEREN.LegadoLanveRa or ProdutoIXTEREN.TermSoft
            or ProdutoIXTEREN.ObdeRiaOffLine or ProdutoIXTEREN.IxnoTra or ProdutoIXTEREN.Drasavel
            or ProdutoIXTEREN.Valrarel or ProdutoIXTEREN.MeldeDex)
        {
            var dirs = new List<string> { Path.Combine(sourcePath, "Comunicados"), Path.Combine(sourcePath, "Documentos") };
            if (!install)
                dirs.Add(Path.Combine(sourcePath, "Configuracoes"));
            options.Add("/XD " + string.Join(" ", dirs.Select(d => $"\"{d}\"")));
        }
        else
        {
            options[^1] += " appsettings.*";
        }

        return string.Join(" ", options);
    }

    /// <summary>
    /// Códigos de saída do robocopy: abaixo de 8 é sucesso; 8 ou mais lança InvalidOperationException.
    /// </summary>
    public static void Run(string source, string destination, string options, ILogger logger)
    {
        var psi = new ProcessStartInfo
        {
            FileName = "robocopy",
            Arguments = $"\"{source}\" \"{destination}\" {options}",
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };

        logger.LogDebug("Robocopy Arguments : {Args}", psi.Arguments);
        using var proc = new Process { StartInfo = psi };
        proc.OutputDataReceived += (_, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) logger.LogDebug("[Robocopy] {Data}", e.Data); };
        proc.ErrorDataReceived += (_, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) logger.LogDebug("[Robocopy ERROR] {Data}", e.Data); };
        proc.Start();
        proc.BeginOutputReadLine();
        proc.BeginErrorReadLine();
        proc.WaitForExit();

        if (proc.ExitCode >= 8)
        {
            throw new InvalidOperationException($"Robocopy failed with exit code {proc.ExitCode}");
        }

        logger.LogInformation("Robocopy terminou com sucesso (código {ExitCode}).", proc.ExitCode);
    }
}
