/*
 * Read-only settings contract exposing DiretorioUdls, DiretorioGED and Ambiente as strings and
 * Produto as an int.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IAppSettings
    {
        string DiretorioUdls { get; }
        string DiretorioGED { get; }
        string Ambiente { get; }
        int Produto { get; }
    }
}
