/*
 * Property bag for IAppSettings with no logic. Produto is an int?, so a missing value stays null
 * instead of zero, and both GravaLog flags are kept as text.
 */
namespace IXTEREN.Gmud.Lib.Models;

/// <summary>
/// Configurações lidas do appsettings.json do BPO Serviços (IDoctorService.ValidarConfigBpoServicos).
/// </summary>
public class AppSettingsConfigInfo : IAppSettings
{
    public string DiretorioUdls { get; set; }
    public string DiretorioProcessamentoArquivos { get; set; }
    public string DiretorioLog { get; set; }
    public string DiretorioLogProcessamento { get; set; }
    public int? Produto { get; set; }
    public string GravaLog { get; set; }
    public string GravaLogProcessamento { get; set; }
}
