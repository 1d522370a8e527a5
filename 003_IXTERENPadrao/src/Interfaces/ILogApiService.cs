using IXTEREN.Padrao.Tipos;
using NLog.Targets;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// API and webhook logging service, registered as transient.
    /// </summary>
    public interface ILogApiService:ITransient
    {
        void IncluirLogAPI(int numeroProposta, MetodosAPI metodoAPI, string loginUsuario, string origem, string xml);

        /// <summary>
        /// Grava Log de Requisição
        /// </summary>
        /// <param name="numeroProposta"></param>
        /// <param name="endPoint"></param>
        /// <param name="method"></param>
        /// <param name="loginUsuario"></param>
        /// <param name="body"></param>
        /// <returns>ID da Requisição</returns>
        int IncluirLogRequest(int numeroProposta, string endPoint, string method, string loginUsuario, string body);

        /// <summary>
        /// Grava Log da Resposta 
        /// </summary>
        /// <param name="idRequisicao">ID gerado pelo método IncluirLogRequest</param>
        /// <param name="statusCode"></param>
        /// <param name="body"></param>
        void IncluirLogResponse(int idRequisicao, int statusCode, string body);

        /// <summary>
        /// Creates a request id without writing a log entry.
        /// </summary>
        int GerarIDRequest();

        DataSet ConsultarLogApiExterna(System.DateTime dataInicio, System.DateTime dataFinal, string endPoint, int numeroProposta);

        /// <summary>
        /// Ira receber um Json enviado para um Webhook
        /// </summary>
        /// <param name="numeroProposta">Se o número de proposta não for conhecido, informar sempre 0, depois utilizar o método LogWebHookAlterarNroProposta para atualizar com o número da proposta associado</param>
        /// <param name="endPoint"></param>
        /// <param name="body"></param>
        /// <returns>IDRequisicao</returns>
        int IncluirLogWebHook(int numeroProposta, string endPoint, string body);

        /// <summary>
        /// Attaches the real proposal number to a webhook log that was stored with 0.
        /// </summary>
        void LogWebHookAlterarNroProposta(int idRequisicao, int numeroProposta);

        DataSet ConsultarLogWebHookProposta(int numeroProposta);

        ILogWebHookModel ConsultarLogWebHookIDRequisicao(int idRequisicao);

        /// <summary>
        /// Returns the NLog database target with the given name.
        /// </summary>
        DatabaseTarget RetornaConfiguracoesDatabase(string nomeTarget);

        [System.Obsolete("Usar AtualizarRegrasLog")]
        void AtualizarParametrosLog(List<System.Tuple<string, int>> pParametrosLog);

        [System.Obsolete("Usar ConsultarRegras")]
        List<System.Tuple<string, int>> ConsultarParametrosLog();

        /// <summary>
        /// Rule-based log settings, which replace the obsolete tuple parameter methods.
        /// </summary>
        void AtualizarRegras(IEnumerable<IRegraLogApi> pRegrasLogApi);

        IEnumerable<IRegraLogApi> ConsultarRegras();

        IRegraLogApi ConsultarRegra(string nomeRegra);
    }
}
