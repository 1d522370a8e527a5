/*
 * Exception that GetExceptionCorrespondingStatusCode has a branch mapping to 404 NotFound,
 * returned for 404 by GetExceptionTypeByStatusCode; GetMensagemUsuario titles it "Recurso não
 * encontrado" with Warning severity when its name is matched. Its constructors only forward to
 * BaseIxterenException.
 */
namespace IXTEREN.Padrao.Exceptions
{
    public class NotFoundException : BaseIxterenException
    {
        public NotFoundException()
        {
        }

        public NotFoundException(string mensagem, params object[] args)
            : base(mensagem, args)
        {
        }

        public NotFoundException(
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
        /// Same as the five-argument form, plus acaoNecessaria and urlRedirecionar passed to the
        /// base.
        /// </summary>
        public NotFoundException(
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
