using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXTEREN.Logs.Attributes;
using IXTEREN.Logs.Helpers;
using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Discovery;

/// <summary>
/// Encontra as regras de Log API declaradas nos métodos: [LogApiRule] ou o atributo legado
/// [ExternalService] (reconhecido pelo nome, com o NomeRegraLogApi quando informado).
/// </summary>
public static class LogApiRuleDiscovery
{
    /// <summary>
    /// DeclaredOnly stops inherited methods from being reported again under each subclass. Static
    /// and non-public methods can also declare rules.
    /// </summary>
    private const BindingFlags BuscaMetodos = BindingFlags.Instance | BindingFlags.Static
        | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static IReadOnlyList<LogApiRuleMetadata> Discover(Assembly assembly)
    {
        Type[] tipos;
        try
        {
            tipos = assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            // If some types fail to load, the ones that loaded are still scanned. Entries for the
            // failed types come back null and are dropped.
            tipos = ex.Types.Where(type => type != null).ToArray();
        }

        return Discover(tipos);
    }

    /// <summary>
    /// Uma regra por chave (sem distinguir maiúsculas); a primeira declaração encontrada vale.
    /// </summary>
    public static IReadOnlyList<LogApiRuleMetadata> Discover(IEnumerable<Type> types)
    {
        var regras = new List<LogApiRuleMetadata>();
        var chaves = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var type in types.Where(type => type != null && type.IsClass))
        {
            foreach (var method in type.GetMethods(BuscaMetodos))
            {
                var regra = CriarRegra(type, method);
                // Add returns false for a key already seen, in any case. A later declaration with
                // the same key is therefore ignored.
                if (regra != null && chaves.Add(regra.Key))
                {
                    regras.Add(regra);
                }
            }
        }

        return regras.AsReadOnly();
    }

    private static LogApiRuleMetadata CriarRegra(Type type, MethodInfo method)
    {
        string chave;
        var atributo = method.GetCustomAttribute<LogApiRuleAttribute>(inherit: true);
        if (atributo != null)
        {
            chave = atributo.Key;
        }
        else
        {
            // The legacy attribute is matched by type name, with or without the "Attribute"
            // suffix. Any type with either name counts.
            var legado = method.GetCustomAttributes(inherit: true).FirstOrDefault(item =>
                item.GetType().Name == "ExternalService" || item.GetType().Name == "ExternalServiceAttribute");
            if (legado == null)
            {
                return null;
            }

            // A legacy rule sets no Applications or Integrations, so it applies to every
            // application and deployment.
            chave = legado.GetType().GetProperty("NomeRegraLogApi")?.GetValue(legado) as string;
        }

        // A missing or blank key falls back to LogApiRuleName.For with the method name. Any other
        // key is only trimmed.
        chave = string.IsNullOrWhiteSpace(chave) ? LogApiRuleName.For(type, method.Name) : chave.Trim();
        return new LogApiRuleMetadata(
            chave,
            type.FullName,
            type.Assembly.GetName().Name,
            atributo?.Applications,
            atributo?.Integrations);
    }
}
