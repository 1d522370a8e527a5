/*
 * Exception that GetExceptionCorrespondingStatusCode tests first, mapping it to 401 Unauthorized,
 * and that GetExceptionTypeByStatusCode returns for 401; GetMensagemUsuario titles it "Acesso não
 * autorizado" when its name is matched. Its constructors only forward to BaseIxterenException.
 */
namespace IXTEREN.Padrao.Exceptions
{
    public class UnauthorizedException : BaseIxterenException
    {
        public UnauthorizedException()
        {
        }

        public UnauthorizedException(string mensagem, params object[] args)
            : base(mensagem, args)
        {
        }

        public UnauthorizedException(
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
        public UnauthorizedException(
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
