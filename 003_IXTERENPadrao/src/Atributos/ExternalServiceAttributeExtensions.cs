using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace IXTEREN.Padrao.Atributos;

/// <summary>
/// Extension que extrai o nome da regra usada pelo ILogicaApi.RegistrarLogProcessamento.
///
/// * O atributo suporta métodos privados, pois faz busca dentro do próprio tipo utilizando esse
///   parametro:
///   <code>BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static</code>
///
/// Exemplo de uso:
///   Task&lt;bool&gt; sucesso = _apiProvider.RegistrarLogApi(... codigoFluxo: this.ObterNomeRegraLogApi(), ...);
///   Task&lt;bool&gt; sucesso = _apiProvider.RegistrarLogApi(... codigoFluxo: result.ObterNomeRegraLogApi(), ...);
/// </summary>
public static class ExternalServiceAttributeExtensions
{
    private const BindingFlags DefaultBindingFlags = BindingFlags.Instance
        | BindingFlags.NonPublic
        | BindingFlags.Public
        | BindingFlags.Static;

    /// <summary>
    /// One cached name per runtime type and caller method, so reflection and stack walks run once
    /// per pair.
    /// </summary>
    private static readonly ConcurrentDictionary<(Type type, string methodName), string> _cache = new();

    /// <summary>
    /// Resolve o NomeRegraLogApi a partir do atributo [ExternalService] decorado no método.
    ///
    ///   Com atributo e NomeRegraLogApi:          retorna o NomeRegraLogApi
    ///   Sem atributo ou sem NomeRegraLogApi:     fallback TipoDaClasse.Método
    ///   Método não encontrado no tipo:           fallback via stack frame
    /// </summary>
    public static string ObterNomeRegraLogApi(
        this object obj,
        [CallerMemberName] string methodName = "")
    {
        if (obj == null)
            throw new ArgumentNullException(nameof(obj));

        var type = obj.GetType();

        // The factory is static and uses only the key, so it captures no state; it may still run
        // more than once for the same key under contention.
        return _cache.GetOrAdd((type, methodName), static key =>
        {
            var (t, m) = key;

            var viaReflection = ResolverViaReflection(t, m);
            if (viaReflection != null) return viaReflection;

            // Reached only when the method is not found by name on the runtime type, for example a
            // blank caller name or a method declared on a base class as private.
            var viaStack = ResolverViaStackTrace();
            if (viaStack != null) return viaStack;

            return $"{t.Name}.{m}";
        });
    }

    private static string ResolverViaReflection(Type type, string methodName)
    {
        if (string.IsNullOrWhiteSpace(methodName)) return null;

        // When the type has overloads with this name, prefers one decorated with the attribute.
        MethodInfo metodo;
        try
        {
            metodo = type.GetMethod(methodName, DefaultBindingFlags);
        }
        catch (AmbiguousMatchException)
        {
            metodo = type.GetMethods(DefaultBindingFlags)
                .Where(x => x.Name == methodName)
                .OrderByDescending(x => x.IsDefined(typeof(ExternalServiceAttribute), true))
                .FirstOrDefault();
        }
        if (metodo == null) return null;

        var atributo = metodo
            .GetCustomAttributes(typeof(ExternalServiceAttribute), inherit: true)
            .Cast<ExternalServiceAttribute>()
            .FirstOrDefault();

        // A blank or whitespace name counts as absent and falls through to the type and method
        // name.
        if (!string.IsNullOrWhiteSpace(atributo?.NomeRegraLogApi))
            return atributo.NomeRegraLogApi;

        return $"{type.Name}.{metodo.Name}";
    }

    private static string ResolverViaStackTrace()
    {
        try
        {
            // Takes the first frame outside this class; inside the cached factory that is the
            // caller only if no other frames come between them.
            var metodo = new StackTrace()
                .GetFrames()
                ?.Select(f => f.GetMethod())
                .FirstOrDefault(m => m != null &&
                                     m.DeclaringType != null &&
                                     m.DeclaringType != typeof(ExternalServiceAttributeExtensions));

            if (metodo == null) return null;

            var tipo = metodo.DeclaringType?.Name;
            var nome = metodo.Name;
            return tipo + "." + nome;
        }
        catch
        {
            return null;
        }
    }
}
