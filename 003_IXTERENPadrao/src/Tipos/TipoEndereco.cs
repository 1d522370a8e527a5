/*
 * Address kinds start at 1, so default(TipoEndereco) is 0 and matches no member.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoEndereco
    {
        [Description("Residencial")]
        Residencial = 1,
        [Description("Comercial")]
        Comercial = 2,
        [Description("Cobranca")]
        Cobranca = 3
    }
}
