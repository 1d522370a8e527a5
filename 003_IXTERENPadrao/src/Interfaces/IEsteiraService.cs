/*
 * Fetches the pipeline activity currently tied to a given proposal number.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IEsteiraService
    {
        IAtividadeEsteira ConsultarAtividadeEsteiraProposta(int pNumeroProposta);
    }
}
