using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Representa uma versão imutável de configuração remota da Log API.
/// </summary>
public sealed class LogApiConfigurationSnapshot
{
    private static readonly IReadOnlyList<LogApiRuleConfiguration> EmptyRules =
        new ReadOnlyCollection<LogApiRuleConfiguration>(Array.Empty<LogApiRuleConfiguration>());

    /// <summary>
    /// Estado vazio até que o primeiro snapshot remoto seja aplicado.
    /// </summary>
    public static LogApiConfigurationSnapshot Empty { get; } = new("default");

    /// <summary>
    /// Nível do Log API desativado pelo controle operacional.
    /// </summary>
    public const int OffLevel = 6;

    /// <summary>
    /// Inicializa um snapshot de configuração no escopo padrão.
    /// </summary>
    /// <param name="version">Versão retornada pelo endpoint remoto.</param>
    /// <param name="generatedAtUtc">Data UTC informada pela origem remota.</param>
    /// <param name="rules">Regras do snapshot.</param>
    public LogApiConfigurationSnapshot(
        string version,
        DateTimeOffset generatedAtUtc,
        IEnumerable<LogApiRuleConfiguration> rules)
        : this(LogApiConfigurationScopes.Default, version, generatedAtUtc, rules)
    {
    }

    /// <summary>
    /// Inicializa um snapshot de configuração de um escopo específico.
    /// </summary>
    /// <param name="scope">Escopo associado ao snapshot.</param>
    /// <param name="version">Versão retornada pelo endpoint remoto.</param>
    /// <param name="generatedAtUtc">Data UTC informada pela origem remota.</param>
    /// <param name="rules">Regras do snapshot.</param>
    public LogApiConfigurationSnapshot(
        string scope,
        string version,
        DateTimeOffset generatedAtUtc,
        IEnumerable<LogApiRuleConfiguration> rules)
    {
        if (string.IsNullOrWhiteSpace(version))
        {
            throw new ArgumentException("A versão do snapshot de Log API deve ser informada.", nameof(version));
        }

        if (rules is null)
        {
            throw new ArgumentNullException(nameof(rules));
        }

        var ruleList = rules.ToList();
        // Rules are copied once so a lazy sequence is enumerated a single time and later changes
        // to the source do not reach the snapshot.
        if (ruleList.Any(rule => rule is null))
        {
            throw new ArgumentException("O snapshot não pode conter regras nulas.", nameof(rules));
        }

        // Identity is (application id, key) with ordinal comparison; a global rule and an
        // application rule may share a key, e.g. (null, "x") and ("app", "x") are both allowed.
        var duplicateRule = ruleList
            .GroupBy(rule => (rule.ApplicationId, rule.RuleKey))
            .Where(group => group.Count() > 1)
            .Select(group => FormatIdentity(group.Key.ApplicationId, group.Key.RuleKey))
            .FirstOrDefault();
        if (duplicateRule is not null)
        {
            throw new ArgumentException(
                $"A regra '{duplicateRule}' foi informada mais de uma vez no snapshot.",
                nameof(rules));
        }

        Scope = LogApiConfigurationScopes.Normalize(scope);
        Version = version.Trim();
        GeneratedAtUtc = generatedAtUtc.ToUniversalTime();
        Rules = new ReadOnlyCollection<LogApiRuleConfiguration>(ruleList);
    }

    private LogApiConfigurationSnapshot(string scope)
    {
        Scope = LogApiConfigurationScopes.Normalize(scope);
        // The empty version is what makes HasConfiguration false and marks this as "nothing
        // received".
        Version = string.Empty;
        GeneratedAtUtc = DateTimeOffset.MinValue;
        Rules = EmptyRules;
    }

    /// <summary>
    /// Cria o snapshot vazio aplicado ao escopo informado.
    /// </summary>
    /// <param name="scope">Escopo da configuração.</param>
    /// <returns>Snapshot vazio normalizado para o escopo informado.</returns>
    public static LogApiConfigurationSnapshot EmptyFor(string scope)
    {
        return new LogApiConfigurationSnapshot(scope);
    }

    /// <summary>
    /// Escopo associado à versão local das regras remotas.
    /// </summary>
    public string Scope { get; }

    /// <summary>
    /// Versão autoritativa calculada pela origem remota.
    /// </summary>
    public string Version { get; }

    /// <summary>
    /// Instante UTC em que o servidor remoto materializou a configuração.
    /// </summary>
    public DateTimeOffset GeneratedAtUtc { get; }

    /// <summary>
    /// Regras completas e imutáveis da versão.
    /// </summary>
    public IReadOnlyList<LogApiRuleConfiguration> Rules { get; }

    /// <summary>
    /// Indica se o snapshot representa uma configuração recebida da origem remota.
    /// </summary>
    public bool HasConfiguration => !string.IsNullOrEmpty(Version);

    private static string FormatIdentity(string applicationId, string ruleKey)
    {
        // Used only for the duplicate message: "app.key" for application rules, the bare key for
        // global ones.
        return string.IsNullOrEmpty(applicationId)
            ? ruleKey
            : $"{applicationId}.{ruleKey}";
    }
}
