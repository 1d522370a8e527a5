using System;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Descreve o estado diagnóstico de um escopo de configuração remota do Log API.
/// </summary>
public sealed class LogApiConfigurationStatus
{
    /// <summary>
    /// Inicializa o estado de configuração do escopo padrão.
    /// </summary>
    /// <param name="version">Versão do snapshot em uso.</param>
    /// <param name="generatedAtUtc">Instante UTC informado pelo snapshot.</param>
    /// <param name="appliedAtUtc">Último instante em que a versão atual foi aplicada.</param>
    /// <param name="lastRefreshAttemptUtc">Última tentativa de verificação.</param>
    /// <param name="lastSuccessfulRefreshUtc">Última verificação concluída sem falha.</param>
    /// <param name="lastFailedRefreshUtc">Última falha de verificação.</param>
    /// <param name="lastRefreshError">Descrição da última falha.</param>
    public LogApiConfigurationStatus(
        string version,
        DateTimeOffset? generatedAtUtc,
        DateTimeOffset? appliedAtUtc,
        DateTimeOffset? lastRefreshAttemptUtc,
        DateTimeOffset? lastSuccessfulRefreshUtc,
        DateTimeOffset? lastFailedRefreshUtc,
        string lastRefreshError)
        : this(
            LogApiConfigurationScopes.Default,
            version,
            generatedAtUtc,
            appliedAtUtc,
            lastRefreshAttemptUtc,
            lastSuccessfulRefreshUtc,
            lastFailedRefreshUtc,
            lastRefreshError)
    {
    }

    /// <summary>
    /// Inicializa o estado de configuração de um escopo específico.
    /// </summary>
    /// <param name="scope">Escopo da configuração.</param>
    /// <param name="version">Versão do snapshot em uso.</param>
    /// <param name="generatedAtUtc">Instante UTC informado pelo snapshot.</param>
    /// <param name="appliedAtUtc">Último instante em que a versão atual foi aplicada.</param>
    /// <param name="lastRefreshAttemptUtc">Última tentativa de verificação.</param>
    /// <param name="lastSuccessfulRefreshUtc">Última verificação concluída sem falha.</param>
    /// <param name="lastFailedRefreshUtc">Última falha de verificação.</param>
    /// <param name="lastRefreshError">Descrição da última falha.</param>
    public LogApiConfigurationStatus(
        string scope,
        string version,
        DateTimeOffset? generatedAtUtc,
        DateTimeOffset? appliedAtUtc,
        DateTimeOffset? lastRefreshAttemptUtc,
        DateTimeOffset? lastSuccessfulRefreshUtc,
        DateTimeOffset? lastFailedRefreshUtc,
        string lastRefreshError)
    {
        // Scope goes through the same validation as elsewhere, so a status can never hold an
        // invalid scope name.
        Scope = LogApiConfigurationScopes.Normalize(scope);
        // A null version is stored as empty, so HasSnapshot treats both as "no snapshot applied".
        Version = version ?? string.Empty;
        GeneratedAtUtc = generatedAtUtc;
        AppliedAtUtc = appliedAtUtc;
        LastRefreshAttemptUtc = lastRefreshAttemptUtc;
        LastSuccessfulRefreshUtc = lastSuccessfulRefreshUtc;
        LastFailedRefreshUtc = lastFailedRefreshUtc;
        LastRefreshError = lastRefreshError;
    }

    /// <summary>
    /// Escopo de configuração acompanhado por este estado.
    /// </summary>
    public string Scope { get; }

    /// <summary>
    /// Versão do snapshot atualmente em uso.
    /// </summary>
    public string Version { get; }

    /// <summary>
    /// Instante UTC informado pela origem remota para o snapshot.
    /// </summary>
    public DateTimeOffset? GeneratedAtUtc { get; }

    /// <summary>
    /// Último instante UTC em que o snapshot atual foi aplicado localmente.
    /// </summary>
    public DateTimeOffset? AppliedAtUtc { get; }

    /// <summary>
    /// Último instante UTC em que o runtime tentou verificar alterações remotas.
    /// </summary>
    public DateTimeOffset? LastRefreshAttemptUtc { get; }

    /// <summary>
    /// Último instante UTC em que uma verificação foi concluída sem falha.
    /// </summary>
    public DateTimeOffset? LastSuccessfulRefreshUtc { get; }

    /// <summary>
    /// Último instante UTC em que uma verificação ou aplicação falhou.
    /// </summary>
    public DateTimeOffset? LastFailedRefreshUtc { get; }

    /// <summary>
    /// Descrição da última falha de verificação ou aplicação.
    /// </summary>
    public string LastRefreshError { get; }

    /// <summary>
    /// Indica se existe uma versão remota aplicada no escopo.
    /// </summary>
    public bool HasSnapshot => !string.IsNullOrEmpty(Version);
}
