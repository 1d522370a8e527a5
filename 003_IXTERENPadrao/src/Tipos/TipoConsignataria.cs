/*
 * Byte-backed enum separating Propria from Peak, with values 0 and 1.
 */
namespace IXTEREN.Padrao.Tipos
{
    public enum TipoConsignataria : byte
    {
        Propria = 0,
        Peak = 1
    }
}
