/*
 * Mutable address model: address type, CEP, street, number, complement, district, city and UF,
 * with latitude and longitude held as strings rather than numbers.
 */
namespace IXTEREN.Padrao.Interfaces
{
    using static IXTEREN.Padrao.DML.Tipos;

    public interface IEnderecoModel
    {
        TipoEndereco TipoEndereco { get; set; }
        string CEP { get; set; }
        string Logradouro { get; set; }
        string Numero { get; set; }
        string Complemento { get; set; }
        string Bairro { get; set; }
        string Cidade { get; set; }
        string UF { get; set; }
        string Latitude { get; set; }
        string Longitude { get; set; }
    }
}
