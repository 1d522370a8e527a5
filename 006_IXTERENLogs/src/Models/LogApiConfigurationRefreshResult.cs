using System;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Representa o resultado de uma verificação da configuração remota da Log API.
/// </summary>
public sealed class LogApiConfigurationRefreshResult
{
    /// <summary>
    /// Only built through the factories, so Snapshot is set only for Modified and Error only for
    /// Failed.
    /// </summary>
    private LogApiConfigurationRefreshResult(
        LogApiConfigurationRefreshStatus status,
        LogApiConfigurationSnapshot snapshot,
        string error)
    {
        Status = status;
        Snapshot = snapshot;
        Error = error;
    }

    /// <summary>
    /// Status da verificação.
    /// </summary>
    public LogApiConfigurationRefreshStatus Status { get; }

    /// <summary>
    /// Snapshot retornado pela consulta quando <see cref="Status"/> é <see cref="LogApiConfigurationRefreshStatus.Modified"/>.
    /// </summary>
    public LogApiConfigurationSnapshot Snapshot { get; }

    /// <summary>
    /// Descrição da falha quando <see cref="Status"/> é <see cref="LogApiConfigurationRefreshStatus.Failed"/>.
    /// </summary>
    public string Error { get; }

    /// <summary>
    /// Cria resultado informando que o snapshot atual permanece válido.
    /// </summary>
    public static LogApiConfigurationRefreshResult NotModified()
    {
        return new LogApiConfigurationRefreshResult(
            LogApiConfigurationRefreshStatus.NotModified,
            null,
            null);
    }

    /// <summary>
    /// Cria resultado informando que foi recuperado um novo snapshot válido.
    /// </summary>
    public static LogApiConfigurationRefreshResult Modified(LogApiConfigurationSnapshot snapshot)
    {
        return new LogApiConfigurationRefreshResult(
            LogApiConfigurationRefreshStatus.Modified,
            snapshot ?? throw new ArgumentNullException(nameof(snapshot)),
            null);
    }

    /// <summary>
    /// Cria resultado informando que a consulta ou validação falhou.
    /// </summary>
    public static LogApiConfigurationRefreshResult Failed(string error)
    {
        if (string.IsNullOrWhiteSpace(error))
        {
            throw new ArgumentException("A descrição da falha deve ser informada.", nameof(error));
        }

        return new LogApiConfigurationRefreshResult(
            LogApiConfigurationRefreshStatus.Failed,
            null,
            error.Trim());
    }
}
