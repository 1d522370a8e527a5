/*
 * Exception that GetExceptionTypeByStatusCode returns for 500 and that GetMensagemUsuario titles
 * "Erro interno" when its name is matched. Each constructor only forwards its arguments to
 * BaseIxterenException; the two longer ones pass partner status, API name, phase and response, and
 * the longest also passes acaoNecessaria and urlRedirecionar.
 */
namespace IXTEREN.Padrao.Exceptions
{
    public class InternalServerErrorException : BaseIxterenException
    {
        /// <summary>
        /// Leaves every value to the base class defaults.
        /// </summary>
        public InternalServerErrorException()
        {
        }

        public InternalServerErrorException(string mensagem, params object[] args)
            : base(mensagem, args)
        {
        }

        public InternalServerErrorException(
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

        public InternalServerErrorException(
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
