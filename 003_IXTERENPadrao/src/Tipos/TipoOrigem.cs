/*
 * Lists origin levels 0 to 8, each with a DefaultValue string holding the same digit, so the
 * string and the integer give one code.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoOrigem
    {
        [DefaultValue("0")]
        NaoDefinido = 0,
        [DefaultValue("1")]
        Administrador = 1,
        [DefaultValue("2")]
        Matriz = 2,
        [DefaultValue("3")]
        Promotora = 3,
        [DefaultValue("4")]
        Gerente = 4,
        [DefaultValue("5")]
        Operador = 5,
        [DefaultValue("6")]
        Loja = 6,
        [DefaultValue("7")]
        Sindicato = 7,
        [DefaultValue("8")]
        Empregador = 8
    }
}
