using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Logs.Interfaces;
using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Services;

/// <summary>
/// Compara as regras declaradas no código com as configuradas na base pelo Endpoint, sem
/// distinguir maiúsculas. Regras nulas ou sem Endpoint são ignoradas.
/// </summary>
public static class LogApiRuleConsistencyEvaluator
{
    public static LogApiRuleConsistencyResult Evaluate(
        IEnumerable<IRegraLogApi> declaredRules,
        IEnumerable<IRegraLogApi> configuredRules)
    {
        var declaradas = Endpoints(declaredRules).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        // Each group takes the first spelling seen as its key. Example: "Pedido.Salvar" and
        // "pedido.salvar" count as one endpoint and one duplicate.
        var gruposConfigurados = Endpoints(configuredRules).GroupBy(endpoint => endpoint, StringComparer.OrdinalIgnoreCase).ToList();
        var configuradas = gruposConfigurados.Select(grupo => grupo.Key).ToList();

        return new LogApiRuleConsistencyResult(
            declaradas.Count,
            configuradas.Count,
            gruposConfigurados.Count(grupo => grupo.Count() > 1),
            declaradas.Except(configuradas, StringComparer.OrdinalIgnoreCase).ToList().AsReadOnly(),
            configuradas.Except(declaradas, StringComparer.OrdinalIgnoreCase).ToList().AsReadOnly());
    }

    /// <summary>
    /// Endpoints are not trimmed, so " X" and "X" count as different.
    /// </summary>
    private static IEnumerable<string> Endpoints(IEnumerable<IRegraLogApi> regras)
    {
        return regras
            .Where(regra => regra != null && !string.IsNullOrWhiteSpace(regra.Endpoint))
            .Select(regra => regra.Endpoint);
    }
}
