/*
 * Exception that GetExceptionCorrespondingStatusCode has a branch mapping to 412
 * PreconditionFailed, that GetExceptionTypeByStatusCode returns for 412, and that
 * GetMensagemUsuario titles "Erro tratado" when its name is matched. Its constructors only forward
 * to BaseIxterenException.
 */
namespace IXTEREN.Padrao.Exceptions
{
    public class MsgErroException : BaseIxterenException
    {
        public MsgErroException()
        {
        }

        public MsgErroException(string mensagem, params object[] args)
            : base(mensagem, args)
        {
        }

        public MsgErroException(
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
        public MsgErroException(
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
