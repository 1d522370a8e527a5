/*
 * Exception that GetExceptionCorrespondingStatusCode has a branch mapping to 406 NotAcceptable,
 * returned for 406 by GetExceptionTypeByStatusCode; GetMensagemUsuario titles it "Aviso" with
 * Warning severity when its name is matched. Its constructors only forward to
 * BaseIxterenException.
 */
namespace IXTEREN.Padrao.Exceptions
{
    public class MsgWarningException : BaseIxterenException
    {
        public MsgWarningException()
        {
        }

        public MsgWarningException(string mensagem, params object[] args)
            : base(mensagem, args)
        {
        }

        public MsgWarningException(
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
        public MsgWarningException(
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
