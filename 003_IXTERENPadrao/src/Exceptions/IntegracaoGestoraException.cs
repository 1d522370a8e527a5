/*
 * Exception carrying an optional HttpStatusCode; constructors without a status leave StatusCode at
 * its default of zero. GetMensagemUsuario has no case for its name, so it is titled "Erro não
 * tratado" unless TipoExcecao names another type.
 */
using System;
using System.Net;

namespace IXTEREN.Padrao.Exceptions
{
    public class IntegracaoGestoraException : BaseIxterenException
    {
        public HttpStatusCode StatusCode { get; private set; }

        public IntegracaoGestoraException()
        {
        }

        public IntegracaoGestoraException(string mensagem)
            : base(mensagem)
        {
        }

        public IntegracaoGestoraException(string mensagem, Exception innerException)
            : base(mensagem, innerException)
        {
        }

        public IntegracaoGestoraException(string mensagem, HttpStatusCode statusCode)
            : base(mensagem)
        {
            StatusCode = statusCode;
        }

        public IntegracaoGestoraException(string mensagem, HttpStatusCode statusCode, Exception innerException)
            : base(mensagem, innerException)
        {
            StatusCode = statusCode;
        }
    }
}
