using System;
using IXTEREN.Clientes;

namespace IXTEREN.Logs.Attributes;

/// <summary>
/// Declara que o método é uma regra de Log API (substitui o atributo legado ExternalService).
/// Sem chave, a regra se chama "Classe.Metodo" (LogApiRuleName).
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class LogApiRuleAttribute : Attribute
{
    public LogApiRuleAttribute()
    {
    }

    public LogApiRuleAttribute(string key)
    {
        Key = key;
    }

    public string Key { get; }

    /// <summary>
    /// Aplicações (ApplicationId) em que a regra vale; vazio para todas.
    /// </summary>
    public string[] Applications { get; set; }

    /// <summary>
    /// Integrações de que a regra depende; a implantação deve possuir ao menos uma.
    /// </summary>
    public IntegracaoAPI[] Integrations { get; set; }
}
