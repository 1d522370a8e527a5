using IXTEREN.Padrao.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Interfaces
{

    /// <summary>
    /// Repository responsável por realizar visões de manipulação da lógica transacional multi contrato de margem
    /// </summary>
    public interface IGestoraMargemRepository
    {
        /// <summary>
        ///     Incluí uma consulta de margem na gestoraMargem
        /// </summary>
        /// <param name="pLoginUsuario">Login do usuário que enviou consulta</param>
        /// <param name="pIP">IP que enviou consulta</param>
        /// <param name="pCPF">CPF Cliente</param>
        /// <param name="pServMatri">Matrícula ou Servidor do cliente</param>
        /// <param name="pGestora">Gestora quem receberá a consulta </param>
        /// <param name="pTipoServico"> E -> Consulta Extrato, O -> Consulta Oferta, S -> Simulação, A -> Averbação </param>
        /// <param name="pMargem">Margem Disponível</param>
        /// <param name="pTipoMargem"> Automática / Manual, SmartPro </param>
        /// <param name="pCodigoPromotora">Código da promotora interessada no produto</param>
        /// <param name="pCodEmpr">Código do empregador informado do cliente</param>
        /// <param name="pStatusErro">Se obteve erro a tentativa de consulta gestoraMargem </param>
        /// <param name="statusReq"> Se obteve sucesso a tentativa de consulta gestoraMargem </param>
        /// <param name="pStatusMargem"> Status da margem disponível com cada uma das Gestoras possíveis ( globais ) </param>
        /// <returns></returns>
        int IncluirGestoraMargem(string pLoginUsuario, string pIP, string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, float pMargem, string pTipoMargem, int pCodigoPromotora, int pCodEmpr, int pStatusErro, bool statusReq, string pStatusMargem);

        /// <summary>
        /// Consulta os registros para trabalhar a lógica de consulta de margem multicontratos
        /// </summary>
        /// <param name="pCPF">CPF do Cliente </param>
        /// <param name="pServMatri">Matrícula do Cliente </param>
        /// <param name="pGestora">Gestora de margem, F -> Funcional ( SEAD )</param>
        /// <param name="pTipoServico"> E -> Consulta Extrato, O -> Consulta Oferta, S -> Simulação, A -> Averbação </param>
        /// <param name="pCodEmpr">Codigo de Empregador onde o cliente está consultando convengiado a Gestora passada</param>
        /// <param name="pTipoMargem"> A -> Automática, M -> Manual </param>
        /// <returns></returns>
        IEnumerable<IGestoraMargem> ConsultaGestoraMargem(string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, int pCodEmpr, string pTipoMargem);

        /// <summary>
        /// Realiza o UPDATE na gestoraMargem, para finalizar o vínculo da contratação e permitir novos registros para o número proposta
        /// </summary>
        /// <param name="pCodigoGestorMargem">ID do registro da gestoraMargem </param>
        /// <param name="pMargem">Margem útilizada na contratação </param>
        /// <param name="pStatus"> C -> Cancelada, I -> Incompleta, A -> Averbada </param>
        void AlterarValorMargemStatus(int pCodigoGestorMargem, float pMargem, string pStatus);

        /// <summary>
        /// Webhook lookup filtered by CPF and registration only.
        /// </summary>
        IEnumerable<IGestoraMargem> ConsultaGestoraMargemWebhook(string pCPF, string pServMatri);
    }
}
