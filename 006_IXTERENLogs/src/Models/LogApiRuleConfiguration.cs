namespace IXTEREN.Logs.Models;

/// <summary>
/// Regra de Log API recebida da configuração remota.
/// </summary>
public sealed class LogApiRuleConfiguration
{
    /// <summary>
    /// Inicializa uma regra; aplicação em branco ou nula torna a regra global.
    /// </summary>
    public LogApiRuleConfiguration(string applicationId, string ruleKey, bool isEnabled, int level)
    {
        ApplicationId = string.IsNullOrWhiteSpace(applicationId) ? null : applicationId.Trim();
        RuleKey = ruleKey;
        IsEnabled = isEnabled;
        Level = level;
    }

    /// <summary>
    /// Aplicação da regra; nulo para a regra global.
    /// </summary>
    public string ApplicationId { get; }

    /// <summary>
    /// Chave canônica da regra ("Classe.Metodo").
    /// </summary>
    public string RuleKey { get; }

    public bool IsEnabled { get; }

    /// <summary>
    /// Ordinal do nível NLog (0 Trace a 5 Fatal, 6 Off).
    /// </summary>
    public int Level { get; }
}
