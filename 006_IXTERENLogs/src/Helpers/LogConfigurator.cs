using IXTEREN.Logs.Interfaces;
using NLog;
using NLog.Conditions;
using NLog.Config;
using NLog.Filters;
using NLog.Layouts;
using NLog.Targets;
using System;
using System.Collections.Generic;

namespace IXTEREN.Logs.Helpers
{
    public static class LogConfigurator
    {
        /// <summary>
        /// Loads NLog.config, then adds one database target and one rule per distinct endpoint from
        /// logService. Calling it again reloads the file and rebuilds the added targets.
        /// </summary>
        public static void ConfigureNLog(ILogApiService logService)
        {
            if (logService == null) throw new ArgumentNullException(nameof(logService));

            // 1. Carrega o arquivo NLog.config base do projeto (Arquivos de texto, console, etc)
            LogManager.Setup().LoadConfigurationFromFile("NLog.config");

            // Pega a configuração atual carregada do arquivo
            LoggingConfiguration config = LogManager.Configuration ?? new LoggingConfiguration();

            // 2. Filtro por condição nas regras existentes sem filtros:
            // só loga o que não tem ENDPOINT, os logs da API ficam fora destas regras
            foreach (var rule in config.LoggingRules)
            {
                // Rules with no filters get one that passes only events whose ENDPOINT is empty or
                // missing (a missing property renders as ""), so API logs stay out of them. Rules
                // that already have filters are left unchanged.
                if (rule.Filters.Count == 0)
                {
                    rule.Filters.Add(new ConditionBasedFilter
                    {
                        Condition = "equals('${event-properties:item=ENDPOINT}', '')",
                        Action = FilterResult.Log
                    });
                    rule.DefaultFilterResult = FilterResult.Ignore;
                }
            }

            // 3. Resgata as Regras de Log cadastradas no Banco de Dados
            IEnumerable<IRegraLogApi> regrasBanco = logService.ConsultarRegras();

            if (regrasBanco != null)
            {
                foreach (var regra in regrasBanco)
                {
                    if (!string.IsNullOrEmpty(regra.Endpoint))
                    {
                        // An existing target with this name, from NLog.config or an earlier row,
                        // means the row is skipped, so duplicate Endpoint rows add nothing.
                        var existentTarget = config.FindTargetByName(regra.Endpoint);
                        if (existentTarget == null)
                        {
                            var dbTarget = logService.RetornaConfiguracoesDatabase(regra.Endpoint);
                            dbTarget.Name = regra.Endpoint;
                            // Values come from the event properties set in Log.Gravar; the item
                            // names must match those keys.
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@NRPROP", "${event-properties:item=NRPROP}"));
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@ENDPOINT", "${event-properties:item=ENDPOINT}"));
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@METHOD", "${event-properties:item=METHOD}"));
                            // Backslashes escape the colons inside the layout; renders local time
                            // as yyyy-MM-dd HH:mm:ss.
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@DATAEHORA", "${date:format=yyyy-MM-dd HH\\:mm\\:ss}"));
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@LOGIN", "${event-properties:item=LOGIN}"));
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@STATUSCODE", "${event-properties:item=STATUSCODE}"));
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@BODY", "${message}"));
                            dbTarget.Parameters.Add(new DatabaseParameterInfo("@IDREQ", "${event-properties:item=IDREQ}"));

                            config.AddTarget(dbTarget);

                            // Nivel is an NLog level ordinal (0 Trace to 5 Fatal). The rule takes
                            // that level and every level above it.
                            var levelRegra = LogLevel.FromOrdinal(regra.Nivel);
                            var loggingRule = new LoggingRule("*", levelRegra, dbTarget);
                            // With default Ignore, only events whose CALLER equals the Endpoint
                            // reach the table, even though the rule matches every logger name.
                            loggingRule.DefaultFilterResult = FilterResult.Ignore; // Segurança: só escreve se o filtro Log bater

                            // Filtro: Só persistir se o nome de propriedade CALLER for igual a Endpoint
                            loggingRule.Filters.Add(new ConditionBasedFilter
                            {
                                Condition = $"equals('${{event-properties:item=CALLER}}', '{regra.Endpoint}')",
                                Action = FilterResult.Log
                            });

                            config.LoggingRules.Add(loggingRule);
                        }
                    }
                }
            }

            // Aplica a config (reconfiguração com banco em memória, não retoca no NLog.config em disco)
            LogManager.Configuration = config;
            // Makes loggers already created, including those cached in Log, apply the new rules.
            LogManager.ReconfigExistingLoggers();
        }
    }
}
