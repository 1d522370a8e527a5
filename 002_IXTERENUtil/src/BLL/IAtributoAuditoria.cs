/*
 * Contract for types exposing a routine's technical name and description.
 */
namespace IXTEREN.Util.BLL
{
    public interface IAtributoAuditoria
    {
        string NomeTecnicoRotina { get; }
        string DescricaoRotina { get; }
    }
}
