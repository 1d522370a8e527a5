using System.Text.Json.Serialization;
using IXTEREN.Gmud.Lib.Helpers;

namespace IXTEREN.Gmud.Lib.Models;

/// <summary>
/// Configurações do IXTEREN.GMUD (appsettings.json em AppSettingsHelper.DotnetToolDataFolder).
/// </summary>
public class AppSettings
{
    public Ambientes Ambientes { get; set; } = new();

    [JsonIgnore]
    public Ambiente AmbienteAtual => Ambientes.Atual;

    /// <summary>
    /// Endereço do webhook do relatório da GMUD; vazio usa o endereço padrão do WebhookService.
    /// </summary>
    public string WebhookUrl { get; set; }

    public string GetPath() => AppSettingsHelper.AppSettingsDotnetToolFullPath;
}
