using System;
using System.Collections.Generic;
using IXTEREN.Logs.Interfaces;
using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Services;

/// <summary>
/// Separa as regras declaradas entre aplicáveis ao contexto e excluídas.
/// </summary>
public sealed class LogApiRuleApplicabilityFilter
{
    private readonly LogApiRuleApplicabilityEvaluator _evaluator;

    public LogApiRuleApplicabilityFilter(LogApiRuleApplicabilityEvaluator evaluator)
    {
        _evaluator = evaluator;
    }

    public LogApiRuleFilterResult Filter(IEnumerable<LogApiRuleMetadata> rules, ILogApiApplicationContext context)
    {
        var aplicaveis = new List<LogApiRuleMetadata>();
        // Case-insensitive: excluded keys differing only in case share one entry, and the later
        // reason wins.
        var exclusoes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var rule in rules)
        {
            // A passing rule never removes an entry left by an earlier excluded rule with the same
            // key.
            if (_evaluator.IsApplicable(rule, context, out var motivo))
            {
                aplicaveis.Add(rule);
            }
            else
            {
                exclusoes[rule.Key] = motivo;
            }
        }

        return new LogApiRuleFilterResult(aplicaveis.AsReadOnly(), exclusoes);
    }
}
