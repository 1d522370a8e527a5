using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Interfaces;

/// <summary>
/// Estado somente leitura das regras de Log API aplicadas a partir da configuração remota.
/// </summary>
public interface ILogApiRuleStateProvider
{
    bool TryGetRule(string scope, string ruleKey, out LogApiRuleConfiguration rule);
}
