/*
 * Logging contract built on NLog: configuration with or without a named target, message-level
 * helpers, a general write call, and request/response logging.
 */
using IXTEREN.Padrao.Tipos;
using NLog;
using System;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IGravaLog
    {
        void ConfigureNLog();

        void ConfigureNLog(string target);

        /// <summary>
        /// Erro takes only a formatted message, while Error also takes the Exception being logged.
        /// </summary>
        void Erro(string pMensagem, params object[] args);

        void Warn(string pMensagem, params object[] args);

        void Debug(string pMensagem, params object[] args);

        void Error(Exception pException, string pMensagem, params object[] args);

        /// <summary>
        /// Returns a nullable int; every argument after logLevel is optional, defaulting to
        /// proposal 0, MetodosAPI.NaoDefinido and null for endpoint, status code, request id and
        /// exception.
        /// </summary>
        int? Gravar(string mensagem, LogLevel logLevel, int pNrProposta = 0, MetodosAPI pMetodo = MetodosAPI.NaoDefinido, string endpoint = null, int? statuscode = null, int? idReq = null, Exception pException = null);

        void GravarLogRequisicao(string loggerName, string url, string payload, int? numeroProposta, MetodosAPI metodoApi = MetodosAPI.NaoDefinido);

        void GravarLogResposta(string response, int statusCode);
    }
}
