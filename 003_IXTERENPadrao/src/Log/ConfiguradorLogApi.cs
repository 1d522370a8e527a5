/*
 * Rebuilds the NLog configuration so that each Log API endpoint gets its own database target and
 * logging rule. Configurar keeps one rule per endpoint (case-insensitive, last wins) and then
 * keeps only the rules whose level is a real NLog level below Off. Under a lock it makes three
 * passes. First, once per configuration object, it filters the existing rules so they skip events
 * that carry an ENDPOINT property. Next it removes the targets it added on the previous call. Then
 * it adds a fresh target and rule for each endpoint. Per-configuration bookkeeping lives in a weak
 * table keyed by the LoggingConfiguration instance, so a replaced configuration starts with fresh
 * state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using IXTEREN.Padrao.Interfaces;
using NLog;
using NLog.Conditions;
using NLog.Config;
using NLog.Filters;
using NLog.Targets;

namespace IXTEREN.Padrao.Log
{
    public static class ConfiguradorLogApi
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly Object ConfigurationLock = new Object();
        /// <summary>
        /// The table is keyed by object identity. If LogManager.Configuration becomes a different
        /// object, a new state is created and the static rules are prepared again. Entries do not
        /// keep old configurations alive.
        /// </summary>
        private static readonly ConditionalWeakTable<LoggingConfiguration, ConfigurationState> ConfigurationStates =
            new ConditionalWeakTable<LoggingConfiguration, ConfigurationState>();

        private sealed class ConfigurationState
        {
            public Boolean StaticRulesPrepared
            {
                get;
                set;
            }

            /// <summary>
            /// This holds the names of the targets this class added, which the next call removes.
            /// The comparer is case-insensitive, matching the endpoint grouping.
            /// </summary>
            public HashSet<String> ApiTargetNames
            {
                get;
            } = new HashSet<String>(StringComparer.OrdinalIgnoreCase);
        }

        public static void Configurar(ILogApiService pLogApiService)
        {
            if (pLogApiService == null)
            {
                throw new ArgumentNullException(nameof(pLogApiService));
            }

            Configurar(pLogApiService, pLogApiService.ConsultarRegras());
        }

        public static void Configurar(ILogApiService pPersistenciaLogApi, IEnumerable<IRegraLogApi> pRegras)
        {
            if (pPersistenciaLogApi == null)
            {
                throw new ArgumentNullException(nameof(pPersistenciaLogApi));
            }

            if (pRegras == null)
            {
                throw new ArgumentNullException(nameof(pRegras));
            }

            var stopwatch = Stopwatch.StartNew();
            // Blank endpoints are dropped. Example: "api/a" with Nivel 2 followed by "API/A" with
            // Nivel 5 form one group, and Last picks the Nivel 5 rule.
            List<IRegraLogApi> regrasDistintas = pRegras
                .Where(regra => !String.IsNullOrWhiteSpace(regra.Endpoint))
                .GroupBy(regra => regra.Endpoint, StringComparer.OrdinalIgnoreCase)
                .Select(grupo => grupo.Last())
                .ToList();
            // NLog ordinals run from Trace=0 to Off=6, so only levels 0 through 5 get a target. A
            // rule with Nivel 6 or -1 is only counted in the final log as disabled or invalid.
            List<IRegraLogApi> regrasRecriadas = regrasDistintas.Where(regra => regra.Nivel >= LogLevel.Trace.Ordinal && regra.Nivel < LogLevel.Off.Ordinal).ToList();

            Int32 targetsRemovidos;
            // The lock serializes concurrent calls, because removal and re-adding read and write
            // the same shared state.
            lock (ConfigurationLock)
            {
                LoggingConfiguration config = LogManager.Configuration
                    ?? throw new InvalidOperationException("A configuração do NLog não foi carregada.");
                ConfigurationState state = ConfigurationStates.GetValue(config, _ => new ConfigurationState());

                // Preparation runs before any API rule is added. Together with the
                // StaticRulesPrepared flag, this means only the rules that already existed get the
                // ENDPOINT filter.
                PrepararRegrasEstaticas(config, state);
                // Removal also runs when the new rule list is empty, so passing no rules clears
                // all previously added API targets.
                targetsRemovidos = RemoverTargetsApi(config, state);

                foreach (IRegraLogApi regra in regrasRecriadas)
                {
                    AdicionarTargetApi(config, state, pPersistenciaLogApi, regra);
                }

                // Reassigning the configuration and calling ReconfigExistingLoggers makes loggers
                // that already exist apply the changed rules.
                LogManager.Configuration = config;
                LogManager.ReconfigExistingLoggers();
            }

            stopwatch.Stop();
            Logger.Info(
                "Configuração de Log API concluída. Targets removidos: {0}. Targets recriados: {1}. Regras desabilitadas ou inválidas: {2}. Tempo: {3} ms.",
                targetsRemovidos,
                regrasRecriadas.Count,
                regrasDistintas.Count - regrasRecriadas.Count,
                stopwatch.ElapsedMilliseconds);
        }

        private static void PrepararRegrasEstaticas(LoggingConfiguration pConfig, ConfigurationState pState)
        {
            if (pState.StaticRulesPrepared)
            {
                return;
            }

            // Each existing rule now ignores events by default and logs them only when ENDPOINT
            // renders empty, which includes when the property is absent. Events that carry
            // ENDPOINT therefore reach only the API targets.
            foreach (LoggingRule rule in pConfig.LoggingRules)
            {
                rule.DefaultFilterResult = FilterResult.Ignore;
                rule.Filters.Add(new ConditionBasedFilter
                {
                    Condition = (ConditionExpression)"equals('${event-properties:item=ENDPOINT}', '')",
                    Action = FilterResult.Log
                });
            }

            pState.StaticRulesPrepared = true;
        }

        private static Int32 RemoverTargetsApi(LoggingConfiguration pConfig, ConfigurationState pState)
        {
            if (pState.ApiTargetNames.Count == 0)
            {
                return 0;
            }

            // The matching rules are copied to a list first, because removing items from
            // LoggingRules while enumerating it would throw.
            foreach (LoggingRule rule in pConfig.LoggingRules.Where(rule => rule.Targets.Any(target => target.Name != null && pState.ApiTargetNames.Contains(target.Name))).ToList())
            {
                pConfig.LoggingRules.Remove(rule);
            }

            foreach (String targetName in pState.ApiTargetNames)
            {
                pConfig.RemoveTarget(targetName);
            }

            // The count is taken before Clear and is reported as the number of targets removed.
            Int32 quantidadeRemovida = pState.ApiTargetNames.Count;
            pState.ApiTargetNames.Clear();
            return quantidadeRemovida;
        }

        private static void AdicionarTargetApi(LoggingConfiguration pConfig, ConfigurationState pState, ILogApiService pLogApiService, IRegraLogApi pRegra)
        {
            String endpoint = pRegra.Endpoint ?? throw new InvalidOperationException("A regra de Log API não possui endpoint.");
            var databaseTarget = pLogApiService.RetornaConfiguracoesDatabase(endpoint);
            // Naming the target after the endpoint is what lets RemoverTargetsApi find it and
            // remove it on the next call.
            databaseTarget.Name = endpoint;

            // These parameters read event properties that the code writing the log event must set.
            // DATAEHORA is rendered as local time when the event is written.
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@NRPROP", "${event-properties:item=NRPROP}"));
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@ENDPOINT", "${event-properties:item=ENDPOINT}"));
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@METHOD", "${event-properties:item=METHOD}"));
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@DATAEHORA", "${date:format=yyyy-MM-dd HH\\:mm\\:ss}"));
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@LOGIN", "${event-properties:item=LOGIN}"));
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@STATUSCODE", "${event-properties:item=STATUSCODE}"));
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@BODY", "${message}"));
            databaseTarget.Parameters.Add(new DatabaseParameterInfo("@IDREQ", "${event-properties:item=IDREQ}"));

            pConfig.AddTarget(databaseTarget);

            // The rule applies to every logger at or above the rule's level; for example, Nivel 3
            // means Warn and above.
            var loggingRule = new LoggingRule("*", LogLevel.FromOrdinal(pRegra.Nivel), databaseTarget)
            {
                DefaultFilterResult = FilterResult.Ignore
            };
            // The doubled braces produce the literal layout ${event-properties:item=CALLER}. Only
            // events whose CALLER property equals this endpoint reach this target.
            loggingRule.Filters.Add(new ConditionBasedFilter
            {
                Condition = ConditionParser.ParseExpression($"equals('${{event-properties:item=CALLER}}', '{endpoint}')"),
                Action = FilterResult.Log
            });

            pConfig.LoggingRules.Add(loggingRule);
            pState.ApiTargetNames.Add(endpoint);
        }
    }
}
