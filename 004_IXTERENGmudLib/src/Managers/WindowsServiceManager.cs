/*
 * Registers a Windows service with the New-Service cmdlet, with automatic startup and a credential
 * built from the given user and SecureString password. Every failure, whether Invoke throws it or
 * it arrives only through the error stream, ends in the catch block and is logged. Callers
 * therefore get no exception and no return value that shows the creation failed.
 */
using System.Management.Automation;
using System.Security;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Managers;

/// <summary>
/// Serviços do Windows, criados pelo PowerShell (New-Service).
/// </summary>
public class WindowsServiceManager
{
    private readonly ILogger<WindowsServiceManager> _logger;

    public WindowsServiceManager(ILogger<WindowsServiceManager> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Cria o serviço automático rodando com o usuário informado. Uma falha é registrada e o processo segue.
    /// </summary>
    public void CreateService(string serviceName, string displayName, string description, string executablePath, string userName, SecureString password)
    {
        try
        {
            using var ps = PowerShell.Create();
            ps.AddCommand("New-Service").AddParameter("Name", serviceName).AddParameter("BinaryPathName", executablePath)
                .AddParameter("DisplayName", displayName).AddParameter("Description", description)
                .AddParameter("StartupType", "Automatic").AddParameter("Credential", new PSCredential(userName, password));
            ps.Invoke();
            // Errors written to the error stream do not make Invoke throw, so they are turned into
            // an exception to reach the same log path as thrown failures.
            if (ps.HadErrors)
            {
                throw new InvalidOperationException(string.Join("; ", ps.Streams.Error));
            }

            _logger.LogInformation("Serviço '{Servico}' criado com sucesso.", serviceName);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Erro ao criar serviço '{Servico}' - o mesmo deverá ser criado manualmente: {Message}", serviceName, ex.Message);
        }
    }
}
