/*
 * Lists Pix key kinds with display labels and uppercase codes; NaoDefinido alone has an empty
 * label and no code.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoChavePix
    {
        [Description("")]
        NaoDefinido = 0,
        [Description("CPF")]
        [DefaultValue("CPF")]
        CPF = 1,
        [Description("E-mail")]
        [DefaultValue("EMAIL")]
        EMAIL = 2,
        [Description("Telefone")]
        [DefaultValue("PHONE")]
        PHONE = 3,
    }
}
