using System.Collections.Generic;
using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Interfaces;

/// <summary>
/// Estado somente leitura das regras de Log API aplicadas a partir da configuração remota.
/// </summary>
public interface ILogApiRuleStateProvider
{
    LogApiConfigurationSnapshot CurrentSnapshot { get; }

    LogApiConfigurationStatus Status { get; }

    IReadOnlyCollection<string> Scopes { get; }

    LogApiConfigurationSnapshot GetSnapshot(string scope);

    LogApiConfigurationStatus GetStatus(string scope);

    bool IsEnabled(string ruleKey);

    bool IsEnabled(string scope, string ruleKey);

    bool IsEnabled(string scope, string applicationId, string ruleKey);

    bool TryGetRule(string ruleKey, out LogApiRuleConfiguration rule);

    bool TryGetRule(string scope, string ruleKey, out LogApiRuleConfiguration rule);

    bool TryGetRule(string scope, string applicationId, string ruleKey, out LogApiRuleConfiguration rule);
}
