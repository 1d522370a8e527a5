/*
 * Looks up a client's base data either by numeric client code or by CPF string.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IClienteService
    {
        IBaseCliente ConsultarDadosBase_Codigo(int codigoCliente);

        IBaseCliente ConsultarDadosBase_CPF(string cpfCliente);
    }
}
