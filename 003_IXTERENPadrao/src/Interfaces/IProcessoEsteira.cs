using System.Threading.Tasks;

namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// One workflow process. The flags say whether it can run in batch and whether the flow can
    /// return to an earlier step.
    /// </summary>
    public interface IProcessoEsteira
    {
        string Descricao { get; }

        string Codigo { get; }

        bool PermiteProcessamentoEmLote { get; }

        bool PermiteRetornoDeFluxo { get; }

        /// <summary>
        /// Este recurso pode ser usado para indicar que este processo está disponível para ser utilizado pelos clientes.
        /// </summary>
        /// <returns></returns>
        bool EstaDisponivelParaCliente();
        /// <summary>
        /// Pass processamentoLote true only when PermiteProcessamentoEmLote allows it.
        /// </summary>
        void ExecutarProcesso(int numeroProposta, IUsuario usuarioResponsavel, bool processamentoLote = false);

        Task ExecutarProcessoAsincrono(int numeroProposta, IUsuario usuarioResponsavel, bool processamentoLote = false);
    }
}
