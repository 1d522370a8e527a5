using IXTEREN.Padrao.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Dispatcher responsável por encapsular as chamadas para a tabela GestoraMargem
    /// 
    /// Criado para atender a lógica de margem para agregação de adesões automáticas para mais de 1 contrato
    /// ( aumentou de 1 para 5 contratos )
    /// 
    /// esta interface deve somente permitir operações destinadas a esta tabela, nada mais do que isso
    /// onde operações transacionais e abstrações sempre devem ficar na camada de manipulação da lógica
    /// IGestoraMargemService que esteja utilizando este dsipatcher
    /// </summary>
    public interface IDispatcherGestoraMargem
    {
        /// <summary>
        ///     Incluí uma consulta de margem na gestoraMargem
        /// </summary>
        /// <param name="pLoginUsuario">Login do usuário que enviou consulta</param>
        /// <param name="pIP">IP que enviou consulta</param>
        /// <param name="pCPF">CPF Cliente</param>
        /// <param name="pServMatri">Matrícula ou Servidor do cliente</param>
        /// <param name="pGestora"> Famílias da Gestora de margem</param>
        /// <param name="pTipoServico"> Tipos de Serviço de envio consulta</param>
        /// <param name="pMargem">Margem Ofertada</param>
        /// <param name="pTipoMargem"> A -> Automática, M -> Manual</param>
        /// <param name="pCodigoPromotora">Código da promotora interessada no produto</param>
        /// <param name="pCodEmpr">Código do empregador informado do cliente</param>
        /// <param name="pStatusErro">O status do requisição do parceiro</param>
        /// <param name="pStatusReq">O status se a requisição foi bem sucedida</param>
        /// <returns></returns>
		int IncluirGestoraMargem(string pLoginUsuario, string pIP, string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, float pMargem, string pTipoMargem, int pCodigoPromotora, int pCodEmpr, int pStatusErro, bool pStatusReq, string pStatusMargem);

        /// <summary>
        /// Consulta os registros para trabalhar a lógica de consulta de margem multicontratos
        /// </summary>
        /// <param name="pCPF">CPF do Cliente </param>
        /// <param name="pServMatri">Matrícula do Cliente </param>
        /// <param name="pGestora">Gestora de margem, F -> Funcional ( SEAD )</param>
        /// <param name="pCodEmpr">Codigo de Empregador onde o cliente está consultando convengiado a Gestora passada</param>
        /// <param name="pTipoMargem"> A -> Automática, M -> Manual</param>
        /// <returns></returns>
        IEnumerable<IGestoraMargem> ConsultarGestoraMargem(string pCPF, string pServMatri, ProcessadoraMargem pGestora, int pCodEmpr, string pTipoMargem);

        /// <summary>
        /// Realiza o UPDATE na gestoraMargem, para finalizar o vínculo da contratação e permitir novos registros para o número proposta
        /// </summary>
        /// <param name="pCodigoGestorMargem">ID do registro = GestoraMargem.ID</param>
        /// <param name="pMargem">Nova margem digitada</param>
        /// <param name="pStatus"> C -> Cancelada, I -> Incompleta, A -> Averbada </param>
        void AlterarValorMargemStatus(int pCodigoGestorMargem, float pMargem, string pStatus);

        /// <summary>
        /// Webhook lookup by CPF and registration only, with no gestora, employer or margin-type
        /// filter.
        /// </summary>
        IEnumerable<IGestoraMargem> ConsultarGestoraMargemWebHook(string pCPF, string pServMatri);
    }
}
