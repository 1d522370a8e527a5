/*
 * Margin status coded P, C or E; Pendente is 0, the default.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoStatusMargem
    {
        [DefaultValue("P")]
        Pendente = 0,
        [DefaultValue("C")]
        Concluido = 1,
        [DefaultValue("E")]
        Erro = 2
    }
}
