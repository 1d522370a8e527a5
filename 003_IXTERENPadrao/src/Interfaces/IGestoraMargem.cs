/*
 * One stored margin-query record: who queried and from which IP, client CPF and registration,
 * processor, service type, margin, employer, promoter, API return code, request outcome, query
 * date and margin status.
 */
using System;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IGestoraMargem
    {
        int Id { get; }
        string LoginUsuario { get; }
        string IP { get; }
        string CPF { get; }
        string ServMatri { get; }
        ProcessadoraMargem Gestora { get; }
        TipoServicoGestora TipoServico { get; }
        double Margem { get; }
        string TipoMargem { get; }
        int CodEmpr { get; }
        int CodigoPromotora { get; }
        int CodigoRetornoAPI { get; }
        bool StatusRequest { get; }
        DateTime DataConsulta { get; }
        /// <summary>
        /// Exposed as TipoStatusMargem here, while the inclusion methods receive the status as a
        /// string.
        /// </summary>
        TipoStatusMargem StatusMargem { get; }
    }
}
