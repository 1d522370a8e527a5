/*
 * Sends application log events through NLog, either as ordinary events or as API request/response
 * records bound for a database target. ConfigureNLog adds that database target, maps its
 * parameters to event properties and routes to it only events whose IsApiLog property is "true".
 * Gravar names the caller from a cached name or the stack, and takes the API path only when an
 * endpoint is given, the caller's class implements an interface named IApiLog and a rule allows
 * the level. GravarLogRequisicao stores one request context in instance fields, and
 * GravarLogResposta reads it, writes, then clears it. Rule levels come from a state provider once
 * ConfigurarEstadoRegrasLogApi is called, otherwise from _logApiService queries.
 */
using System.Reflection;
using System.Diagnostics;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Logs.Interfaces;
using ILogApiService = IXTEREN.Padrao.Interfaces.ILogApiService;
using IXTEREN.Padrao.Tipos;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Conditions;
using NLog.Filters;
using System;
using System.Linq;

namespace IXTEREN.Padrao.Log
{
    public class GravaLog : IGravaLog, ILogApiRuleStateConsumer
    {
        /// <summary>
        /// ConfigureNLog replaces this with a logger named "Logger-" plus the target, which is the
        /// name the database rule's pattern matches.
        /// </summary>
        private Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly ILogApiService _logApiService;
        private readonly string _usuarioLogado;
        /// <summary>
        /// When set, rule levels are read from this provider's snapshot and the _logApiService rule
        /// queries are no longer made.
        /// </summary>
        private ILogApiRuleStateProvider _ruleStateProvider;
        private string _ruleStateScope;
        /// <summary>
        /// Request context: GravarLogRequisicao fills these fields, LogApi and GravarLogResposta
        /// read them, and LimparContextoLogApi resets them. _loggerName also replaces the stack
        /// lookup in Gravar, so an instance holds only one request at a time.
        /// </summary>
        private string _loggerName;
        private string _payloadRequisicao;
        private int? _idReq;
        private int? _numeroProposta;
        /// <summary>
        /// Holds an NLog level ordinal (Trace 0 up to Off 6), not a LogLevel object.
        /// </summary>
        private int? _logLevel;
        private MetodosAPI _metodoApi;
        private string _url;
        private string _target;

        public GravaLog(ILogApiService logApiService, string usuarioLogado)
        {
            _logApiService = logApiService ?? throw new ArgumentNullException("logApiService", "Nao foi possivel criar nova instância da classe GravaLog pois o objeto e nulo");
            // A null or blank user becomes empty, so the LOGIN property is never null.
            _usuarioLogado = string.IsNullOrWhiteSpace(usuarioLogado) ? string.Empty : usuarioLogado;
        }

        public void ConfigurarEstadoRegrasLogApi(ILogApiRuleStateProvider stateProvider, string scope)
        {
            // A null provider throws before the scope is checked. The scope is trimmed, and a null
            // or blank scope throws.
            _ruleStateProvider = stateProvider ?? throw new ArgumentNullException(nameof(stateProvider));
            _ruleStateScope = !string.IsNullOrWhiteSpace(scope)
                ? scope.Trim()
                : throw new ArgumentException("O escopo das regras de Log API deve ser informado.", nameof(scope));
        }

        public void ConfigureNLog()
        {
            ConfigureNLog("databaseRequest");
        }

        public void ConfigureNLog(string target)
        {
            _target = target;
            // The logger is switched even when the method returns early below, so every call moves
            // _logger to this target's name.
            _logger = LogManager.GetLogger("Logger-" + _target);
            _logger.Trace("Inicializando NLog para o sistema: {Target}", _target);
            // Builds on the current configuration so the targets and rules already there are kept.
            var config = LogManager.Configuration ?? new LoggingConfiguration();
            // A repeat call with the same target name returns here and does not add a second
            // target or rule.
            if (config.FindTargetByName(_target) != null)
            {
                _logger.Trace("Target '{Target}' já configurado.", _target);
                return;
            }
            DatabaseTarget databaseTarget = _logApiService.RetornaConfiguracoesDatabase(_target);
            // Renaming the returned target to _target is what lets FindTargetByName detect it on a
            // later call.
            databaseTarget.Name = _target;

            // Each parameter reads one event property set by Gravar or LogApi, so those property
            // names must stay in step with these layouts.
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@NRPROP",
                Layout = "${event-properties:item=NRPROP}"
            });
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@ENDPOINT",
                Layout = "${event-properties:item=ENDPOINT}"
            });
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@METHOD",
                Layout = "${event-properties:item=METHOD}"
            });
            // ${date} renders the event's own timestamp, cut to whole seconds.
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@DATAEHORA",
                Layout = "${date:format=yyyy-MM-dd HH\\:mm\\:ss}"
            });
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@LOGIN",
                Layout = "${event-properties:item=LOGIN}"
            });
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@STATUSCODE",
                Layout = "${event-properties:item=STATUSCODE}"
            });
            // BODY is the event's formatted message, which is the payload, the summary or the
            // response text.
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@BODY",
                Layout = "${message}"
            });
            databaseTarget.Parameters.Add(new DatabaseParameterInfo
            {
                Name = "@IDREQ",
                Layout = "${event-properties:item=IDREQ}"
            });

            config.AddTarget(databaseTarget);
            // The trailing "*" also matches child loggers of this name. DefaultFilterResult Ignore
            // plus the condition below sends only events flagged IsApiLog = "true" to the
            // database. File events carry "false" and are dropped here.
            var rule = new LoggingRule("Logger-" + _target + "*", LogLevel.Trace, databaseTarget)
            {
                DefaultFilterResult = FilterResult.Ignore
            };
            rule.Filters.Add(new ConditionBasedFilter
            {
                Condition = (ConditionExpression)"equals('${event-properties:item=IsApiLog}', 'true')",
                Action = FilterResult.Log
            });
            config.LoggingRules.Add(rule);
            // The configuration is assigned and then existing loggers are reconfigured, so loggers
            // created earlier, _logger included, pick up the new rule.
            LogManager.Configuration = config;
            LogManager.ReconfigExistingLoggers();
            _logger.Trace("NLog configurado para target: {Target}", _target);
        }

        public void Erro(string pMensagem, params object[] args)
        {
            // With no arguments the message is written as is, so literal braces in it are not
            // parsed as format items. Warn and Debug do the same; Error always calls string.Format,
            // and an unmatched brace throws there.
            if (args == null || args.Length == 0)
            {
                Gravar(pMensagem, LogLevel.Error);
                return;
            }
            Gravar(string.Format(pMensagem, args), LogLevel.Error);
        }

        public void Warn(string pMensagem, params object[] args)
        {
            Gravar(args == null || args.Length == 0 ? pMensagem : string.Format(pMensagem, args), LogLevel.Warn);
        }

        public void Debug(string pMensagem, params object[] args)
        {
            Gravar(args == null || args.Length == 0 ? pMensagem : string.Format(pMensagem, args), LogLevel.Debug);
        }

        public void Error(Exception pException, string pMensagem, params object[] args)
        {
            // No endpoint is passed, so Gravar always writes this exception to the file path.
            Gravar(string.Format(pMensagem, args), LogLevel.Error, 0, MetodosAPI.NaoDefinido, null, null, null, pException);
        }

        /// <summary>
        /// Returns the request id on the API path, generated when none is passed. It returns null
        /// on the file path or when no rule allows the level. If an exception is caught, it returns
        /// idReq as it stood at that point.
        /// </summary>
        public int? Gravar(string mensagem, LogLevel logLevel, int pNrProposta = 0, MetodosAPI pMetodo = MetodosAPI.NaoDefinido, string endpoint = null, int? statuscode = null, int? idReq = null, Exception pException = null)
        {
            try
            {
                // A name cached in _loggerName by GravarLogRequisicao takes priority over walking
                // the stack. LimparContextoLogApi clears it.
                var fullMethodName = string.IsNullOrEmpty(_loggerName) ? GetCallingMethodName() : _loggerName;
                _logger.Trace("fullMethodName: {FullMethodName}", fullMethodName);
                // Example: "Loja.Api.PedidoController.Post" gives className
                // "Loja.Api.PedidoController" and loggerName "PedidoController.Post". A name with
                // no dot, such as "UnknownMethod", gives that same name for both.
                var className = fullMethodName.Contains('.') ? fullMethodName.Substring(0, fullMethodName.LastIndexOf('.')) : fullMethodName;
                var loggerName = fullMethodName.Substring(className.LastIndexOf('.') + 1);
                _logger.Trace("Classe: {ClassName} - LoggerName: {LoggerName} - Endpoint: {Endpoint}", className, loggerName, endpoint ?? "Nao informado");
                // Both conditions are needed for the API path. A class name that no loaded type
                // resolves to counts as not implementing IApiLog.
                if (endpoint == null || !ImplementsIApiLog(className))
                {
                    _logger.Trace("Nenhum endpoint definido ou classe nao implementa interface IApiLog, gravando target arquivo");
                    GravarLogTargetArquivo(logLevel, loggerName, mensagem, pException);
                    return null;
                }
                else
                {
                    // Example with snapshot rules: a rule at Warn (3) lets an Error (4) event
                    // through and drops an Info (2) event.
                    if (!RegraPermiteNivel(loggerName, logLevel))
                    {
                        _logger.Trace("Nenhuma regra encontrada para o endpoint {LoggerName} com nivel inferior ou igual a {Level}", loggerName, logLevel.Name);
                        return null;
                    }
                    // An id is generated only when the caller passes none, so passing the returned
                    // id back in keeps related events under one id.
                    idReq ??= _logApiService.GerarIDRequest();
                    _logger.Trace("Logando para o ID de requisicao {IdReq}", idReq);
                    _logger.Trace("StatusCode {StatusCode}", statuscode ?? -1);
                    var le = new LogEventInfo(logLevel, loggerName, mensagem);
                    le.Properties["IDREQ"] = idReq;
                    le.Properties["IsApiLog"] = "true";
                    le.Properties["NRPROP"] = pNrProposta;
                    le.Properties["ENDPOINT"] = endpoint;
                    // The enum member with value 0 is written as an empty METHOD, while LogApi
                    // always writes the member name.
                    le.Properties["METHOD"] = (int)pMetodo == 0 ? string.Empty : pMetodo.ToString();
                    le.Properties["LOGIN"] = _usuarioLogado;
                    le.Properties["STATUSCODE"] = statuscode;
                    le.Properties["CALLER"] = loggerName;
                    _logger.Log(le);
                }
            }
            catch (Exception ex)
            {
                // The error event has no IsApiLog property, so the database rule's condition does
                // not match it.
                _logger.Error(ex, "Falha ao registrar LOG. Registrando com logger geral. Erro: {0}", ex.Message);
            }

            return idReq;
        }

        public string GetCallingMethodName()
        {
            _logger.Trace("Recuperando método chamador via StackTrace...");
            // Frame 0 is this method and frame 1 its direct caller, so the scan starts at 2.
            var stackTrace = new StackTrace();
            var namespacesToIgnore = new[] { "IXTEREN.ApiCommons", "TELVOVIO.BPOPadrao", "IXTEREN.Padrao", "APILanlaLor", "ApiService", "IApiService", "System", "GravaLog" };
            for (int i = 2; i < stackTrace.FrameCount; i++)
            {
                var method = stackTrace.GetFrame(i)?.GetMethod();
                // Frames named MoveNext belong to async state machines and are skipped, so the
                // scan looks further up the stack.
                if (method == null || method.Name == "MoveNext")
                {
                    _logger.Trace("Método não encontrado no frame ou frame async detectado.. Continuando...");
                    continue;
                }

                var declaringType = method.DeclaringType;
                // The match is a substring test on the full type name, so "System" also excludes a
                // type such as "Loja.SystemRelatorio".
                if (declaringType == null || namespacesToIgnore.Any(ns => declaringType.FullName.Contains(ns)))
                {
                    _logger.Trace("Ignorando namespace ou tipo nulo: {DeclaringType}", declaringType?.FullName);
                    continue;
                }
                var fullMethodName = $"{declaringType.FullName}.{method.Name}";
                _logger.Trace("Método encontrado: {FullMethodName}", fullMethodName);
                return fullMethodName;
            }

            _logger.Warn("Nenhum método chamador encontrado. Retornando 'UnknownMethod'.");
            // Gravar then treats this as a class name that resolves to no type, so the event goes
            // to the file path.
            return "UnknownMethod";
        }

        public void GravarLogTargetArquivo(LogLevel pLogLevel, string pMetodo, string pMessage, Exception pException)
        {
            // The method name is used as the event's logger name. Which outputs take the event
            // depends on the other rules in the active configuration.
            var eventInfo = new LogEventInfo(pLogLevel, pMetodo, pMessage);
            eventInfo.Properties["IsApiLog"] = "false";
            if (pException != null)
            {
                eventInfo.Exception = pException;
            }
            _logger.Log(eventInfo);
        }

        private static bool ImplementsIApiLog(string className)
        {
            Type? result = GetTypeSafely(className);
            if (result == null) return false;
            // The match uses the simple interface name only, so an interface called IApiLog in any
            // namespace qualifies.
            return result.GetInterfaces().Any(t => t.Name == "IApiLog");
        }

        private static Type? GetTypeSafely(string className)
        {
            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and the core library, hence the two fallbacks below.
            Type? type = Type.GetType(className);
            if (type != null) return type;

            // GetEntryAssembly can return null, in which case this step is skipped.
            type = Assembly.GetEntryAssembly()?.GetType(className);
            if (type != null) return type;

            return GetTypeFromLoadedAssemblies(className);
        }

        private static Type? GetTypeFromLoadedAssemblies(string className)
        {
            // The first loaded assembly that defines the name wins. An assembly whose lookup
            // throws ReflectionTypeLoadException is passed over.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    var t = assembly.GetType(className);
                    if (t != null) return t;
                }
                catch (ReflectionTypeLoadException) { }
            }
            return null;
        }

        public void GravarLogRequisicao(string loggerName, string url, string payload, int? numeroProposta, MetodosAPI metodoApi = MetodosAPI.NaoDefinido)
        {
            // Clearing first drops any context left by a request that got no response. On every
            // early return below _idReq stays null, so GravarLogResposta does nothing.
            LimparContextoLogApi();
            if (string.IsNullOrWhiteSpace(loggerName))
            {
                return;
            }
            try
            {
                // Returns false when there is no rule or its level cannot be converted. A rule at
                // Off returns true and is rejected just after.
                if (!TentarObterNivelRegra(loggerName, out var logLevel))
                {
                    _logger.Trace("Regra não encontrada para o método {LoggerName}", loggerName);
                    return;
                }
                _logLevel = logLevel.Ordinal;
                if (_logLevel == LogLevel.Off.Ordinal)
                {
                    _logger.Trace("Regra desabilitada para o método {LoggerName} - Nivel LogApi {Nivel}", loggerName, logLevel.Ordinal);
                    return;
                }
                // An id is generated only after the rule is known to be enabled.
                _idReq = _logApiService.GerarIDRequest();
                _payloadRequisicao = payload;
                _loggerName = loggerName;
                _metodoApi = metodoApi;
                _numeroProposta = numeroProposta;
                _url = url;
                string message = payload ?? "Requisição sem payload";
                _logger.Trace("ID de requisicao {IdReq}", _idReq);
                _logger.Trace("{LoggerName} - {HttpMethod} - {Url} : Proposta {NumeroProposta} - Usuario {Usuario}", _loggerName, _metodoApi.ToString(), _url, _numeroProposta, _usuarioLogado);
                _logger.Trace("Payload: {Payload}", payload);
                // Example: a rule at Debug (1) writes the full payload at Debug, while a rule at
                // Warn (3) writes only the summary line, at Info.
                if (_logLevel >= LogLevel.Info.Ordinal)
                {
                    message = $"{DateTimeOffset.Now} - {_idReq} - Requisição : Proposta {_numeroProposta}";
                    logLevel = LogLevel.Info;
                }
                LogApi(logLevel, loggerName, message);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Erro durante gravação da requisição em banco de dados");
            }
        }

        /// <summary>
        /// The request fields come from the stored context, so a call made outside a request writes
        /// null IDREQ and ENDPOINT and 0 for NRPROP. A null level, Off or a blank name writes
        /// nothing.
        /// </summary>
        public void LogApi(LogLevel logLevel, string loggerName, string mensagemLog, int statusCode = -1)
        {
            if (logLevel == null || logLevel == LogLevel.Off || string.IsNullOrWhiteSpace(loggerName))
            {
                return;
            }
            var logEvent = new LogEventInfo(logLevel, loggerName, mensagemLog);
            logEvent.Properties["IDREQ"] = _idReq;
            logEvent.Properties["IsApiLog"] = "true";
            logEvent.Properties["NRPROP"] = _numeroProposta ?? 0;
            logEvent.Properties["ENDPOINT"] = _url;
            logEvent.Properties["METHOD"] = _metodoApi.ToString();
            logEvent.Properties["LOGIN"] = _usuarioLogado;
            logEvent.Properties["STATUSCODE"] = statusCode;
            logEvent.Properties["CALLER"] = loggerName;
            _logger.Log(logEvent);
        }

        public void GravarLogResposta(string response, int statusCode)
        {
            // Runs only after a GravarLogRequisicao call that stored an enabled context. This
            // early return happens before the try, so the finally does not run here.
            if (!_idReq.HasValue || string.IsNullOrWhiteSpace(_loggerName) || !_logLevel.HasValue || _logLevel.Value == LogLevel.Off.Ordinal)
            {
                return;
            }
            try
            {
                _logger.Trace("ID de requisicao {IdReq}", _idReq);
                _logger.Trace("{LoggerName} - {HttpMethod} - {Url} : Proposta {NumeroProposta} - Usuario {Usuario}", _loggerName, _metodoApi.ToString(), _url, _numeroProposta, _usuarioLogado);
                _logger.Trace("StatusCode {StatusCode}", statusCode);
                _logger.Trace("Resposta: {Response}", response);
                // The stored ordinal came from a level that was already converted, so turning it
                // back into a level does not fail here.
                var logLevel = LogLevel.FromOrdinal(_logLevel.Value);
                var respostaVazia = string.IsNullOrWhiteSpace(response);
                response = respostaVazia ? "Resposta sem payload" : "Resposta: " + response;
                string message = string.Empty;
                // Any status of 400 or more raises the event to Error, so the full response text
                // is written.
                if (statusCode >= 400)
                {
                    logLevel = LogLevel.Error;
                }
                // Example: a rule at Info with status 200 writes only "Resposta com conteúdo" or
                // "Resposta vazia", while a rule at Debug writes the response text.
                if (logLevel.Ordinal == LogLevel.Info.Ordinal)
                {
                    message = $"{DateTimeOffset.Now} - {_idReq} : Proposta {_numeroProposta} - {(respostaVazia ? "Resposta vazia" : "Resposta com conteúdo")}";
                }
                else
                {
                    message = $"{DateTimeOffset.Now} - {_idReq} : Proposta {_numeroProposta} - {response}";
                }
                LogApi(logLevel, _loggerName, message, statusCode);
                return;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Erro durante gravação da resposta em banco de dados.");
                return;
            }
            finally
            {
                // Runs after success or failure, so one request context serves one response only.
                LimparContextoLogApi();
            }
        }

        private bool RegraPermiteNivel(string loggerName, LogLevel eventLevel)
        {
            // The snapshot path needs a rule for this name whose level is not Off and is at or
            // below the event level.
            if (_ruleStateProvider != null)
            {
                return TentarObterNivelSnapshot(loggerName, out var logLevel)
                    && logLevel != LogLevel.Off
                    && logLevel.Ordinal <= eventLevel.Ordinal;
            }
            _logger.Trace("Consultando regras legadas de LOG API");
            var regras = _logApiService.ConsultarRegras();
            // The service path needs any rule with a level from Trace up to but not including Off,
            // at or below the event level, whose Endpoint equals the name, ignoring case.
            return regras is not null && regras.Any(regra =>
                regra.Nivel >= LogLevel.Trace.Ordinal &&
                regra.Nivel < LogLevel.Off.Ordinal &&
                regra.Nivel <= eventLevel.Ordinal &&
                string.Equals(regra.Endpoint, loggerName, StringComparison.OrdinalIgnoreCase));
        }

        private bool TentarObterNivelRegra(string loggerName, out LogLevel logLevel)
        {
            if (_ruleStateProvider != null)
            {
                return TentarObterNivelSnapshot(loggerName, out logLevel);
            }
            _logger.Trace("Consultando regra legada de LOG API para o logger: {LoggerName}", loggerName);
            // When no rule exists, the result is false with the level set to Off.
            var regra = _logApiService.ConsultarRegra(loggerName);
            if (regra == null)
            {
                logLevel = LogLevel.Off;
                return false;
            }
            return TentarConverterNivel(regra.Nivel, loggerName, out logLevel);
        }

        private bool TentarObterNivelSnapshot(string loggerName, out LogLevel logLevel)
        {
            var stateProvider = _ruleStateProvider;
            var scope = _ruleStateScope;
            // A missing provider, a blank scope, a lookup miss or a null rule each give false with
            // Off.
            if (stateProvider == null || string.IsNullOrWhiteSpace(scope) ||
                !stateProvider.TryGetRule(scope, loggerName, out var rule) || rule == null)
            {
                logLevel = LogLevel.Off;
                return false;
            }
            return TentarConverterNivel(rule.Level, loggerName, out logLevel);
        }

        private bool TentarConverterNivel(int nivel, string loggerName, out LogLevel logLevel)
        {
            try
            {
                // FromOrdinal throws for an ordinal outside NLog's range. That case is logged and
                // treated as Off with false.
                logLevel = LogLevel.FromOrdinal(nivel);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Impossível definir o nível {Nivel} da regra de Log API {LoggerName}", nivel, loggerName);
                logLevel = LogLevel.Off;
                return false;
            }
        }

        /// <summary>
        /// Called at the start of GravarLogRequisicao and in the finally of GravarLogResposta, so
        /// Gravar returns to stack-based caller names afterwards.
        /// </summary>
        private void LimparContextoLogApi()
        {
            _loggerName = null;
            _payloadRequisicao = null;
            _idReq = null;
            _numeroProposta = null;
            _logLevel = null;
            _metodoApi = MetodosAPI.NaoDefinido;
            _url = null;
        }
    }
}
