/*
 * An employer is an IOrigem extended with a margin-reservation flag, a consignation layout and a
 * sequence of consignation data.
 */
using IXTEREN.Padrao.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IEmpregador : IOrigem
    {
        bool PossuiReservaMargem { get; }
			
        LayoutConsignacao LayoutConsignacao { get; }

        IEnumerable<IDadosConsignacao> DadosConsignacao { get; }
    }
}
