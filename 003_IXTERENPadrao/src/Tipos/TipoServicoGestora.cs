/*
 * Lists the four margin services, 1 to 4, each with a Description equal to its name; 0 has no
 * member.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoServicoGestora
    {
        [Description("CONSULTA_MARGEM")]
        CONSULTA_MARGEM = 1,
        [Description("RESERVA_MARGEM")]
        RESERVA_MARGEM = 2,
        [Description("AVERBAR_MARGEM")]
        AVERBAR_MARGEM = 3,
        [Description("CANCELIQUID_MARGEM")]
        CANCELIQUID_MARGEM = 4
    }
}
