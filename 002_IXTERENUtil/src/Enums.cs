/// <summary>
/// Declares a global sort-order enum plus two two-value enums under IXTEREN.Util.
/// </summary>
public enum OrdemOrdenacao
{
    Ascendente,
    Descendente
}

namespace IXTEREN.Util
{
    public enum Financia
    {
        Sim,
        Nao
    }

    public enum TpJrSC
    {
        C_Simples,
        C_Composto
    }
}
