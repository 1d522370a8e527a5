/*
 * Declares validation and scan operations; most report an int, ValidarLicenca returns error text
 * through out, and ValidarConfiguracaoAmbiente may replace the caller's AppSettingsConfigInfo via
 * ref.
 */
using IXTEREN.Gmud.Lib.Models;

namespace IXTEREN.Gmud.Lib.Services
{
    public interface IDoctorService
    {
        AppSettingsConfigInfo ValidarConfigBpoServicos(string path);
        int ValidarConfigIXTERENGmud(string path);
        void ValidarConfiguracaoAmbiente(Ambiente ambiente, ref AppSettingsConfigInfo appSettingsConfigInfo);
        int Escanear(string path = "");
        bool ValidarLicenca(out string error);
        int ConverterAppSettingsNovoFormato(string appSettingsPath);
        int ListarProdutosCliente();
    }
}
