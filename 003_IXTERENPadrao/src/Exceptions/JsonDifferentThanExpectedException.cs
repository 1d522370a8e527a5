/*
 * Exception that GetExceptionCorrespondingStatusCode has a branch mapping to 409 Conflict, that
 * GetExceptionTypeByStatusCode returns for 409, and that GetMensagemUsuario titles "Json diferente
 * do esperado" unless TipoExcecao overrides the name match. Its constructors only forward to
 * BaseIxterenException.
 */
namespace IXTEREN.Padrao.Exceptions
{
    public class JsonDifferentThanExpectedException : BaseIxterenException
    {
        public JsonDifferentThanExpectedException()
        {
        }

        public JsonDifferentThanExpectedException(string mensagem, params object[] args)
            : base(mensagem, args)
        {
        }

        public JsonDifferentThanExpectedException(
            int httpStatusCode,
            string apiParceiro,
            string fase,
            string respostaParceiro,
            string mensagem,
            params object[] args)
            : base(
                httpStatusCode,
                apiParceiro,
                fase,
                respostaParceiro,
                mensagem,
                args)
        {
        }

        /// <summary>
        /// Adds acaoNecessaria and urlRedirecionar to the partner status, API, phase and response
        /// passed by the five-argument form.
        /// </summary>
        public JsonDifferentThanExpectedException(
            int httpStatusCode,
            string apiParceiro,
            string fase,
            string acaoNecessaria,
            string urlRedirecionar,
            string respostaParceiro,
            string mensagem,
            params object[] args)
            : base(
                httpStatusCode,
                apiParceiro,
                fase,
                acaoNecessaria,
                urlRedirecionar,
                respostaParceiro,
                mensagem,
                args)
        {
        }
    }
}
