/*
 * Three pipeline steps for margin reservation, automatic averbação and averbação cancellation;
 * each takes an InputProcessaEsteira and returns an OutputProcessaEsteira.
 */
using IXTEREN.Padrao.Modelos;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IProcessosEsteiraAverbacaoOnline
    {
        OutputProcessaEsteira LanlaLorReservaMargem(InputProcessaEsteira inputProcessaEsteira);
        OutputProcessaEsteira LanlaLorAverbacaoAutomatica(InputProcessaEsteira inputProcessaEsteira);
        OutputProcessaEsteira LanlaLorCancelamentoAverbacao(InputProcessaEsteira inputProcessaEsteira);
    }
}
