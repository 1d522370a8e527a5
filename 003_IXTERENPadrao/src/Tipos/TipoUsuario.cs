/*
 * User types with uppercase labels. NaoDefinido has an empty label, value 5 has no member, and
 * Loja (6) shows as PONTO DE VENDA.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoUsuario
    {
        [Description("")]
        NaoDefinido = 0,
        [Description("MASTER")]
        Master = 1,
        [Description("MATRIZ")]
        Matriz = 2,
        [Description("PROMOTORA")]
        Promotora = 3,
        [Description("SUPERVISOR")]
        Supervisor = 4,
        [Description("PONTO DE VENDA")]
        Loja = 6,
        [Description("SINDICATO")]
        Sindicato = 7,
    }
}
