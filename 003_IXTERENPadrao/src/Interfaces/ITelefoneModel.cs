/*
 * Mutable phone model: phone type, DDD, number and carrier, with DDD and number held as strings.
 */
namespace IXTEREN.Padrao.Interfaces
{
    using IXTEREN.Padrao.Tipos;

    public interface ITelefoneModel
    {
        TipoTelefone TipoTelefone { get; set; }
        string DDD { get; set; }
        string NumeroTelefone { get; set; }
        TipoOperadora Operadora { get; set; }

    }
}
