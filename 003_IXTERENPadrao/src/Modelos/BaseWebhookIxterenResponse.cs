using System.Collections.Generic;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    /// Representa uma resposta padronizada de webhooks do IXTEREN.
    /// </summary>
    /// <typeparam name="T">O tipo dos dados retornados pelo webhook.</typeparam>
    public class BaseWebhookIxterenResponse<T> where T : class
    {
        /// <summary>
        /// O status da resposta (e.g., "success", "error").
        /// </summary>
        public string? Status { get; set; }

        /// <summary>
        /// Uma mensagem descritiva sobre a resposta.
        /// </summary>
        public string? Message { get; set; }

        /// <summary>
        /// Os dados específicos retornados pelo webhook. 
        /// Inicializado com valor padrão para evitar warnings.
        /// </summary>
        public T Data { get; set; } = default!;

        /// <summary>
        /// Uma lista de mensagens de erro, caso a operação não seja bem-sucedida.
        /// </summary>
        public List<string> Errors { get; set; } = new();
    }
}
