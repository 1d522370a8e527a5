/*
 * Checks and parses SIAPE XML replies from Serpro. ProcessarResposta rejects a blank reply,
 * deserializes it with XmlUtil into the requested type and passes the object to
 * ValidarRespostaSerpro, which reads its return code by reflection. Failures surface as exceptions
 * built through ExceptionFactory and tagged with "SIAPE" and the given phase, or as
 * IntegracaoGestoraException for problems with the return code.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Reflection;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util;

namespace IXTEREN.Padrao.Servicos.Parceiros.Serpro
{
    public class SiapeService
    {
        private readonly ILogger<SiapeService> _logger;

        public SiapeService(ILogger<SiapeService> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// fase labels the log entries and the exceptions. The full XML is logged at debug level
        /// before parsing.
        /// </summary>
        public T ProcessarResposta<T>(string xmlResponse, string fase) where T : class
        {
            if (string.IsNullOrWhiteSpace(xmlResponse))
            {
                _logger.LogWarning("SERPRO - Resposta vazia.", LogLevel.Error);
                throw CreateExcecaoApiParceiro(fase, "Resposta vazia");
            }

            _logger.LogDebug("SERPRO - Fase {Fase} - Resposta: {Resposta}", fase, xmlResponse);

            T resposta;
            try
            {
                resposta = XmlUtil.Deserializar<T>(xmlResponse);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "SERPRO - Fase {Fase} Erro durante deserialização da resposta", fase);
                // The raw XML and status 200 are attached so the partner's reply can be examined
                // after a parsing failure.
                throw CreateExcecaoApiParceiro<JsonDifferentThanExpectedException>(fase, "Impossível de tratar a resposta")
                                .AddRespostaParceiro(httpStatusCode: 200, respostaParceiro: xmlResponse);
            }

            ValidarRespostaSerpro(resposta);

            return resposta;
        }

        /// <summary>
        /// T must expose public properties named CodigoRetorno and DescricaoRetorno, or this throws
        /// even though deserialization succeeded. A code of "0000" or "0" passes. "0001" with
        /// description "X" throws "Erro: 0001: - X", and a null code also throws.
        /// </summary>
        private void ValidarRespostaSerpro(object resposta)
        {
            if (resposta == null)
            {
                _logger.LogError("SERPRO - Objeto de resposta nulo");
                throw new IntegracaoGestoraException("Erro ao processar a resposta do serviço (Código de retorno null). Verifique o XML retornado.");
            }

            string codigoRetorno;
            string descricaoRetorno;

            var codigoRetornoProperty = resposta.GetType().GetProperty("CodigoRetorno");
            var descricaoRetornoProperty = resposta.GetType().GetProperty("DescricaoRetorno");

            if (codigoRetornoProperty != null && descricaoRetornoProperty != null)
            {
                codigoRetorno = codigoRetornoProperty.GetValue(resposta)?.ToString();
                descricaoRetorno = descricaoRetornoProperty.GetValue(resposta)?.ToString();
            }
            else
            {
                throw new IntegracaoGestoraException($"A propriedade 'CodigoRetorno' ou 'DescricaoRetorno' não foi encontrada no objeto.");
            }

            if ((codigoRetorno != "0000") && (codigoRetorno != "0"))
            {
                _logger.LogWarning("Serpro Codigo de retorno diferente do esperado");
                throw new IntegracaoGestoraException("Erro: " + codigoRetorno + ": - "
                                             + descricaoRetorno);
            }
        }

        /// <summary>
        /// Shortcut that produces the base ApiParceiroException type.
        /// </summary>
        private static ApiParceiroException CreateExcecaoApiParceiro(string fase, string mensagem, params object[] args) => CreateExcecaoApiParceiro<ApiParceiroException>(fase, mensagem, args);

        /// <summary>
        /// Builds T from the message and arguments through ExceptionFactory, then sets the partner
        /// name and the phase on it.
        /// </summary>
        private static T CreateExcecaoApiParceiro<T>(string fase, string mensagem, params object[] args) where T : BaseIxterenException => ExceptionFactory.Create<T>(mensagem, args)
                     .AddApiParceiro("SIAPE")
                     .AddFase(fase);
    }
}
