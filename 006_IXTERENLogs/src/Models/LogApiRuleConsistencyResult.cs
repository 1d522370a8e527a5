using System.Collections.Generic;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Comparação entre as regras declaradas no código e as configuradas na base.
/// </summary>
public sealed class LogApiRuleConsistencyResult
{
    public LogApiRuleConsistencyResult(
        int declaredRules,
        int configuredRules,
        int duplicateRules,
        IReadOnlyCollection<string> unconfiguredRules,
        IReadOnlyCollection<string> obsoleteRules)
    {
        DeclaredRules = declaredRules;
        ConfiguredRules = configuredRules;
        DuplicateRules = duplicateRules;
        UnconfiguredRules = unconfiguredRules;
        ObsoleteRules = obsoleteRules;
    }

    /// <summary>
    /// Quantidade de endpoints distintos declarados no código.
    /// </summary>
    public int DeclaredRules { get; }

    /// <summary>
    /// Quantidade de endpoints distintos configurados na base.
    /// </summary>
    public int ConfiguredRules { get; }

    /// <summary>
    /// Quantidade de endpoints que aparecem mais de uma vez na base.
    /// </summary>
    public int DuplicateRules { get; }

    /// <summary>
    /// Endpoints declarados no código e ausentes da base.
    /// </summary>
    public IReadOnlyCollection<string> UnconfiguredRules { get; }

    /// <summary>
    /// Endpoints da base que não estão declarados no código.
    /// </summary>
    public IReadOnlyCollection<string> ObsoleteRules { get; }
}
