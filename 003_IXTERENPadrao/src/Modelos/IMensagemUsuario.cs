/*
 * A message for users with a FluentValidation Severity, title, message and details; setters let
 * the message, details and stack trace change after creation.
 */
using FluentValidation;

namespace IXTEREN.Padrao.Modelos
{
    public interface IMensagemUsuario
    {
        Severity Gravidade { get; }

        string Titulo { get; }

        string Mensagem { get; }

        string Detalhes { get; }

        void SetMensagem(string mensagem);

        void SetDetalhes(string detalhes);

        void SetStackTrace(string stacktrace);
    }
}
