/*
 * Fetches one employer's data by its numeric employer code.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IEmpregadorService
    {
        IEmpregador Consultar(int codigoEmpregador);
    }
}
