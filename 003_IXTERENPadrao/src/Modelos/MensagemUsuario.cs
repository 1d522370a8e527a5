/*
 * Carries a message for the user with title, text, details, stack trace and a Severity; properties
 * can be assigned only inside the assembly, so outside code fills them through the constructors
 * and the Set methods.
 */
using System;
using FluentValidation;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Padrao.Modelos
{
    [Serializable]
    public class MensagemUsuario : IMensagemUsuario
    {
        public string Titulo { get; internal set; }

        public string Mensagem { get; internal set; }

        public string Detalhes { get; internal set; }

        public string StackTrace { get; internal set; }

        public Severity Gravidade { get; internal set; }

        public MensagemUsuario(string titulo, string mensagem, string detalhes, Severity gravidade)
        {
            Titulo = titulo;
            Mensagem = mensagem;
            Detalhes = detalhes;
            Gravidade = gravidade;
        }

        /// <summary>
        /// Leaves Mensagem, Detalhes and StackTrace null until the Set methods are called;
        /// Gravidade defaults to Severity.Error.
        /// </summary>
        public MensagemUsuario(string titulo, Severity gravidade = Severity.Error)
        {
            Titulo = titulo;
            Gravidade = gravidade;
        }

        public void SetMensagem(string mensagem)
        {
            Mensagem = mensagem;
        }

        public void SetDetalhes(string detalhes)
        {
            Detalhes = detalhes;
        }

        public void SetStackTrace(string stacktrace)
        {
            StackTrace = stacktrace;
        }
    }
}
