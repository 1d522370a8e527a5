/*
 * Mutable system routine entry: system name, routine name, routine description, menu description
 * and a level kept as a string.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IRotina
    {
        string NomeSistema { get; set; }
        string NomeRotina { get; set; }
        string DescricaoRotina { get; set; }
        string DescricaoMenu { get; set; }
        string Nivel { get; set; }
    }
}
