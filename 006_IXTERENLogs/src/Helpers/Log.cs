/*
 * A static front end over NLog. The generic Info/Debug/Warn/Error/Fatal methods build a caller
 * name from the type argument and the compiler-supplied member name, format the message, and pass
 * everything to Gravar, where every method here ends up. Gravar takes a logger for that caller
 * name from a process-wide cache and then follows one of two paths. Without an endpoint it writes
 * a plain event and returns null. With an endpoint it attaches request metadata as event
 * properties and returns the request id. ApplicationNamespace is shared static state, read on each
 * API log.
 */
using IXTEREN.Logs.Models;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using System.Threading;

namespace IXTEREN.Logs.Helpers
{
    public static class Log
    {
        // CACHE: Armazena instâncias de logger para evitar overhead de lookup do NLog
        private static readonly ConcurrentDictionary<string, Logger> _loggerCache = new ConcurrentDictionary<string, Logger>();

        // Lista de exclusão compilada uma única vez
        private static readonly string[] ExcludedFullNames = new[] { "System.", "Microsoft.", "NLog.", "Xunit", "Testhost", "Moq" };

        /// <summary>
        /// Namespace da aplicação que será removido do logging
        /// </summary>
        public static string ApplicationNamespace { get; set; }

        #region Métodos Públicos

        /// <summary>
        /// The first positional argument after message binds to methodName, so format arguments
        /// reach args only when methodName is given explicitly or args is passed by name.
        /// </summary>
        public static void Info<T>(string message, [System.Runtime.CompilerServices.CallerMemberNameAttribute] string methodName = "", params object[] args) where T : class
        {
            // FullName includes the namespace and uses '+' for nested types, so a call from Run in
            // Outer.Inner gives a name like "App.Outer+Inner.Run".
            var callerName = typeof(T).FullName + "." + methodName;
            // The zero and the nulls mean there is no endpoint, so Gravar writes a plain event.
            // The caller name is never empty here, so no stack walk happens.
            Gravar(Format(message, args), LogLevel.Info, 0, null, null, null, null, null, null, callerName);
        }

        public static void Debug<T>(string message, [System.Runtime.CompilerServices.CallerMemberNameAttribute] string methodName = "", params object[] args) where T : class
        {
            var callerName = typeof(T).FullName + "." + methodName;
            Gravar(Format(message, args), LogLevel.Debug, 0, null, null, null, null, null, null, callerName);
        }

        public static void Warn<T>(string message, [System.Runtime.CompilerServices.CallerMemberNameAttribute] string methodName = "", params object[] args) where T : class
        {
            var callerName = typeof(T).FullName + "." + methodName;
            Gravar(Format(message, args), LogLevel.Warn, 0, null, null, null, null, null, null, callerName);
        }

        public static void Error<T>(string message, [System.Runtime.CompilerServices.CallerMemberNameAttribute] string methodName = "", params object[] args) where T : class
        {
            var callerName = typeof(T).FullName + "." + methodName;
            Gravar(Format(message, args), LogLevel.Error, 0, null, null, null, null, null, null, callerName);
        }

        /// <summary>
        /// Unlike the other generic methods, this one does not run the message through Format, so
        /// it is written exactly as given.
        /// </summary>
        public static void Error<T>(Exception ex, string message = "", [System.Runtime.CompilerServices.CallerMemberNameAttribute] string methodName = "") where T : class
        {
            var callerName = typeof(T).FullName + "." + methodName;
            // An empty message falls back to the exception text. If message is empty and ex is
            // null, this line throws before Gravar's try/catch is reached.
            var msg = string.IsNullOrEmpty(message) ? ex.Message : message;
            Gravar(msg, LogLevel.Error, 0, null, null, null, null, ex, null, callerName);
        }

        public static void Fatal<T>(string message, [System.Runtime.CompilerServices.CallerMemberNameAttribute] string methodName = "", params object[] args) where T : class
        {
            var callerName = typeof(T).FullName + "." + methodName;
            Gravar(Format(message, args), LogLevel.Fatal, 0, null, null, null, null, null, null, callerName);
        }

        /// <summary>
        /// Without a caller or endpoint, Gravar logs these under the fixed logger name
        /// "IXTEREN.Logs".
        /// </summary>
        [Obsolete("Use a versão genérica <T> para melhor performance.")]
        public static void Info(string message, params object[] args) => Gravar(Format(message, args), LogLevel.Info, 0);

        [Obsolete("Use a versão genérica <T> para melhor performance.")]
        public static void Debug(string message, params object[] args) => Gravar(Format(message, args), LogLevel.Debug, 0);

        [Obsolete("Use a versão genérica <T> para melhor performance.")]
        public static void Warn(string message, params object[] args) => Gravar(Format(message, args), LogLevel.Warn, 0);

        [Obsolete("Use a versão genérica <T> para melhor performance.")]
        public static void Error(string message, params object[] args) => Gravar(Format(message, args), LogLevel.Error, 0);

        /// <summary>
        /// A null message becomes an empty string through Format, while the exception is still
        /// attached to the event.
        /// </summary>
        [Obsolete("Use a versão genérica <T> para melhor performance.")]
        public static void Error(Exception ex, string message, params object[] args) => Gravar(Format(message, args), LogLevel.Error, 0, null, null, null, null, ex);

        [Obsolete("Use a versão genérica <T> para melhor performance.")]
        public static void Fatal(string message, params object[] args) => Gravar(Format(message, args), LogLevel.Fatal, 0);

        /// <summary>
        /// Returns null for plain logs and the request id for API logs. After any failure it
        /// returns pIdReq as it was at that moment: the caller's value, the generated GUID, or
        /// null.
        /// </summary>
        public static string Gravar(string pMensagem, LogLevel pLogLevel, int pNrProposta = 0, Enum pMetodo = null, string pEndpoint = null, int? pStatuscode = null, string pIdReq = null, Exception pException = null, string pUsuario = null, string pCaller = null)
        {
            try
            {
                // Determina o caller logic
                var callerName = pCaller;
                if (string.IsNullOrEmpty(callerName))
                {
                    // The stack is walked only for API logs that have no explicit caller, because
                    // the resulting name becomes the CALLER property used for rule matching.
                    callerName = !string.IsNullOrWhiteSpace(pEndpoint) ? GetCallingMethodName() : "IXTEREN.Logs";
                }

                // 1. CACHE: Tenta recuperar o Logger do cache. Se não existir, cria e guarda.
                // Isso evita o acesso aos LogFactories do NLog a cada chamada.
                var logger = _loggerCache.GetOrAdd(callerName, LogManager.GetLogger);

                // An empty or null endpoint selects the plain-log path. A whitespace-only endpoint
                // still takes the API path.
                if (string.IsNullOrEmpty(pEndpoint))
                {
                    // Caso 1: Log de Usuário
                    var logEvent = new LogEventInfo(pLogLevel, logger.Name, pMensagem)
                    {
                        Exception = pException,
                        // Marcador vai nas PROPRIEDADES
                        Properties = { ["IsApiLog"] = "false" }
                    };
                    logger.Log(logEvent);
                    // Null tells the caller that no request id was produced.
                    return null;
                }
                else
                {
                    var logEvent = new LogEventInfo(pLogLevel, logger.Name, pMensagem)
                    {
                        Exception = pException
                    };

                    if (pIdReq == null)
                    {
                        // When a caller passes a returned id back into a later call, both events
                        // are written under the same IDREQ.
                        pIdReq = Guid.NewGuid().ToString();
                    }

                    if (pUsuario == null)
                    {
                        // A null user falls back to the thread principal's name, or "SYSTEM".
                        pUsuario = GetUsuario();
                    }

                    // Otimização: Manipular nome apenas se necessário (evita alocação de string se namespace não estiver setado)
                    var callerNameFormatted = logger.Name;
                    // With ApplicationNamespace "App.Api", the logger
                    // "App.Api.Services.Pedido.Save" becomes "Services.Pedido.Save".
                    // LogConfigurator's database rules compare CALLER with a rule's Endpoint, so
                    // this shortened form is the one that has to match.
                    if (!string.IsNullOrEmpty(ApplicationNamespace) &&
                        callerNameFormatted.StartsWith(ApplicationNamespace + "."))
                    {
                        callerNameFormatted = callerNameFormatted.Replace(ApplicationNamespace + ".", "");
                    }

                    // Metadados da API nas propriedades (sem renderização de mensagem)
                    logEvent.Properties["IDREQ"] = pIdReq;
                    logEvent.Properties["NRPROP"] = pNrProposta;
                    logEvent.Properties["ENDPOINT"] = pEndpoint;
                    // An absent method is stored as an empty string rather than null.
                    logEvent.Properties["METHOD"] = pMetodo?.ToString() ?? "";
                    logEvent.Properties["LOGIN"] = pUsuario;
                    // -1 marks an event that has no status code.
                    logEvent.Properties["STATUSCODE"] = pStatuscode ?? -1;
                    logEvent.Properties["CALLER"] = callerNameFormatted;
                    // Marcador de log de API
                    logEvent.Properties["IsApiLog"] = "true";

                    logger.Log(logEvent);
                    return pIdReq;
                }
            }
            catch (Exception ex)
            {
                // Logger do NLog direto fora do cache para evitar loops em erro de inicialização
                LogManager.GetCurrentClassLogger().Error(ex, "Falha crítica no IXTEREN.Logs");
                // The failure is logged through a logger taken directly from LogManager, so a
                // fault in the cache path is not repeated while reporting it.
                return pIdReq;
            }
        }

        /// <summary>
        /// Percorre a pilha de chamadas para encontrar o caller fora das bibliotecas excluídas.
        /// </summary>
        private static string GetCallingMethodName()
        {
            var stackTrace = new StackTrace(false); // false = não carrega info de arquivo (performance)
            var logClass = typeof(Log);

            // Limita a profundidade a 20 frames
            var maxFrames = Math.Min(stackTrace.FrameCount, 20);

            // Starting at 1 skips the frame of this method. Frames declared on Log are skipped as
            // well, and a real caller deeper than 20 frames yields "UnknownMethod".
            for (var i = 1; i < maxFrames; i++)
            {
                var frame = stackTrace.GetFrame(i);
                var method = frame.GetMethod();
                var declaringType = method?.DeclaringType;

                // Se não tem info de método ou é da própria classe Log, pula
                if (declaringType == null || declaringType == logClass)
                {
                    continue;
                }

                var fullName = declaringType.FullName;

                // Verificação de exclusão usando Contains direto
                bool isExcluded = ExcludedFullNames.Any(excluded => fullName.Contains(excluded));

                // Exclusion uses Contains rather than a prefix test, so "App.System.Tools" is
                // excluded because it contains "System.".
                if (!isExcluded)
                {
                    // The result is the type's FullName plus the method name, for example
                    // "App.Services.Pedido.Save".
                    return declaringType.FullName + "." + method.Name;
                }
            }

            return "UnknownMethod";
        }

        private static string Format(string msg, object[] args)
        {
            // A null message gives an empty string, so the event text is never null.
            if (msg == null) return string.Empty;
            // Without arguments the text is not formatted, so literal braces such as "{id}"
            // survive unchanged.
            if (args == null || args.Length == 0) return msg;
            try
            {
                return string.Format(msg, args);
            }
            catch (FormatException)
            {
                // Braces that do not parse, such as "{x}" with one argument, make the raw template
                // the logged text instead of throwing.
                return msg;
            }
        }

        private static string GetUsuario()
        {
            try
            {
                // A missing principal, identity or name falls back to "SYSTEM", and the catch
                // gives the same fallback if reading the principal throws.
                return Thread.CurrentPrincipal?.Identity?.Name ?? "SYSTEM";
            }
            catch
            {
                return "SYSTEM";
            }
        }

        #endregion
    }
}
