namespace IXTEREN.Logs.Models;

/// <summary>
/// Resultado de uma verificação da configuração remota da Log API.
/// </summary>
public enum LogApiConfigurationRefreshStatus
{
    NotModified,
    Modified,
    Failed
}
