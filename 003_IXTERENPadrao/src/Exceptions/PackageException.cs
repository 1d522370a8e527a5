/*
 * Exception that GetExceptionCorrespondingStatusCode has a branch mapping to 417
 * ExpectationFailed, returned for 417 by GetExceptionTypeByStatusCode, and titled "Erro no pacote"
 * by GetMensagemUsuario when its name is matched. Its constructors only forward to
 * BaseIxterenException.
 */
namespace IXTEREN.Padrao.Exceptions
{
    public class PackageException : BaseIxterenException
    {
        public PackageException()
        {
        }

        public PackageException(string mensagem, params object[] args)
            : base(mensagem, args)
        {
        }

        public PackageException(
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
        public PackageException(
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
