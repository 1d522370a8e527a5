/*
 * Pairs a boolean Status with a MensagemErro text; nothing ties the two.
 */
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Padrao.Modelos
{
    public class BaseStatusProcessamento : IStatusProcessamento
    {
        public bool Status { get; set; }

        public string MensagemErro { get; set; }
    }
}
