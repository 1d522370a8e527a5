/*
 * Exposes read-only settings: four directory paths, an optional product number and two log
 * settings held as strings.
 */
namespace IXTEREN.Gmud.Lib.Models
{
    public interface IAppSettings
    {
        string DiretorioUdls { get; }

        string DiretorioProcessamentoArquivos { get; }

        string DiretorioLog { get; }

        string DiretorioLogProcessamento { get; }

        /// <summary>
        /// Nullable, so an absent product is distinct from zero.
        /// </summary>
        int? Produto { get; }

        string GravaLog { get; }

        string GravaLogProcessamento { get; }
    }
}
