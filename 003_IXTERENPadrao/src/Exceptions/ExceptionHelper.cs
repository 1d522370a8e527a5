/*
 * Turns exceptions into HTTP status codes, user-facing messages and partner-API errors, logging
 * through one shared NLog logger. GetExceptionCorrespondingStatusCode and
 * GetExceptionTypeByStatusCode map between exception types and status codes, and
 * GetInnermostExceptionMessage walks the InnerException chain and logs each level.
 * GetMensagemUsuario picks a title and severity by type name, then fills message, details and
 * stack trace from the exception. ApiException values first pass through ToIxterenException, which
 * tries a typed OutputErrorApi result, then the raw body parsed as OutputErrorApi, then the
 * truncated raw body, and hands the chosen fields to CriarExcecaoParceiro.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IXTEREN.Padrao.Modelos;
using FluentValidation;
using NLog;
using Newtonsoft.Json;

namespace IXTEREN.Padrao.Exceptions
{
    using OutputErrorApi = IXTEREN.Padrao.Modelos.OutputErrorApi;

    public static class ExceptionHelper
    {
        /// <summary>
        /// Shared by every method here: GetInnermostExceptionMessage logs each chain level with it,
        /// and GetMensagemUsuario logs the final message as JSON.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Tests run top to bottom and the first match wins, so a subclass of an earlier type gets
        /// that earlier code; anything unmatched, including a null ex, yields 500. For
        /// ApiParceiroException a StatusCodeParceiro of 503 yields 503, and a null one yields 400.
        /// </summary>
        public static HttpStatusCode GetExceptionCorrespondingStatusCode(this Exception ex)
        {
            return ex is UnauthorizedException ? HttpStatusCode.Unauthorized :
                ex is ArgumentNullException || ex is ArgumentException || ex is ValidationException ?
                    HttpStatusCode.BadRequest :
                ex is NotFoundException ? HttpStatusCode.NotFound :
                ex is MsgWarningException ? HttpStatusCode.NotAcceptable :
                ex is MsgErroException ? HttpStatusCode.PreconditionFailed :
                ex is JsonDifferentThanExpectedException ? HttpStatusCode.Conflict :
                ex is PackageException ? HttpStatusCode.ExpectationFailed :
                // Preserva o HTTP status original da API do parceiro quando disponível.
                ex is ApiParceiroException apiEx ? (HttpStatusCode)(apiEx.StatusCodeParceiro ?? (int)HttpStatusCode.BadRequest) :
                HttpStatusCode.InternalServerError;
        }

        /// <summary>
        /// Reverse lookup, not an exact inverse: 400 gives ValidationException although
        /// ArgumentException also maps to 400, 500 gives InternalServerErrorException, and any
        /// other code, such as 403 or a partner's 503, gives typeof(Exception).
        /// </summary>
        public static Type GetExceptionTypeByStatusCode(HttpStatusCode httpStatusCode)
        {
            return httpStatusCode == HttpStatusCode.Unauthorized ? typeof(UnauthorizedException) :
                httpStatusCode == HttpStatusCode.BadRequest ? typeof(ValidationException) :
                httpStatusCode == HttpStatusCode.NotFound ? typeof(NotFoundException) :
                httpStatusCode == HttpStatusCode.NotAcceptable ? typeof(MsgWarningException) :
                httpStatusCode == HttpStatusCode.PreconditionFailed ? typeof(MsgErroException) :
                httpStatusCode == HttpStatusCode.Conflict ? typeof(JsonDifferentThanExpectedException) :
                httpStatusCode == HttpStatusCode.ExpectationFailed ? typeof(PackageException) :
                httpStatusCode == HttpStatusCode.InternalServerError ? typeof(InternalServerErrorException) :
                typeof(Exception);
        }

        /// <summary>
        /// Same result as the overload below, with the chain list discarded.
        /// </summary>
        public static string GetInnermostExceptionMessage(this Exception exception)
        {
            return exception.GetInnermostExceptionMessage(out _);
        }

        /// <summary>
        /// Walks InnerException down to the deepest exception and returns its Message, logging
        /// every level first. For A wrapping B wrapping C it logs 1/3, 2/3 and 3/3, sets exceptions
        /// to [A, B, C] and returns C.Message; for a lone exception the list comes back empty.
        /// </summary>
        public static string GetInnermostExceptionMessage(this Exception exception, out List<Exception> exceptions)
        {
            if (exception == null) throw new ArgumentNullException(nameof(exception));

            var currentException = exception;
            int count = 0;

            var exceptionDictionary = new Dictionary<int, Exception>();

            // Pre-increment makes the keys run 1..count, so when the loop ends count is the depth
            // and key count holds the innermost exception.
            while (currentException != null)
            {
                exceptionDictionary.Add(++count, currentException);
                currentException = currentException.InnerException;
            }

            // Logging happens before either return path, so the full chain is always logged.
            exceptionDictionary.ToList()
                .ForEach(x =>
                {
                    _logger.Error(x.Value, "Exception {Key}/{Count}: {Message}", x.Key, count, x.Value.Message);
                });


            exceptions = exceptionDictionary.Count <= 1
                            ? new List<Exception>()
                            : new List<Exception>(exceptionDictionary.Values.Count);

            if (exceptionDictionary.Count > 1)
                exceptions.AddRange(exceptionDictionary.Values);


            var lastException = exceptionDictionary[count];

            // Se a última exceção é um JsonException e há uma ApiException na cadeia, usa a mensagem da API
            if (lastException is JsonException)
            {
                // OfType keeps chain order, so the outermost ApiException wins; the returned text
                // then reads like "Falha ao comunicação no Parceiro (HTTP 500). Mensagem original:
                // ..." instead of the JSON parser's message.
                var apiException = exceptionDictionary.Values.OfType<ApiException>().FirstOrDefault();
                if (apiException != null)
                {
                    return apiException.ToIxterenException("Parceiro", "comunicação").Message;
                }
            }



            return exceptionDictionary[count].Message;
        }


        /// <summary>
        /// Uses TipoExcecao, when it is set, instead of the runtime type name. This lets a
        /// BaseIxterenException present itself as another type for the title and severity.
        /// </summary>
        public static IMensagemUsuario GetMensagemUsuario(this Exception ex, string mensagemAdicional = "", bool usarFormatacaoHTML = false)
        {
            // Converting first sends an ApiException through the ApiParceiroException branch
            // below, with its partner status and details, via one recursive call.
            if (ex is ApiException apiEx)
            {
                return apiEx.ToIxterenException("Parceiro", "comunicação").GetMensagemUsuario(mensagemAdicional, usarFormatacaoHTML);
            }

            IMensagemUsuario mensagemUsuario;
            // Matching is by simple type name, not by inheritance, so a class derived from
            // NotFoundException falls to "Erro não tratado" unless it sets TipoExcecao.
            var exceptionTypeName = ex.GetType().Name;
            if (ex is BaseIxterenException baseIxterenException && !string.IsNullOrWhiteSpace(baseIxterenException.TipoExcecao))
            {
                exceptionTypeName = baseIxterenException.TipoExcecao;
            }

            switch (exceptionTypeName)
            {
                case nameof(UnauthorizedException):
                    mensagemUsuario = new MensagemUsuario("Acesso não autorizado");
                    break;
                case nameof(ArgumentNullException):
                case nameof(ArgumentException):
                    mensagemUsuario = new MensagemUsuario("Requisição inválida", gravidade: Severity.Warning);
                    break;
                // A literal string, so any type named ValidationException matches,
                // FluentValidation's included.
                case "ValidationException":
                    mensagemUsuario = new MensagemUsuario("Dados inválidos", gravidade: Severity.Warning);
                    break;
                case nameof(NotFoundException):
                    mensagemUsuario = new MensagemUsuario("Recurso não encontrado", gravidade: Severity.Warning);
                    break;
                case nameof(MsgWarningException):
                    mensagemUsuario = new MensagemUsuario("Aviso", gravidade: Severity.Warning);
                    break;
                case nameof(MsgErroException):
                    mensagemUsuario = new MensagemUsuario("Erro tratado");
                    break;
                case nameof(JsonDifferentThanExpectedException):
                    mensagemUsuario = new MensagemUsuario("Json diferente do esperado");
                    break;
                case nameof(PackageException):
                    mensagemUsuario = new MensagemUsuario("Erro no pacote");
                    break;
                case nameof(InvalidOperationException):
                    mensagemUsuario = new MensagemUsuario("Operação inválida");
                    break;
                case nameof(NullReferenceException):
                    mensagemUsuario = new MensagemUsuario("Objeto nulo");
                    break;
                case "ApiParceiroException":
                    // With a partner status, severity follows it: 502 gives Error and 404 gives
                    // Warning; without one the generic title is used.
                    if (ex is BaseIxterenException ixterenException && ixterenException.StatusCodeParceiro > 0)
                        mensagemUsuario = new MensagemUsuario($"Requisição API {ixterenException.ApiParceiro} sem sucesso",
                            gravidade: ixterenException.StatusCodeParceiro >= 500 ? Severity.Error : Severity.Warning);
                    else
                        mensagemUsuario = new MensagemUsuario("Erro API Parceiro");
                    break;
                case nameof(InternalServerErrorException):
                    mensagemUsuario = new MensagemUsuario("Erro interno");
                    break;
                case nameof(AggregateException):
                    // AggregateException.InnerException is its first inner exception; returning
                    // that result directly drops the aggregate's own message, details and stack
                    // trace, while mensagemAdicional is still passed on.
                    var ae = ex as AggregateException;                    
                    if (ae?.InnerException != null)
                    {                                                 
                        return ae.InnerException.GetMensagemUsuario(mensagemAdicional, usarFormatacaoHTML);
                    }
                    mensagemUsuario = new MensagemUsuario("Erro agregado");
                    break;
                default:
                    mensagemUsuario = new MensagemUsuario("Erro não tratado");
                    break;
            }

            // Detail lines are appended in a fixed order: partner message, required action,
            // partner response (or "Vazia" when blank), phase, partner status, then each Detalhes
            // entry.
            var mensagem = ex.Message;
            var detalhes = new System.Text.StringBuilder();

            if (ex is BaseIxterenException baseIxterenEx)
            {
                if (!string.IsNullOrWhiteSpace(baseIxterenEx.MensagemParceiroApi))
                    detalhes.AppendLine(baseIxterenEx.MensagemParceiroApi);

                if (!string.IsNullOrWhiteSpace(baseIxterenEx.AcaoNecessaria))
                    detalhes.AppendLine($"Ação necessária: {baseIxterenEx.AcaoNecessaria}");

                if (!string.IsNullOrWhiteSpace(baseIxterenEx.ApiParceiro))
                    detalhes.AppendLine($"Resposta {baseIxterenEx.ApiParceiro}: {(string.IsNullOrWhiteSpace(baseIxterenEx.RespostaParceiro) ? "Vazia" : baseIxterenEx.RespostaParceiro)}");

                if (!string.IsNullOrWhiteSpace(baseIxterenEx.Fase))
                    detalhes.AppendLine($"Fase: {baseIxterenEx.Fase}");

                if (baseIxterenEx.StatusCodeParceiro > 0)
                    detalhes.AppendLine($"StatusCode: {baseIxterenEx.StatusCodeParceiro}");

                if (baseIxterenEx.Detalhes?.Count() > 0)
                    foreach (var item in baseIxterenEx.Detalhes)
                        detalhes.AppendLine(item);
            }

            // Validation replaces the message with a fixed text; FluentValidation error messages
            // fill the details only when nothing was added above, and if details are still empty
            // ex.Message is used.
            if (exceptionTypeName == "ValidationException")
            {
                mensagem = "Incosistência encontrada durante validação";

                if (detalhes.Length <= 0 && ex is ValidationException validationEx && validationEx.Errors?.Count() > 0)
                {
                    foreach (var failure in validationEx.Errors)
                        detalhes.AppendLine(failure.ErrorMessage);
                }
                else if (detalhes.Length <= 0)
                    detalhes.AppendLine(ex.Message);
            }

            // Example: mensagemAdicional "Salvar" and message "X" give "Salvar : X".
            if (!string.IsNullOrWhiteSpace(mensagemAdicional))
                mensagem = $"{mensagemAdicional} : {mensagem}";

            mensagemUsuario.SetMensagem(mensagem);

            mensagemUsuario.SetDetalhes(detalhes.ToString());

            mensagemUsuario.SetStackTrace(ex.StackTrace);

            // The whole object, stack trace included, is serialized and logged at the level
            // matching its severity; an unknown severity logs as a warning.
            string json = JsonConvert.SerializeObject(mensagemUsuario);
            switch (mensagemUsuario.Gravidade)
            {
                case Severity.Error:
                    _logger.Error("Mensagem de erro exibida ao usuário: {0}", json);
                    break;
                case Severity.Warning:
                    _logger.Warn("Mensagem de alerta exibida ao usuário: {0}", json);
                    break;
                case Severity.Info:
                    _logger.Info("Mensagem de informação exibida ao usuário: {0}", json);
                    break;
                default:
                    _logger.Warn("Mensagem de tipo desconhecida exibida ao usuário: {0}", json);
                    break;
            }

            return mensagemUsuario;
        }

        /// <summary>
        /// Deserializes the JSON text and delegates to the OutputErrorApi overload of
        /// ToIxterenException.
        /// </summary>
        public static BaseIxterenException OutputErrorApiToIxterenException(string outputErrorApi)
        {
            var errorApi = JsonConvert.DeserializeObject<OutputErrorApi>(outputErrorApi);
            return errorApi.ToIxterenException();
        }

        /// <summary>
        /// Throws on a null ex. Three sources are tried in order, each needing a non-blank
        /// Mensagem: the typed ApiException&lt;OutputErrorApi&gt; result, then the raw response
        /// parsed as OutputErrorApi, then the raw body itself.
        /// </summary>
        public static ApiParceiroException ToIxterenException(this ApiException ex, string apiParceiro, string fase, string url = null)
        {
            if (ex == null) throw new ArgumentNullException(nameof(ex));

            // Status comes from the exception here; phase falls back to the argument when blank,
            // and the partner response to the truncated body when null.
            if (ex is ApiException<OutputErrorApi> apiErrorEx && apiErrorEx.Result is not null && !string.IsNullOrWhiteSpace(apiErrorEx.Result.Mensagem))
            {
                return CriarExcecaoParceiro(
                    ex.StatusCode,
                    apiParceiro,
                    string.IsNullOrWhiteSpace(apiErrorEx.Result.Fase) ? fase : apiErrorEx.Result.Fase,
                    url,
                    ObterContentType(ex),
                    apiErrorEx.Result.RespostaParceiro ?? TruncarRetorno(ex.Response),
                    apiErrorEx.Result.Mensagem,
                    apiErrorEx.Result.MensagemParceiroApi,
                    apiErrorEx.Result.AcaoNecessaria,
                    apiErrorEx.Result.UrlRedirecionar,
                    apiErrorEx.Result.Detalhes);
            }

            // A positive exception status wins over the body's StatusCodeParceiro, then 0; a
            // non-blank ApiParceiro from the body overrides the argument.
            if (TentarOutputErrorApi(ex.Response, out var errorApi) && errorApi is not null)
            {
                return CriarExcecaoParceiro(
                    ex.StatusCode > 0 ? ex.StatusCode : errorApi.StatusCodeParceiro ?? 0,
                    string.IsNullOrWhiteSpace(errorApi.ApiParceiro) ? apiParceiro : errorApi.ApiParceiro,
                    string.IsNullOrWhiteSpace(errorApi.Fase) ? fase : errorApi.Fase,
                    url,
                    ObterContentType(ex),
                    errorApi.RespostaParceiro ?? TruncarRetorno(ex.Response),
                    errorApi.Mensagem,
                    errorApi.MensagemParceiroApi,
                    errorApi.AcaoNecessaria,
                    errorApi.UrlRedirecionar,
                    errorApi.Detalhes);
            }

            // Fallback: the truncated body becomes both the original and the partner message,
            // prefixed with a note when the response looks like HTML.
            var contentType = ObterContentType(ex);
            var resposta = TruncarRetorno(ex.Response);
            var msg = IsHtmlOuNaoJson(ex.Response, contentType)
                ? $"A API devolveu HTML em vez de JSON. {resposta}"
                : resposta;

            return CriarExcecaoParceiro(
                ex.StatusCode,
                apiParceiro,
                fase,
                url,
                contentType,
                resposta,
                msg,
                msg,
                null,
                null,
                null);
        }

        /// <summary>
        /// Example: fase "consultar", apiParceiro "X", status 404 and original "erro" give "Falha
        /// ao consultar no X (HTTP 404). Mensagem original: erro"; status 0 drops the HTTP part.
        /// </summary>
        private static ApiParceiroException CriarExcecaoParceiro(
            int statusCode,
            string apiParceiro,
            string fase,
            string url,
            string contentType,
            string respostaParceiro,
            string mensagemOriginal,
            string mensagemParceiroApi,
            string acaoNecessaria,
            string urlRedirecionar,
            IEnumerable<string> detalhes)
        {
            var statusMsg = statusCode > 0 ? $" (HTTP {statusCode})" : string.Empty;
            var mensagemFinal = $"Falha ao {fase} no {apiParceiro}{statusMsg}. Mensagem original: {mensagemOriginal}";

            var ixterenEx = new ApiParceiroException(
                statusCode,
                apiParceiro,
                fase,
                acaoNecessaria ?? string.Empty,
                urlRedirecionar ?? string.Empty,
                respostaParceiro,
                mensagemFinal);

            // The partner message falls back to the original message when none was given.
            ixterenEx.AddMensagemParceiro(mensagemParceiroApi ?? mensagemOriginal);


            List<string> detalhesFinais = new List<string>();

            // Details are ordered URL, Content-Type, then the supplied entries, with blank ones
            // skipped.
            if (!string.IsNullOrWhiteSpace(url)) detalhesFinais.Add($"URL: {url}");
            if (!string.IsNullOrWhiteSpace(contentType)) detalhesFinais.Add($"Content-Type: {contentType}");
            if (detalhes != null) detalhesFinais.AddRange(detalhes.Where(d => !string.IsNullOrWhiteSpace(d)));

            ixterenEx.AddDetalhes(detalhesFinais);

            return ixterenEx;
        }

        // Primeiro tenta parsear o body como OutputErrorApi. Se não for JSON válido
        // ou não tiver Mensagem preenchida, retorna false e o caller cai no fallback
        // que preserva o body cru (HTML do parceiro, etc).
        private static bool TentarOutputErrorApi(string body, out OutputErrorApi errorApi)
        {
            errorApi = null;
            if (string.IsNullOrWhiteSpace(body)) return false;

            var trimmed = body.TrimStart();
            // Bodies that do not start with { or [ after leading whitespace, such as HTML, are
            // rejected without calling the parser.
            if (trimmed.Length == 0 || (trimmed[0] != '{' && trimmed[0] != '[')) return false;

            try
            {
                // An array body throws JsonSerializationException, which is a JsonException, so it
                // returns false just like malformed JSON.
                errorApi = JsonConvert.DeserializeObject<OutputErrorApi>(body);
                return errorApi is not null && !string.IsNullOrWhiteSpace(errorApi.Mensagem);
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the content type contains "html" in any case, or when the body's first
        /// non-whitespace character is '&lt;'; a blank body with a non-HTML type gives false.
        /// </summary>
        private static bool IsHtmlOuNaoJson(string body, string contentType)
        {
            if (!string.IsNullOrWhiteSpace(contentType) && contentType.IndexOf("html", StringComparison.OrdinalIgnoreCase) >= 0)
                return true;

            if (string.IsNullOrWhiteSpace(body)) return false;
            var trimmed = body.TrimStart();
            return trimmed.StartsWith("<", StringComparison.Ordinal);
        }

        // Lê o header Content-Type da resposta para exibir no detalhamento da exceção.
        // Vazio quando a API não definiu o header.
        private static string ObterContentType(ApiException ex)
        {
            if (ex.Headers is null) return string.Empty;
            foreach (var header in ex.Headers)
            {
                // Header names compare case-insensitively; the first matching header with values
                // wins, and several values are joined with ", ".
                if (!string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase) || header.Value is null) continue;
                return string.Join(", ", header.Value);
            }
            return string.Empty;
        }

        // Resume o body da resposta do parceiro em até `maximo` caracteres e remove quebras.
        // Útil para incluir em mensagens em vez do HTML cru (que pode chegar a KBs).
        private static string TruncarRetorno(string texto, int maximo = 400)
        {
            // Blank or null input yields "vazio".
            if (string.IsNullOrWhiteSpace(texto)) return "vazio";
            var limpo = System.Text.RegularExpressions.Regex.Replace(texto.Trim(), @"\s+", " ");
            // Every whitespace run, line breaks included, becomes one space; a 500-character
            // result is cut to 400 characters plus "...", 403 in all.
            return limpo.Length <= maximo ? limpo : limpo.Substring(0, maximo) + "...";
        }
    }
}
