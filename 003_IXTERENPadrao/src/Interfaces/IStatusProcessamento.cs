/*
 * Pairs a success flag with an error message for a processing result.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IStatusProcessamento
    {
        bool Status { get; }
        string MensagemErro { get; }
    }
}
