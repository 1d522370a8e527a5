/*
 * Locates the tool's per-user settings file, appsettings.json, inside an IXTEREN.Gmud folder under
 * the current user's application data folder.
 */
using IXTEREN.Gmud.Lib.Managers;
using IXTEREN.Gmud.Lib.Services;
using IXTEREN.Token.Infraestrutura;
using Microsoft.Extensions.DependencyInjection;

namespace IXTEREN.Gmud.Lib.Helpers;

public static class AppSettingsHelper
{
    public static string DotnetToolDataFolder =>
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IXTEREN.Gmud");
    
    public static string AppSettingsDotnetToolFullPath =>
        Path.Combine(DotnetToolDataFolder, "appsettings.json");

    /// <summary>
    /// Assigns the path before checking, so callers get it even when the file does not exist.
    /// </summary>
    public static bool ExistsDotnetToolSettingsFile(out string path)
        => File.Exists(path = AppSettingsDotnetToolFullPath);
}
