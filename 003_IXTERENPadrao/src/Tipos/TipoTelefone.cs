/*
 * Phone kinds 1 to 5 whose DefaultValue and Description both equal the member name, so either
 * attribute yields the same text; 0 matches no member.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoTelefone
    {
        [DefaultValue("Residencial")]
        [Description("Residencial")]
        Residencial = 1,
        [DefaultValue("Comercial")]
        [Description("Comercial")]
        Comercial = 2,
        [DefaultValue("Celular")]
        [Description("Celular")]
        Celular = 3,
        [DefaultValue("Recado")]
        [Description("Recado")]
        Recado = 4,
        [DefaultValue("Referencia")]
        [Description("Referencia")]
        Referencia = 5,
    }
}
