using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    /// <summary>
    /// DefaultValue holds a one-letter code. Ativo is "S" and Inativo is "N", so the codes do not
    /// follow the member names.
    /// </summary>
    public enum TipoSituacao
    {
        [DefaultValue("S")]
        [Description("Ativo")]
        Ativo = 0,

        [DefaultValue("N")]
        [Description("Inativo")]
        Inativo = 1,

        [DefaultValue("P")]
        [Description("Pendente")]
        Pendente = 2,

        [DefaultValue("T")]
        [Description("Todos")]
        Todos = 3,

        [DefaultValue("R")]
        [Description("Reativar")]
        Reativar = 4,

        [DefaultValue("B")]
        [Description("Bloqueado")]
        Bloqueado = 5,
    }
}
