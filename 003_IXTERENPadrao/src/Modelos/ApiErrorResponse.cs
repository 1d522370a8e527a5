using System.Net;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    /// Representa uma resposta de erro de API com código de status HTTP
    /// e dados JSON tipados.
    /// </summary>
    public class ApiErrorResponse<TError> where TError : class // Constraint de classe
    {
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Typed error body; TError must be a reference type so Data can be null when no body was
        /// parsed.
        /// </summary>
        public TError Data { get; set; } // Tipo personalizado

        /// <summary>
        /// Raw response text, kept alongside the typed Data.
        /// </summary>
        public string Response { get; set; }
    }
}
