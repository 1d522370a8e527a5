/*
 * Common origin shape: code, full and short descriptions, a combined code-and-description text,
 * and an origin type.
 */
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IOrigem
    {
        string Codigo { get; }
        string Descricao { get; }
        string DescricaoResumida { get; }
        string CodigoEDescricao { get; }
        TipoOrigem Tipo { get; }
    }
}
