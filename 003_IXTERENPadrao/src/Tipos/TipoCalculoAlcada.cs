/*
 * Chooses financed or net value as the basis, coded F or L.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoCalculoAlcada
    {
        [DefaultValue("F")]
        ValorFinanciado = 0,
        [DefaultValue("L")]
        ValorLiquido = 1
    }
}
