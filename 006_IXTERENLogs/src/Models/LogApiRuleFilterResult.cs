using System.Collections.Generic;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Regras aplicáveis ao contexto e os motivos de exclusão das demais.
/// </summary>
public sealed class LogApiRuleFilterResult
{
    public LogApiRuleFilterResult(
        IReadOnlyList<LogApiRuleMetadata> applicableRules,
        IReadOnlyDictionary<string, string> exclusionReasons)
    {
        ApplicableRules = applicableRules;
        ExclusionReasons = exclusionReasons;
    }

    public IReadOnlyList<LogApiRuleMetadata> ApplicableRules { get; }

    /// <summary>
    /// Motivo de exclusão por chave de regra.
    /// </summary>
    public IReadOnlyDictionary<string, string> ExclusionReasons { get; }
}
