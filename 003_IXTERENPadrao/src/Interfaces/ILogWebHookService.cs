using static IXTEREN.Padrao.DML.Tipos;
using IXTEREN.Util.DML;
using Newtonsoft.Json;

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Writes webhook logs. A proposal number of 0 means the proposal is not yet known.
    /// </summary>
    public interface ILogWebHookService
    {
        /// <summary>
        /// Realiza a gravação do Log WebHook
        /// </summary>
        /// <param name="pTipoSistema"> Informa o sistema</param>
        /// <param name="pEndPoint">Url de comunicação Webhook</param>
        /// <param name="pJson">Informação passada retorna, coloca em formato json </param>
        /// <param name="pIdExternoProposta"> Id da proposta por parte do Parceiro </param>
        /// <param name="pNumeroProposta"> Retorno NumeroProposta do Id Sent no parametro acima </param>
        /// <returns></returns>
        int GravarWebhook(TiposSistema pTipoSistema, string pEndPoint, string pJson, string pIdExternoProposta, out int pNumeroProposta);

        /// <summary>
        /// Realiza a gravação do Log WebHook
        /// </summary>
        /// <param name="pEndPoint">Url de comunicação Webhook</param>
        /// <param name="pJson">Informação passada retorna, coloca em formato json </param>
        /// <param name="pIdExternoProposta"> Id da proposta por parte do Parceiro </param>
        /// <param name="pNumeroProposta"> Retorno NumeroProposta do Id Sent no parametro acima </param>
        /// <returns></returns>
        int GravarWebhook(string pEndPoint, string pJson, string pIdExternoProposta, out int pNumeroProposta);
        
        /// <summary>
        /// Realiza a gravação do Log WebHook
        /// </summary>
        /// <param name="pEndPoint">Passar o endpoint da requisição</param>
        /// <param name="pJson">Serializar o objeto e enviar a string</param>
        /// <param name="pNumeroProposta">Se não existe informe 0</param>
        /// <returns></returns>
        int? Incluir(string pEndPoint, string pJson, int pNumeroProposta = 0);

        /// <summary>
        /// Links a stored log to its proposal later. The id is nullable because Incluir can return
        /// null.
        /// </summary>
        void AtualizarNroProposta(int? pIDRequisicao, int pNumeroProposta);

        /// <summary>
        /// Realiza a gravação do Log WebHook
        /// </summary>
        /// <typeparam name="T">Tipo de objeto</typeparam>
        /// <param name="pEndPoint">Passar o endpoint da requisição</param>
        /// <param name="pObjecto">Passar o objeto que será serializado o Json</param>
        /// <param name="pNumeroProposta">Se não existe informe 0</param>
        /// <returns></returns>
        int? Incluir<T>(string pEndPoint, T pObjecto, int pNumeroProposta = 0);
    }
}
