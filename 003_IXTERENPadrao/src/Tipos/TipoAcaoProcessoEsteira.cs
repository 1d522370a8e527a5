/*
 * Lists the three Esteira process actions with one-letter codes; SeguirEsteira is coded A, not S.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoAcaoProcessoEsteira
    {
        [Description("FinalizarEsteira")]
        [DefaultValue("F")]
        FinalizarEsteira = 0,
        [Description("SeguirEsteira")]
        [DefaultValue("A")]
        SeguirEsteira = 1,
        [Description("PararEsteira")]
        [DefaultValue("P")]
        PararEsteira = 2,
    }
}
