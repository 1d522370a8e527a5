using System;
using System.Linq;
using IXTEREN.Logs.Interfaces;
using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Services;

/// <summary>
/// Decide se uma regra declarada vale para a aplicação e a implantação (integrações) do contexto.
/// </summary>
public sealed class LogApiRuleApplicabilityEvaluator
{
    /// <summary>
    /// Retorna verdadeiro quando a regra se aplica; senão informa o motivo.
    /// </summary>
    public bool IsApplicable(LogApiRuleMetadata rule, ILogApiApplicationContext context, out string reason)
    {
        if (rule.Applications.Count > 0
            && !rule.Applications.Any(app => string.Equals(app?.Trim(), context.ApplicationId, StringComparison.OrdinalIgnoreCase)))
        {
            reason = $"A regra '{rule.Key}' não se aplica à aplicação '{context.ApplicationId}'.";
            return false;
        }

        if (rule.Integrations.Count > 0
            && !rule.Integrations.Any(integracao => context.AvailableIntegrations.Contains(integracao)))
        {
            reason = $"A regra '{rule.Key}' depende de integração indisponível no ambiente ({string.Join(", ", rule.Integrations)}).";
            return false;
        }

        reason = null;
        return true;
    }
}
