using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using IXTEREN.Logs.Interfaces;
using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Services;

/// <summary>
/// Provê o estado somente leitura das regras de Log API e aceita atualizações apenas pelo provedor remoto.
/// </summary>
public sealed class LogApiRuleStateProvider : ILogApiRuleStateProvider, ILogApiConfigurationSnapshotUpdater
{
    /// <summary>
    /// Replaced whole on every write and never mutated, so readers that load it once see one
    /// consistent set of scopes even while an update runs.
    /// </summary>
    private ProviderState _state = ProviderState.Empty;

    /// <summary>
    /// Obtém o snapshot atualmente aplicado.
    /// </summary>
    public LogApiConfigurationSnapshot CurrentSnapshot => GetSnapshot(LogApiConfigurationScopes.Default);

    /// <summary>
    /// Obtém o estado diagnóstico do ciclo de atualização.
    /// </summary>
    public LogApiConfigurationStatus Status => GetStatus(LogApiConfigurationScopes.Default);

    /// <summary>
    /// Obtém os escopos atualmente conhecidos pelo runtime.
    /// </summary>
    public IReadOnlyCollection<string> Scopes =>
        new ReadOnlyCollection<string>(Volatile.Read(ref _state).ScopesByKey.Keys.OrderBy(scope => scope).ToList());

    /// <summary>
    /// Obtém o snapshot aplicado ao escopo informado.
    /// </summary>
    public LogApiConfigurationSnapshot GetSnapshot(string scope)
    {
        var normalizedScope = LogApiConfigurationScopes.Normalize(scope);
        var scopeState = GetScopeState(normalizedScope);
        return scopeState is null
            ? LogApiConfigurationSnapshot.EmptyFor(normalizedScope)
            : scopeState.Snapshot;
    }

    /// <summary>
    /// Obtém o estado diagnóstico do escopo informado.
    /// </summary>
    public LogApiConfigurationStatus GetStatus(string scope)
    {
        var normalizedScope = LogApiConfigurationScopes.Normalize(scope);
        var scopeState = GetScopeState(normalizedScope);
        return scopeState is null
            ? ScopeState.CreateEmpty(normalizedScope).Status
            : scopeState.Status;
    }

    /// <summary>
    /// Indica se a regra informada está ativada pelo snapshot aplicado.
    /// </summary>
    public bool IsEnabled(string ruleKey)
    {
        return IsEnabled(LogApiConfigurationScopes.Default, ruleKey);
    }

    /// <summary>
    /// Indica se a regra informada está ativada pelo snapshot aplicado ao escopo informado.
    /// </summary>
    public bool IsEnabled(string scope, string ruleKey)
    {
        // A missing rule, a blank key or an unknown scope all read as disabled.
        return TryGetRule(scope, ruleKey, out var rule) && rule is not null && rule.IsEnabled;
    }

    /// <summary>
    /// Indica se a regra informada está ativada para a aplicação no escopo informado.
    /// </summary>
    public bool IsEnabled(string scope, string applicationId, string ruleKey)
    {
        return TryGetRule(scope, applicationId, ruleKey, out var rule) && rule is not null && rule.IsEnabled;
    }

    /// <summary>
    /// Obtém a regra informada do snapshot aplicado, quando cadastrada.
    /// </summary>
    /// <param name="ruleKey">Chave canônica da regra.</param>
    /// <param name="rule">Regra cadastrada no snapshot.</param>
    /// <returns><see langword="true"/> quando a regra foi cadastrada.</returns>
    public bool TryGetRule(string ruleKey, out LogApiRuleConfiguration rule)
    {
        return TryGetRule(LogApiConfigurationScopes.Default, ruleKey, out rule);
    }

    /// <summary>
    /// Obtém a regra informada do snapshot aplicado ao escopo indicado.
    /// </summary>
    /// <param name="scope">Escopo da configuração.</param>
    /// <param name="ruleKey">Chave canônica da regra.</param>
    /// <param name="rule">Regra cadastrada no snapshot.</param>
    /// <returns><see langword="true"/> quando a regra foi cadastrada.</returns>
    public bool TryGetRule(string scope, string ruleKey, out LogApiRuleConfiguration rule)
    {
        if (string.IsNullOrWhiteSpace(ruleKey))
        {
            rule = null;
            return false;
        }

        var normalizedScope = LogApiConfigurationScopes.Normalize(scope);
        var scopeState = GetScopeState(normalizedScope);
        if (scopeState is null)
        {
            rule = null;
            return false;
        }

        // The global rule (null application id) wins first; otherwise an application-specific rule
        // is used only when exactly one exists for the key.
        if (scopeState.RulesByIdentity.TryGetValue((null, ruleKey), out rule))
        {
            return true;
        }

        // Take(2) is enough to tell "exactly one" from "ambiguous"; two application rules for the
        // same key return false rather than an arbitrary pick.
        var matchingRules = scopeState.RulesByIdentity
            .Where(item => string.Equals(item.Key.RuleKey, ruleKey, StringComparison.Ordinal))
            .Select(item => item.Value)
            .Take(2)
            .ToArray();
        if (matchingRules.Length == 1)
        {
            rule = matchingRules[0];
            return true;
        }

        rule = null;
        return false;
    }

    /// <summary>
    /// Obtém a regra específica da aplicação, com fallback para a regra compatível global.
    /// </summary>
    public bool TryGetRule(string scope, string applicationId, string ruleKey, out LogApiRuleConfiguration rule)
    {
        if (string.IsNullOrWhiteSpace(applicationId) || string.IsNullOrWhiteSpace(ruleKey))
        {
            rule = null;
            return false;
        }

        var normalizedScope = LogApiConfigurationScopes.Normalize(scope);
        var scopeState = GetScopeState(normalizedScope);
        if (scopeState is null)
        {
            rule = null;
            return false;
        }

        // The id is trimmed before lookup, so " app " matches a rule stored for "app"; the rule
        // key is compared as given, ordinal and case-sensitive.
        var normalizedApplicationId = applicationId.Trim();
        // Application-specific first, then the global rule with a null application id; unlike the
        // two-argument overload, other applications' rules are never used.
        return scopeState.RulesByIdentity.TryGetValue((normalizedApplicationId, ruleKey), out rule)
               || scopeState.RulesByIdentity.TryGetValue((null, ruleKey), out rule);
    }

    /// <summary>
    /// Aplica um snapshot válido de forma atômica quando sua versão difere da atual.
    /// </summary>
    public bool Apply(LogApiConfigurationSnapshot snapshot, DateTimeOffset refreshedAtUtc)
    {
        if (snapshot is null)
        {
            throw new ArgumentNullException(nameof(snapshot));
        }

        // An empty snapshot has no version; applying it would make the scope look unconfigured and
        // its version never equal a real one.
        if (!snapshot.HasConfiguration)
        {
            throw new ArgumentException("Um snapshot vazio não pode ser aplicado.", nameof(snapshot));
        }

        var refreshUtc = refreshedAtUtc.ToUniversalTime();

        return UpdateScope(
            snapshot.Scope,
            current =>
            {
                // Same version means the rules are unchanged: only the refresh timestamps move,
                // and AppliedAtUtc keeps the time the version was first applied.
                if (string.Equals(current.Snapshot.Version, snapshot.Version, StringComparison.Ordinal))
                {
                    return current.WithStatus(CreateSuccessfulRefreshStatus(current, refreshUtc));
                }

                // Snapshot construction already rejects duplicate (application, key) pairs, so
                // ToDictionary cannot throw here.
                var rulesByIdentity = snapshot.Rules.ToDictionary(
                    rule => (rule.ApplicationId, rule.RuleKey));
                return new ScopeState(
                    snapshot,
                    new ReadOnlyDictionary<(string ApplicationId, string RuleKey), LogApiRuleConfiguration>(rulesByIdentity),
                    new LogApiConfigurationStatus(
                        snapshot.Scope,
                        snapshot.Version,
                        snapshot.GeneratedAtUtc,
                        refreshUtc,
                        refreshUtc,
                        refreshUtc,
                        current.Status.LastFailedRefreshUtc,
                        null));
            },
            current => !string.Equals(current.Snapshot.Version, snapshot.Version, StringComparison.Ordinal));
    }

    /// <summary>
    /// Registra uma verificação bem-sucedida sem alterar o snapshot aplicado.
    /// </summary>
    public void RegisterNotModified(DateTimeOffset refreshedAtUtc)
    {
        RegisterNotModified(LogApiConfigurationScopes.Default, refreshedAtUtc);
    }

    /// <summary>
    /// Registra uma verificação bem-sucedida sem alterar o snapshot aplicado ao escopo informado.
    /// </summary>
    public void RegisterNotModified(string scope, DateTimeOffset refreshedAtUtc)
    {
        var refreshUtc = refreshedAtUtc.ToUniversalTime();
        UpdateScope(
            scope,
            current => current.WithStatus(CreateSuccessfulRefreshStatus(current, refreshUtc)),
            _ => false);
    }

    /// <summary>
    /// Registra falha de verificação ou aplicação mantendo o último snapshot válido.
    /// </summary>
    public void RegisterFailure(DateTimeOffset failedAtUtc, string error)
    {
        RegisterFailure(LogApiConfigurationScopes.Default, failedAtUtc, error);
    }

    /// <summary>
    /// Registra falha de verificação ou aplicação no escopo informado mantendo o último snapshot válido.
    /// </summary>
    public void RegisterFailure(string scope, DateTimeOffset failedAtUtc, string error)
    {
        if (string.IsNullOrWhiteSpace(error))
        {
            throw new ArgumentException("A descrição da falha deve ser informada.", nameof(error));
        }

        var failureUtc = failedAtUtc.ToUniversalTime();
        UpdateScope(
            scope,
            current => current.WithStatus(new LogApiConfigurationStatus(
                current.Snapshot.Scope,
                current.Snapshot.Version,
                current.Snapshot.HasConfiguration ? current.Snapshot.GeneratedAtUtc : null,
                current.Status.AppliedAtUtc,
                failureUtc,
                current.Status.LastSuccessfulRefreshUtc,
                failureUtc,
                error.Trim())),
            _ => false);
    }

    private static LogApiConfigurationStatus CreateSuccessfulRefreshStatus(ScopeState current, DateTimeOffset refreshUtc)
    {
        return new LogApiConfigurationStatus(
            current.Snapshot.Scope,
            current.Snapshot.Version,
            current.Snapshot.HasConfiguration ? current.Snapshot.GeneratedAtUtc : null,
            current.Status.AppliedAtUtc,
            refreshUtc,
            refreshUtc,
            current.Status.LastFailedRefreshUtc,
            null);
    }

    private ScopeState GetScopeState(string scope)
    {
        return Volatile.Read(ref _state).ScopesByKey.TryGetValue(scope, out var scopeState)
            ? scopeState
            : null;
    }

    /// <summary>
    /// Lock-free copy-on-write: build a new map from the observed state and publish it only if no
    /// other writer replaced it meanwhile; otherwise retry with the fresh state.
    /// </summary>
    private bool UpdateScope(
        string scope,
        Func<ScopeState, ScopeState> update,
        Func<ScopeState, bool> getResult)
    {
        var normalizedScope = LogApiConfigurationScopes.Normalize(scope);

        while (true)
        {
            var originalState = Volatile.Read(ref _state);
            var currentScopeState = originalState.ScopesByKey.TryGetValue(normalizedScope, out var storedScopeState)
                ? storedScopeState
                : ScopeState.CreateEmpty(normalizedScope);
            // update and getResult may run several times under contention, so they must have no
            // side effects.
            var updatedScopeState = update(currentScopeState);
            var result = getResult(currentScopeState);
            // The copy keeps the case-insensitive comparer, so "Default" and "default" stay one
            // scope.
            var scopes = originalState.ScopesByKey.ToDictionary(
                item => item.Key,
                item => item.Value,
                StringComparer.OrdinalIgnoreCase);
            scopes[normalizedScope] = updatedScopeState;
            var updatedState = new ProviderState(new ReadOnlyDictionary<string, ScopeState>(scopes));

            var observedState = Interlocked.CompareExchange(ref _state, updatedState, originalState);
            if (ReferenceEquals(observedState, originalState))
            {
                return result;
            }
        }
    }

    private sealed class ProviderState
    {
        internal ProviderState(IReadOnlyDictionary<string, ScopeState> scopesByKey)
        {
            ScopesByKey = scopesByKey;
        }

        internal IReadOnlyDictionary<string, ScopeState> ScopesByKey { get; }

        internal static ProviderState Empty { get; } =
            new(new ReadOnlyDictionary<string, ScopeState>(
                new Dictionary<string, ScopeState>(StringComparer.OrdinalIgnoreCase)));
    }

    private sealed class ScopeState
    {
        private static readonly IReadOnlyDictionary<(string ApplicationId, string RuleKey), LogApiRuleConfiguration>
            EmptyRules = new ReadOnlyDictionary<(string ApplicationId, string RuleKey), LogApiRuleConfiguration>(
                new Dictionary<(string ApplicationId, string RuleKey), LogApiRuleConfiguration>());

        internal ScopeState(
            LogApiConfigurationSnapshot snapshot,
            IReadOnlyDictionary<(string ApplicationId, string RuleKey), LogApiRuleConfiguration> rulesByIdentity,
            LogApiConfigurationStatus status)
        {
            Snapshot = snapshot;
            RulesByIdentity = rulesByIdentity;
            Status = status;
        }

        internal LogApiConfigurationSnapshot Snapshot { get; }
        internal IReadOnlyDictionary<(string ApplicationId, string RuleKey), LogApiRuleConfiguration> RulesByIdentity { get; }
        internal LogApiConfigurationStatus Status { get; }

        /// <summary>
        /// Status with empty version and all times null, so HasSnapshot is false until a version is
        /// applied.
        /// </summary>
        internal static ScopeState CreateEmpty(string scope)
        {
            return new ScopeState(
                LogApiConfigurationSnapshot.EmptyFor(scope),
                EmptyRules,
                new LogApiConfigurationStatus(scope, string.Empty, null, null, null, null, null, null));
        }

        internal ScopeState WithStatus(LogApiConfigurationStatus status)
        {
            return new ScopeState(Snapshot, RulesByIdentity, status);
        }
    }
}
