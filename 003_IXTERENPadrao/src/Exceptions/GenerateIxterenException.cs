/*
 * Turns a failed partner call into an exception: the response body is first parsed as a structured
 * API error and converted, and if that throws, a warning exception is built from the caught
 * exception's innermost message, tagged with the partner, status code and raw body.
 */
using System;
using System.Net;
using IXTEREN.Padrao.Modelos;
using Newtonsoft.Json;

namespace IXTEREN.Padrao.Exceptions;

using OutputErrorApi = IXTEREN.Padrao.Modelos.OutputErrorApi;

public class GenerateIxterenException
{
    public Exception GenerateException(Exception ex, string responseBody, HttpStatusCode statusCode, string parceiro)
    {
        var jsonSerializerSettings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Error = static (object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args) =>
            {
                // Marking each error handled lets parsing skip bad members instead of throwing.
                args.ErrorContext.Handled = true;
            }
        };
        try
        {
            return JsonConvert.DeserializeObject<OutputErrorApi>(responseBody, jsonSerializerSettings).ToIxterenException();
        }
        catch (Exception)
        {
            // Any exception from parsing or conversion lands here.
            return ExceptionFactory
                .Create<MsgWarningException>(ExceptionHelper.GetInnermostExceptionMessage(ex))
                .AddApiParceiro(parceiro)
                .AddRespostaParceiro(statusCode, responseBody);
        }
    }
}
