/*
 * Turns discovered Log API rule metadata into rule objects and finds the concrete classes that
 * implement IApiLog in an assembly. Adaptar resolves each rule's declaring type through the
 * caller's function. Rules whose declaring type does not implement IApiLog are always kept. Rules
 * from an IApiLog type are kept only if a new instance of that type reports APIDisponivel, and
 * that answer is cached per type for one call. Each kept rule becomes a RegraLogApi with the
 * metadata key as Endpoint and a fixed default level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXTEREN.Logs.Models;
using IXTEREN.Padrao.Interfaces;
using NLog;

namespace IXTEREN.Padrao.Log
{
    internal static class AdaptadorLegadoRegraLogApi
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every rule produced by Adaptar gets this level, whatever its metadata says.
        /// </summary>
        private const int NivelPadrao = LogApiConfigurationSnapshot.OffLevel;

        /// <summary>
        /// Input order is preserved and duplicate keys are not merged here. A declaring type that
        /// cannot be resolved throws InvalidOperationException and aborts the whole call.
        /// </summary>
        internal static List<IRegraLogApi> Adaptar(IReadOnlyList<LogApiRuleMetadata> regrasDescobertas, Func<LogApiRuleMetadata, Type> resolverTipoDeclarante)
        {
            // The cache exists only for this call, so a legacy type that declares many rules is
            // instantiated at most once per call.
            var disponibilidadeLegada = new Dictionary<Type, Boolean>();
            // The LINQ chain is deferred, so type resolution, instantiation and tracing all happen
            // when ToList runs.
            List<IRegraLogApi> regras = regrasDescobertas
                .Where(regra => RegraEstaDisponivel(regra, ResolverTipoDeclarante(regra, resolverTipoDeclarante), disponibilidadeLegada))
                .Select(regra => (IRegraLogApi)new RegraLogApi
                {
                    Endpoint = regra.Key,
                    Nivel = NivelPadrao
                })
                .ToList();

            Logger.Trace("Foram encontradas {0} regras de Log API disponíveis.", regras.Count);
            return regras;
        }

        internal static List<Type> RetornarClassesApiLog(Assembly assembly)
        {
            Type interfaceType = typeof(IApiLog);
            var classesApi = new List<Type>();

            // Interfaces and abstract classes are excluded, so every returned type is a concrete
            // class that can be assigned to IApiLog.
            classesApi.AddRange(RetornarTiposCarregaveis(assembly).Where(type =>
            type.IsClass &&
            !type.IsAbstract &&
            interfaceType.IsAssignableFrom(type)));

            return classesApi;
        }

        /// <summary>
        /// When some types fail to load, GetTypes throws ReflectionTypeLoadException. The types
        /// that did load are in exception.Types, with null slots for the failures. The nulls are
        /// dropped and each loader error is only traced, so one bad type does not hide the rest.
        /// </summary>
        private static Type[] RetornarTiposCarregaveis(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                foreach (Exception loaderException in exception.LoaderExceptions.Where(e => e != null))
                {
                    Logger.Trace(loaderException, "Falha ao carregar tipo durante descoberta de Log API.");
                }

                var tiposCarregaveis = new List<Type>();
                tiposCarregaveis.AddRange(exception.Types.Where(type => type != null));
                return tiposCarregaveis.ToArray();
            }
        }

        private static Boolean RegraEstaDisponivel(LogApiRuleMetadata regra, Type tipoDeclarante, IDictionary<Type, Boolean> disponibilidadeLegada)
        {
            // A declaring type that does not implement IApiLog never gets instantiated and counts
            // as available.
            if (!typeof(IApiLog).IsAssignableFrom(tipoDeclarante))
            {
                return true;
            }

            // The first rule from a type evaluates it and later rules reuse the cached answer,
            // including a cached false.
            if (!disponibilidadeLegada.TryGetValue(tipoDeclarante, out Boolean disponivel))
            {
                disponivel = AvaliarDisponibilidadeLegada(tipoDeclarante);
                disponibilidadeLegada[tipoDeclarante] = disponivel;
            }

            if (!disponivel)
            {
                Logger.Trace("Regra {0} ignorada: API {1} não disponível para o cliente atual.", regra.Key, tipoDeclarante.FullName);
            }

            return disponivel;
        }

        private static Type ResolverTipoDeclarante(LogApiRuleMetadata regra, Func<LogApiRuleMetadata, Type> resolverTipoDeclarante)
        {
            Type tipoDeclarante = resolverTipoDeclarante(regra);
            if (tipoDeclarante != null)
            {
                return tipoDeclarante;
            }

            throw new InvalidOperationException($"O tipo declarante '{regra.DeclaringTypeFullName}' da regra '{regra.Key}' não foi localizado.");
        }

        private static Boolean AvaliarDisponibilidadeLegada(Type tipoDeclarante)
        {
            try
            {
                // This needs a parameterless constructor. An instance that is not IApiLog gives
                // false. Any exception from construction or from APIDisponivel is caught and also
                // gives false, so only that class's rules are dropped.
                return Activator.CreateInstance(tipoDeclarante) is IApiLog apiLog && apiLog.APIDisponivel;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Erro ao avaliar APIDisponivel da classe legada {0}. Suas regras serão ignoradas.", tipoDeclarante.FullName);
                return false;
            }
        }
    }
}
