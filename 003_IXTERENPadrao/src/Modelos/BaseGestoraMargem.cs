/*
 * Records one margin query made against a margin processor: who asked and from which IP, the CPF
 * and registration queried, the processor and service type, the margin amount and kind, and the
 * request outcome. The static Create factory fills every field except Id and DataConsulta, which
 * keep 0 and DateTime.MinValue until a caller or the storage layer sets them.
 */
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    /// Classe base das informações recebidas na API de gestora de margem.
    /// </summary>
    public class BaseGestoraMargem : IGestoraMargem
    {
        public int Id { get; set; }
        public string LoginUsuario { get; set; }
        public string IP { get; set; }
        public string CPF { get; set; }
        public string ServMatri { get; set; }

        /// <summary>
        /// Processadora consultada.
        /// </summary>
        public ProcessadoraMargem Gestora { get; set; }
        public TipoServicoGestora TipoServico { get; set; }
        public double Margem { get; set; }

        /// <summary>
        /// LIVRE
        /// RESERVA_CARTAO
        /// CARTAO_DE_CREDITO
        /// SAQUE_AUTOMATICO
        /// </summary>
        public string TipoMargem { get; set; }
        public int CodEmpr { get; set; }
        public int CodigoPromotora { get; set; }
        public int CodigoRetornoAPI { get; set; }
        public bool StatusRequest { get; set; }
        public System.DateTime DataConsulta { get; set; }
        public TipoStatusMargem StatusMargem { get; set; }

        public static BaseGestoraMargem Create(string loginUsuario, string ip, string cpf, string servMatri,
            ProcessadoraMargem gestora, TipoServicoGestora tipoServico, double margem, string tipoMargem, int codEmpr,
            int codigoPromotora, int codigoRetornoAPI, bool statusRequest, TipoStatusMargem tipoStatus)
        {
            // The tipoStatus argument is stored in StatusMargem; StatusRequest and
            // CodigoRetornoAPI are kept apart from it, so a finished request and the margin's
            // status can differ.
            return new BaseGestoraMargem
            {
                LoginUsuario = loginUsuario,
                IP = ip,
                CPF = cpf,
                ServMatri = servMatri,
                Gestora = gestora,
                TipoServico = tipoServico,
                Margem = margem,
                TipoMargem = tipoMargem,
                CodEmpr = codEmpr,
                CodigoPromotora = codigoPromotora,
                CodigoRetornoAPI = codigoRetornoAPI,
                StatusRequest = statusRequest,
                StatusMargem = tipoStatus
            };
        }
    }
}
