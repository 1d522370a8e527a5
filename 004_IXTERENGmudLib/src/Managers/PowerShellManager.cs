using System.Management.Automation;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Managers;

/// <summary>
/// Executa scripts PowerShell (Microsoft.PowerShell.SDK). Cmdlets do Windows falham fora dele e os
/// erros são registrados no log.
/// </summary>
public class PowerShellManager
{
    private readonly ILogger<PowerShellManager> _logger;

    public PowerShellManager(ILogger<PowerShellManager> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Erros do script vão para o log e para hadErrors; não lança por erro do script.
    /// </summary>
    public List<PSObject> ExecuteScript(string script, out bool hadErrors, string descricao)
    {
        _logger.LogDebug("PowerShell: {Descricao}", descricao);
        using var ps = PowerShell.Create();
        ps.AddScript(script);
        List<PSObject> results;
        try
        {
            results = ps.Invoke().ToList();
        }
        catch (RuntimeException ex)
        {
            _logger.LogError(ex, "Erro PowerShell '{Descricao}': {Message}", descricao, ex.Message);
            hadErrors = true;
            return [];
        }

        hadErrors = ps.HadErrors;
        foreach (var error in ps.Streams.Error)
        {
            _logger.LogError("Erro PowerShell '{Descricao}': {Error}", descricao, error.ToString());
        }

        return results;
    }

    /// <summary>
    /// Como a outra forma, mas um erro do script lança InvalidOperationException.
    /// </summary>
    public List<PSObject> ExecuteScript(string script, string descricao)
    {
        var results = ExecuteScript(script, out var hadErrors, descricao);
        if (hadErrors)
        {
            throw new InvalidOperationException($"Erro ao executar o script PowerShell '{descricao}'.");
        }

        return results;
    }

    public void InstallWindowsFeature(string featureName, string argumentos)
    {
        _logger.LogInformation("Instalando recurso do Windows {Feature}", featureName);
        ExecuteScript($"Install-WindowsFeature -Name {featureName} {argumentos}", $"Instalar {featureName}");
    }

    public void StopService(string serviceName)
    {
        _logger.LogInformation("Parando serviço {Servico}", serviceName);
        ExecuteScript($"Stop-Service -Name '{serviceName}' -Force", out _, $"Parar serviço {serviceName}");
    }

    public void StartService(string serviceName)
    {
        _logger.LogInformation("Iniciando serviço {Servico}", serviceName);
        ExecuteScript($"Start-Service -Name '{serviceName}'", out _, $"Iniciar serviço {serviceName}");
    }
}
