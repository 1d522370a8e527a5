/*
 * Maps internal, external and all access to the letters I, E and T.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoAcessoUsuario
    {
        [DefaultValue("I")]
        Interno = 0,

        [DefaultValue("E")]
        Externo = 1,

        [DefaultValue("T")]
        Todos = 2
    }
}
