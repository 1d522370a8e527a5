using System;
using System.Collections.Generic;
using IXTEREN.Clientes;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Regra de Log API declarada no código, encontrada por LogApiRuleDiscovery.
/// </summary>
public sealed class LogApiRuleMetadata
{
    public LogApiRuleMetadata(
        string key,
        string declaringTypeFullName,
        string assemblyName,
        IReadOnlyCollection<string> applications = null,
        IReadOnlyCollection<IntegracaoAPI> integrations = null)
    {
        Key = key;
        DeclaringTypeFullName = declaringTypeFullName;
        AssemblyName = assemblyName;
        Applications = applications ?? Array.Empty<string>();
        Integrations = integrations ?? Array.Empty<IntegracaoAPI>();
    }

    /// <summary>
    /// Chave da regra, igual ao Endpoint da regra persistida.
    /// </summary>
    public string Key { get; }

    public string DeclaringTypeFullName { get; }

    public string AssemblyName { get; }

    /// <summary>
    /// Aplicações em que a regra vale; vazio para todas.
    /// </summary>
    public IReadOnlyCollection<string> Applications { get; }

    /// <summary>
    /// Integrações que a implantação deve possuir (qualquer uma); vazio para sempre.
    /// </summary>
    public IReadOnlyCollection<IntegracaoAPI> Integrations { get; }
}
