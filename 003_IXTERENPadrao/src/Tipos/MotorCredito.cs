/*
 * Lists the credit engines as integers 0 to 4, each tagged with a DefaultValue string equal to its
 * own number.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum MotorCredito
    {
        [DefaultValue("0")]
        Nao_Definido = 0,
        [DefaultValue("1")]
        Paulista = 1,
        [DefaultValue("2")]
        Vulkan = 2,
        [DefaultValue("3")]
        HeadInvest = 3,
        [DefaultValue("4")]
        Solvera = 4
    }
}
