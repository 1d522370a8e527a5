/*
 * Read-only contract for one esteira activity: its esteira code, number, description and phase;
 * the APR, APRF, PEN and REP activity numbers with the APR, PEN and REP situations; an
 * IProcessoEsteira; three TipoAcaoProcessoEsteira actions; and flags for phase and alçada
 * validation, consecutive approval, flow return and batch processing.
 */
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IAtividadeEsteira
    {
        int CodigoEsteira { get; }

        int NumeroAtividade { get; }

        string DescricaoAtividade { get; }

        int NumeroFase { get; }

        int AtividadeAPR { get; }

        int AtividadeAPRF { get; }

        string SituacaoAPR { get; }


        int AtividadePEN { get; }

        string SituacaoPEN { get; }


        int AtividadeREP { get; }

        string SituacaoREP { get; }

        IProcessoEsteira ProcessoEsteira { get; }


        TipoAcaoProcessoEsteira AcaoProcessoEsteira { get; }

        TipoAcaoProcessoEsteira AcaoRepProcessoEsteira { get; }

        TipoAcaoProcessoEsteira AcaoPenProcessoEsteira { get; }

        bool ValidaFase { get; }

        bool ValidaAlcada { get; }

        bool PermiteAprovacaoConsecutiva { get; }

        bool PermiteRetornoFluxo { get; }

        bool PermiteProcessamentoEmLote { get; }

        /// <summary>
        /// Typed as a string, so its time format is left to implementers.
        /// </summary>
        string HoraMaximaAprovacao { get; }
    }
}
