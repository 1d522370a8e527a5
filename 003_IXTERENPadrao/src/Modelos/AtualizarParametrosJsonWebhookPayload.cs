using IXTEREN.Util.DML;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    /// Representa o payload do webhook que envia a requisição pra atualização dos parâmetros json da API e para o FluxoURA.
    /// </summary>
    public class AtualizarParametrosJsonWebhookPayload : BaseWebHookIxteren<AtualizarParametrosJsonWebhookPayloadData>
    {
        /// <summary>
        /// Valor esperado para o campo EventType.
        /// </summary>
        public const string EVENT_TYPE = "ATUALIZAR_PARAMETROS_JSON";

        public AtualizarParametrosJsonWebhookPayload()
        {
            // EventType is fixed on construction; a payload built this way always carries
            // EVENT_TYPE.
            this.EventType = EVENT_TYPE;
        }
    }

    /// <summary>
    /// Representa o objeto Data do payload do webhook.
    /// </summary>
    public class AtualizarParametrosJsonWebhookPayloadData
    {
        /// <summary>
        /// Target system whose JSON parameters are to be refreshed.
        /// </summary>
        public TiposSistema Sistema { get; set; }
        public string Parametro { get; set; }
    }

    /// <summary>
    /// Representa o objeto de resposta ao webhook AtualizarParametrosJsonWebhookPayload.
    /// </summary>
    public class AtualizarParametrosJsonResponse : BaseWebhookIxterenResponse<List<string>>
    {
        
    }
}
