/*
 * Serializable data holder for one activity of a pipeline model file: its number, texts, phase,
 * the routing fields for each outcome, validation flags and approval limits, with no behavior of
 * its own.
 */
using System;

namespace IXTEREN.Padrao.Modelos.Esteira
{
    [Serializable]
    public sealed class EsteiraAtividadeArquivo
    {
        public int NumeroAtividade { get; set; }
        /// <summary>
        /// Only Descricao starts as an empty string; every other string here starts null, and each
        /// number and flag starts at zero or false.
        /// </summary>
        public string Descricao { get; set; } = string.Empty;
        public string DescricaoExterna { get; set; }
        public bool OcultaUsuarioExterno { get; set; }
        public int Fase { get; set; }
        public string Processo { get; set; }
        public string Acao { get; set; }
        public string SituacaoApr { get; set; }
        public string AtividadeApr { get; set; }
        public string AtividadeAprf { get; set; }
        public string SituacaoPen { get; set; }
        public string AtividadePen { get; set; }
        public string AcaoPen { get; set; }
        public string SituacaoRep { get; set; }
        public string AtividadeRep { get; set; }
        public string AcaoRep { get; set; }
        public bool ValidaFase { get; set; }
        public bool ValidaAlcada { get; set; }
        public bool PermiteAprovacaoConsecutiva { get; set; }
        public bool PermiteRetornoFluxo { get; set; }
        public bool PermiteProcessamentoEmLote { get; set; }
        public string HoraMaximaAprovacao { get; set; }
        public string ScriptAprovacao { get; set; }
    }
}
