using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using IXTEREN.Logs.Discovery;
using IXTEREN.Logs.Services;
using IXTEREN.Padrao.Interfaces;
using NLog;

namespace IXTEREN.Padrao.Log;

/// <summary>
/// Representa o resultado da verificação da saúde das regras de Log API.
/// </summary>
public sealed class LogApiHealthCheckResult
{
    private readonly List<string> _falhas = new();
    private readonly List<string> _regrasNaoPersistidas = new();
    private readonly List<string> _regrasObsoletas = new();

    /// <summary>
    /// Verifica se a saúde das regras foi validada sem falhas.
    /// </summary>
    public bool Saudavel => _falhas.Count == 0;

    /// <summary>
    /// Retorna o status atual da validação.
    /// </summary>
    public string Status => Saudavel ? "Healthy" : "Unhealthy";

    /// <summary>
    /// Retorna a quantidade de regras declaradas no código.
    /// </summary>
    public int RegrasDeclaradas { get; internal set; }

    /// <summary>
    /// Retorna a quantidade de regras retornadas pela base.
    /// </summary>
    public int RegrasPersistidas { get; internal set; }

    /// <summary>
    /// Retorna a quantidade de destinos NLog configurados para Log API.
    /// </summary>
    public int TargetsConfigurados { get; internal set; }

    /// <summary>
    /// Retorna as falhas identificadas na validação.
    /// </summary>
    public IReadOnlyCollection<string> Falhas => _falhas.AsReadOnly();

    /// <summary>
    /// Retorna as regras declaradas no código e ausentes da resposta da base.
    /// </summary>
    public IReadOnlyCollection<string> RegrasNaoPersistidas => _regrasNaoPersistidas.AsReadOnly();

    /// <summary>
    /// Retorna as regras retornadas pela base e ausentes das APIs disponíveis.
    /// </summary>
    public IReadOnlyCollection<string> RegrasObsoletas => _regrasObsoletas.AsReadOnly();

    /// <summary>
    /// Registra uma falha da validação sem duplicar o texto.
    /// </summary>
    /// <param name="pFalha">Texto da falha encontrada.</param>
    internal void AdicionarFalha(string pFalha)
    {
        // ValidarTargets can raise the same message once per rule; keeping one copy stops the
        // failure list from growing with the number of rules.
        if (!_falhas.Contains(pFalha))
        {
            _falhas.Add(pFalha);
        }
    }

    /// <summary>
    /// Registra regras declaradas no código e ausentes da resposta da base.
    /// </summary>
    /// <param name="pEndpoints">Endpoints das regras declaradas no código.</param>
    internal void AdicionarRegrasNaoPersistidas(IEnumerable<string> pEndpoints) =>
        AdicionarEndpoints(_regrasNaoPersistidas, pEndpoints);

    /// <summary>
    /// Registra regras retornadas pela base e ausentes da aplicação carregada.
    /// </summary>
    /// <param name="pEndpoints">Endpoints das regras obsoletas.</param>
    internal void AdicionarRegrasObsoletas(IEnumerable<string> pEndpoints) =>
        AdicionarEndpoints(_regrasObsoletas, pEndpoints);

    /// <summary>
    /// Adiciona endpoints ao destino informado sem duplicar entradas.
    /// </summary>
    /// <param name="pDestino">Lista que receberá os endpoints.</param>
    /// <param name="pEndpoints">Endpoints recebidos.</param>
    private static void AdicionarEndpoints(ICollection<string> pDestino, IEnumerable<string> pEndpoints)
    {
        foreach (string lEndpoint in pEndpoints)
        {
            if (!pDestino.Contains(lEndpoint))
            {
                pDestino.Add(lEndpoint);
            }
        }
    }
}

/// <summary>
/// Realiza a verificação de saúde das regras de Log API carregadas na aplicação.
/// </summary>
public static class LogApiHealthCheck
{
    private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Keyed weakly by assembly, so an entry goes away once its assembly is no longer referenced,
    /// and the reflection scan runs only once per assembly while it lives.
    /// </summary>
    private static readonly ConditionalWeakTable<System.Reflection.Assembly, RegrasDeclaradasCache> RegrasPorAssembly = new();

    /// <summary>
    /// Cache de regras declaradas no código para um assembly da aplicação.
    /// </summary>
    private sealed class RegrasDeclaradasCache
    {
        /// <summary>
        /// Cria o cache para um assembly e suas regras declaradas.
        /// </summary>
        /// <param name="pRegras">Regras declaradas no assembly.</param>
        public RegrasDeclaradasCache(IEnumerable<IRegraLogApi> pRegras) => Regras = pRegras.ToList().AsReadOnly();

        /// <summary>
        /// Regras declaradas no código do assembly.
        /// </summary>
        public IReadOnlyCollection<IRegraLogApi> Regras { get; }
    }


    /// <summary>
    /// Verifica se todas as regras de log das APIs foram carregadas na aplicação.
    /// </summary>
    /// <param name="pLogApiService">Serviço de integração com a Log API.</param>
    /// <param name="pAssembly">Assembly da aplicação que será analisado.</param>
    /// <returns>Resultado da verificação de saúde das regras.</returns>
    public static LogApiHealthCheckResult Verificar(ILogApiService pLogApiService, System.Reflection.Assembly pAssembly)
    {
        if (pAssembly is null)
        {
            throw new ArgumentNullException(nameof(pAssembly));
        }

        // GetValue runs the factory only when no entry exists yet, so later health checks reuse
        // the declared rules already found.
        return Verificar(
            pLogApiService,
            RegrasPorAssembly.GetValue(pAssembly, assembly => new RegrasDeclaradasCache(RegrasLogApiDisponiveis.RetornarRegrasLogApiDisponiveis(assembly))).Regras);
    }
    /// <summary>
    /// Verifica se todas as regras de log das APIs foram carregadas na aplicação.
    /// </summary>
    /// <param name="pAssembly">Assembly da aplicação que será analisado.</param>
    /// <param name="pRegrasConfiguradas">Regras configuradas pelo serviço da aplicação.</param>
    /// <returns>Resultado da verificação de saúde das regras.</returns>
    public static LogApiHealthCheckResult Verificar(
        System.Reflection.Assembly pAssembly,
        IEnumerable<IRegraLogApi> pRegrasConfiguradas)
    {
        if (pAssembly is null)
        {
            throw new ArgumentNullException(nameof(pAssembly));
        }

        return Verificar(
            RegrasPorAssembly.GetValue(pAssembly, assembly => new RegrasDeclaradasCache(RegrasLogApiDisponiveis.RetornarRegrasLogApiDisponiveis(assembly))).Regras,
            pRegrasConfiguradas);
    }

    /// <summary>
    /// Verifica se todas as regras de log das APIs foram carregadas na aplicação.
    /// </summary>
    /// <param name="pLogApiService">Serviço de integração com a Log API.</param>
    /// <param name="pRegrasDeclaradas">Regras declaradas no código da aplicação.</param>
    /// <returns>Resultado da verificação de saúde das regras.</returns>
    public static LogApiHealthCheckResult Verificar(ILogApiService pLogApiService, IEnumerable<IRegraLogApi> pRegrasDeclaradas)
    {
        if (pLogApiService is null)
        {
            throw new ArgumentNullException(nameof(pLogApiService));
        }

        if (pRegrasDeclaradas is null)
        {
            throw new ArgumentNullException(nameof(pRegrasDeclaradas));
        }

        // A null answer from the service is treated as an empty list, so it is reported as
        // "nothing returned by the database" instead of throwing.
        return Verificar(pRegrasDeclaradas, pLogApiService.ConsultarRegras() ?? Array.Empty<IRegraLogApi>());
    }

    /// <summary>
    /// Verifica se as regras declaradas e as configuradas pela aplicação possuem a mesma resolução.
    /// </summary>
    /// <param name="pRegrasDeclaradas">Regras declaradas no código da aplicação.</param>
    /// <param name="pRegrasConfiguradas">Regras configuradas pelo serviço da aplicação.</param>
    public static LogApiHealthCheckResult Verificar(
        IEnumerable<IRegraLogApi> pRegrasDeclaradas,
        IEnumerable<IRegraLogApi> pRegrasConfiguradas)
    {
        if (pRegrasDeclaradas is null)
        {
            throw new ArgumentNullException(nameof(pRegrasDeclaradas));
        }

        if (pRegrasConfiguradas is null)
        {
            throw new ArgumentNullException(nameof(pRegrasConfiguradas));
        }

        LogApiHealthCheckResult lResultado = new();

        try
        {
            // The evaluator gets a materialized copy; duplicates and null entries are left in so
            // it can count them itself.
            List<IRegraLogApi> lRegrasConfiguradas = [.. pRegrasConfiguradas];
            // Only the target check works on deduplicated rules; for endpoints "A", "a" and "B",
            // the rule kept for "a" is the last of the two.
            List<IRegraLogApi> lRegrasPersistidas = Normalizar(pRegrasConfiguradas);
            IXTEREN.Logs.Models.LogApiRuleConsistencyResult lConsistencia =
                LogApiRuleConsistencyEvaluator.Evaluate(pRegrasDeclaradas, lRegrasConfiguradas);

            lResultado.RegrasDeclaradas = lConsistencia.DeclaredRules;
            lResultado.RegrasPersistidas = lConsistencia.ConfiguredRules;

            // Zero declared rules would otherwise leave every set comparison empty and the result
            // healthy.
            if (lConsistencia.DeclaredRules == 0)
            {
                lResultado.AdicionarFalha("Nenhuma regra de Log API foi encontrada no codigo.");
            }

            // An empty database answer is always a failure, even when the code also declares
            // nothing.
            if (lConsistencia.ConfiguredRules == 0)
            {
                lResultado.AdicionarFalha("Nenhuma regra de Log API foi retornada pela base.");
            }

            // Consistency is applied before the target check, so set mismatches are listed even
            // when the NLog configuration is missing.
            AplicarConsistencia(lConsistencia, lResultado);
            ValidarTargets(lRegrasPersistidas, lResultado);
        }
        catch (Exception lException)
        {
            Logger.Error(lException, "Falha ao verificar a saude das regras de Log API.");
            lResultado.AdicionarFalha("Nao foi possivel consultar ou validar as regras de Log API.");
        }

        return lResultado;
    }

    /// <summary>
    /// Normaliza as regras retornadas pela base de dados.
    /// </summary>
    /// <param name="pRegras">Regras informadas pelo cliente.</param>
    /// <returns>Lista sem regras vazias e com a última regra de cada endpoint.</returns>
    private static List<IRegraLogApi> Normalizar(IEnumerable<IRegraLogApi> pRegras)
    {
        List<IRegraLogApi> lRegrasNormalizadas = new();

        lRegrasNormalizadas.AddRange(
            pRegras
                .Where(lRegra => lRegra is not null && !string.IsNullOrWhiteSpace(lRegra.Endpoint))
                .GroupBy(lRegra => lRegra.Endpoint, StringComparer.OrdinalIgnoreCase)
                .Select(grupo => grupo.Last()));
        return lRegrasNormalizadas;
    }

    /// <summary>
    /// Aplica o resultado da análise de consistência às regras declaradas e configuradas.
    /// </summary>
    /// <param name="pResultado">Resultado de consistência calculado pela biblioteca compartilhada.</param>
    /// <param name="pSaude">Resultado estruturado da verificação de saúde da aplicação.</param>
    private static void AplicarConsistencia(
        IXTEREN.Logs.Models.LogApiRuleConsistencyResult pResultado,
        LogApiHealthCheckResult pSaude)
    {
        if (pResultado.DuplicateRules > 0)
        {
            pSaude.AdicionarFalha(
                $"Foram encontrados {pResultado.DuplicateRules} endpoints duplicados nas regras persistidas.");
        }

        if (pResultado.UnconfiguredRules.Count > 0)
        {
            pSaude.AdicionarRegrasNaoPersistidas(pResultado.UnconfiguredRules);
            pSaude.AdicionarFalha(
                $"{pResultado.UnconfiguredRules.Count} regras declaradas no codigo nao foram persistidas.");
        }

        if (pResultado.ObsoleteRules.Count > 0)
        {
            pSaude.AdicionarRegrasObsoletas(pResultado.ObsoleteRules);
            pSaude.AdicionarFalha(
                $"{pResultado.ObsoleteRules.Count} regras persistidas nao existem entre as APIs disponiveis.");
        }
    }

    /// <summary>
    /// Valida se as regras persistidas possuem destino compatível na configuração NLog.
    /// </summary>
    /// <param name="pRegrasPersistidas">Regras retornadas pela base de dados.</param>
    /// <param name="pResultado">Resultado que receberá as falhas encontradas.</param>
    private static void ValidarTargets(IEnumerable<IRegraLogApi> pRegrasPersistidas, LogApiHealthCheckResult pResultado)
    {
        // Without a loaded configuration no target can be checked, so a single failure is recorded
        // and no rule is counted.
        NLog.Config.LoggingConfiguration lConfiguracao = LogManager.Configuration;

        if (lConfiguracao is null)
        {
            pResultado.AdicionarFalha("A configuracao do NLog nao foi carregada.");
            return;
        }

        foreach (IRegraLogApi lRegraPersistida in pRegrasPersistidas)
        {
            // The range check runs first because the Off and minimum-level comparisons below rely
            // on a known NLog ordinal.
            if (!NivelValido(lRegraPersistida.Nivel))
            {
                pResultado.AdicionarFalha(
                    $"Existe uma regra persistida com nivel de log invalido: {lRegraPersistida.Nivel}.");
                continue;
            }

            // The NLog target name must equal the endpoint text exactly as the rule holds it.
            NLog.Targets.Target lTarget = lConfiguracao.FindTargetByName(lRegraPersistida.Endpoint);

            // An Off rule must have no target at all, and it never adds to TargetsConfigurados.
            if (lRegraPersistida.Nivel == LogLevel.Off.Ordinal)
            {
                if (lTarget != null)
                {
                    pResultado.AdicionarFalha(
                        "Existe uma regra persistida com nivel Off que ainda possui target configurado no NLog.");
                }

                continue;
            }

            if (lTarget is not NLog.Targets.DatabaseTarget)
            {
                pResultado.AdicionarFalha(
                    "Existe uma regra persistida sem target de banco configurado no NLog.");
                continue;
            }

            // Only the first logging rule that writes to the target is inspected; any later rules
            // for the same target are ignored.
            NLog.Config.LoggingRule lRegra = lConfiguracao.LoggingRules.FirstOrDefault(
                item => item.Targets.Contains(lTarget));

            if (lRegra == null || !NivelConfigurado(lRegra, lRegraPersistida.Nivel))
            {
                pResultado.AdicionarFalha(
                    "Existe um target de Log API configurado com nivel diferente da regra persistida.");
                continue;
            }

            // Counts only rules whose database target and level both match.
            pResultado.TargetsConfigurados++;
        }
    }

    /// <summary>
    /// Verifica se o nível informado está em uma ordem conhecida pelo NLog.
    /// </summary>
    /// <param name="pNivel">Ordem do nível de log.</param>
    /// <returns>Verdadeiro quando o nível pertence ao intervalo suportado.</returns>
    private static bool NivelValido(int pNivel)
    {
        // Trace (0) through Off (6) are accepted, so Off passes here and is handled separately by
        // the caller.
        return pNivel >= LogLevel.Trace.Ordinal && pNivel <= LogLevel.Off.Ordinal;
    }

    /// <summary>
    /// Verifica se as regras de uma configuração do NLog correspondem ao nível informado.
    /// </summary>
    /// <param name="pRegra">Regra ligada ao target do endpoint.</param>
    /// <param name="pNivel">Nível esperado para a regra.</param>
    /// <returns>Verdadeiro quando a configuração está compatível.</returns>
    private static bool NivelConfigurado(NLog.Config.LoggingRule pRegra, int pNivel)
    {
        // A rule with minlevel Info enables Info, Warn, Error and Fatal; its lowest ordinal, 2,
        // must equal Nivel.
        List<NLog.LogLevel> lNiveisHabilitados = [
            .. NLog.LogLevel.AllLoggingLevels.Where(pRegra.IsLoggingEnabledForLevel)];
        if(pNivel != LogLevel.Off.Ordinal)
        {
            if(lNiveisHabilitados.Count > 0)
            {
                return lNiveisHabilitados.Min(nivel => nivel.Ordinal) == pNivel;
            }
            return false;
        }
        // For Off, the rule matches only when it enables no level at all.
        return lNiveisHabilitados.Count == 0;
    }
}
