/*
 * Lists mobile carriers with display names; Outros is 0 and so the default, and Oi displays as OI.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoOperadora
    {
        [Description("Outros")]
        Outros = 0,
        [Description("Claro")]
        Claro = 1,
        [Description("Vivo")]
        Vivo = 2,
        [Description("TIM")]
        TIM = 3,
        [Description("OI")]
        Oi = 4,
        [Description("Nextel")]
        Nextel = 5,
    }
}
