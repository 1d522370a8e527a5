using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Logs.Discovery;
using IXTEREN.Logs.Interfaces;
using IXTEREN.Logs.Models;
using IXTEREN.Logs.Services;
using IXTEREN.Padrao.Interfaces;
using IRegraLogApi = IXTEREN.Padrao.Interfaces.IRegraLogApi;

namespace IXTEREN.Padrao.Log;

/// <summary>
/// Representa a regra que define se um endpoint deve ter sua requisição/resposta salva no banco de dados.
/// </summary>
public class RegraLogApi : IRegraLogApi, IXTEREN.Logs.Interfaces.IRegraLogApi
{
    /// <inheritdoc/>
    public string Endpoint { get; set; }
    /// <inheritdoc/>
    public int Nivel { get; set; }
}

/// <summary>
/// Realiza a varredura das classes consideradas APIs na solução.
/// </summary>
public static class RegrasLogApiDisponiveis
{
    /// <summary>
    /// Retorna todas as regras de Log API disponíveis.
    /// </summary>
    /// <param name="assembly">Assembly onde será feita a busca.</param>
    /// <returns>Lista com as regras de Log API encontradas no assembly informado.</returns>
    public static List<IRegraLogApi> RetornarRegrasLogApiDisponiveis(System.Reflection.Assembly assembly)
    {
        if (assembly == null)
        {
            throw new ArgumentNullException(nameof(assembly));
        }

        // Rules whose declaring type is not found in the assembly get a null type, because
        // throwOnError is false.
        return AdaptadorLegadoRegraLogApi.Adaptar(
            LogApiRuleDiscovery.Discover(assembly),
            regra => assembly.GetType(regra.DeclaringTypeFullName, throwOnError: false));
    }

    /// <summary>
    /// Retorna todas as regras de Log API disponíveis e seleciona as regras por ambiente ou aplicação.
    /// </summary>
    /// <param name="assembly">Assembly onde será feita a busca.</param>
    /// <param name="contexto">Contexto informado pelo assembly de aplicação.</param>
    /// <returns>Lista com as regras de Log API aplicáveis ao contexto informado.</returns>
    public static List<IRegraLogApi> RetornarRegrasLogApiDisponiveis(
        System.Reflection.Assembly assembly,
        ILogApiApplicationContext contexto)
    {
        if (assembly == null)
        {
            throw new ArgumentNullException(nameof(assembly));
        }

        if (contexto == null)
        {
            throw new ArgumentNullException(nameof(contexto));
        }

        // Rules are filtered by environment and application before adaptation, so excluded rules
        // never reach the legacy form.
        LogApiRuleFilterResult resultado = Filtrar(LogApiRuleDiscovery.Discover(assembly), contexto);
        return AdaptadorLegadoRegraLogApi.Adaptar(
            resultado.ApplicableRules,
            regra => assembly.GetType(regra.DeclaringTypeFullName, throwOnError: false));
    }

    /// <summary>
    /// Retorna todas as regras de Log API disponíveis.
    /// </summary>
    /// <param name="classesApiLog">Classes onde será feita a busca.</param>
    /// <returns>Lista com as regras de Log API encontradas nas classes informadas.</returns>
    public static List<IRegraLogApi> RetornarRegrasLogApiDisponiveis(IEnumerable<Type> classesApiLog)
    {
        if (classesApiLog == null)
        {
            throw new ArgumentNullException(nameof(classesApiLog));
        }

        // Copied once because the list is enumerated both for discovery and again for each type
        // lookup.
        List<Type> tipos = classesApiLog.ToList();
        return AdaptadorLegadoRegraLogApi.Adaptar(
            LogApiRuleDiscovery.Discover(tipos),
            regra => tipos.FirstOrDefault(type =>
                string.Equals(type.FullName, regra.DeclaringTypeFullName, StringComparison.Ordinal) &&
                string.Equals(type.Assembly.GetName().Name, regra.AssemblyName, StringComparison.Ordinal)));
    }

    /// <summary>
    /// Retorna todas as regras de Log API disponíveis e seleciona as regras por ambiente ou aplicação.
    /// </summary>
    /// <param name="classesApiLog">Classes onde será feita a busca.</param>
    /// <param name="contexto">Contexto informado pelo assembly de aplicação.</param>
    /// <returns>Lista com as regras de Log API aplicáveis ao contexto informado.</returns>
    public static List<IRegraLogApi> RetornarRegrasLogApiDisponiveis(
        IEnumerable<Type> classesApiLog,
        ILogApiApplicationContext contexto)
    {
        if (classesApiLog == null)
        {
            throw new ArgumentNullException(nameof(classesApiLog));
        }

        if (contexto == null)
        {
            throw new ArgumentNullException(nameof(contexto));
        }

        List<Type> tipos = classesApiLog.ToList();
        LogApiRuleFilterResult resultado = Filtrar(LogApiRuleDiscovery.Discover(tipos), contexto);
        return AdaptadorLegadoRegraLogApi.Adaptar(
            resultado.ApplicableRules,
            regra => tipos.FirstOrDefault(type =>
                string.Equals(type.FullName, regra.DeclaringTypeFullName, StringComparison.Ordinal) &&
                string.Equals(type.Assembly.GetName().Name, regra.AssemblyName, StringComparison.Ordinal)));
    }

    /// <summary>
    /// Mantém a assinatura antiga de classes candidatas a Log API pela biblioteca compartilhada.
    /// </summary>
    /// <param name="assembly">Assembly onde será feita a busca.</param>
    /// <returns>Lista com as classes consideradas APIs instaladas</returns>
    public static List<Type> RetornarClassesApiLog(System.Reflection.Assembly assembly)
    {
        if (assembly == null)
        {
            throw new ArgumentNullException(nameof(assembly));
        }

        return AdaptadorLegadoRegraLogApi.RetornarClassesApiLog(assembly);
    }

    /// <summary>
    /// Seleciona as regras aplicáveis ao ambiente e à aplicação informados.
    /// </summary>
    /// <param name="regras">Regras descobertas no assembly.</param>
    /// <param name="contexto">Contexto informado pelo assembly de aplicação.</param>
    /// <returns>Resultado contendo as regras aplicáveis e os motivos de exclusão.</returns>
    private static LogApiRuleFilterResult Filtrar(
        System.Collections.Generic.IReadOnlyList<LogApiRuleMetadata> regras,
        IXTEREN.Logs.Interfaces.ILogApiApplicationContext contexto)
    {
        // A new evaluator and filter are built on every call, so no filter state is shared between
        // calls.
        LogApiRuleApplicabilityEvaluator evaluator = new();
        LogApiRuleApplicabilityFilter filter = new(evaluator);
        return filter.Filter(regras, contexto);
    }
}
