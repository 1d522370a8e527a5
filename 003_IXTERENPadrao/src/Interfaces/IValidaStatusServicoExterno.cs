/*
 * Checks the external service status of a proposal given its number.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IValidaStatusServicoExterno
    {
        bool ValidaStatusProcesso(int pNrProp);
    }
}
