/*
 * Returns, as a DataSet, proposals stopped at a given pipeline activity.
 */
using System.Data;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IPropostaSituacaoService
    {
        DataSet ConsultarPropostasParadasNaSituacao(int pCodigoEsteira, int NumeroAtividade);
    }
}
