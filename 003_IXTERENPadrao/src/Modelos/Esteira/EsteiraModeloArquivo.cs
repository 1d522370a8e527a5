/*
 * Serializable file wrapper around an EsteiraModelo that adds layout, version, product, generation
 * time and source environment.
 */
using System;

namespace IXTEREN.Padrao.Modelos.Esteira
{
    [Serializable]
    public sealed class EsteiraModeloArquivo
    {
        public const string LAYOUT_PADRAO = "IXTEREN.ESTEIRA.MODELO";
        public const int VERSAO_INICIAL = 1;

        /// <summary>
        /// Layout starts empty and Versao starts at zero; nothing here assigns the two constants to
        /// them.
        /// </summary>
        public string Layout { get; set; } = string.Empty;
        public int Versao { get; set; }
        public string Produto { get; set; } = string.Empty;
        public DateTime GeradoEm { get; set; }
        public string AmbienteOrigem { get; set; }
        public EsteiraModelo Modelo { get; set; }
    }
}
