/*
 * Default IConfigOptions whose every switch keeps its type default: false flags, null strings, and
 * a zero HSTS max age. DryRun is nullable and stays null when unset.
 */
namespace IXTEREN.Gmud.Lib.Models;

/// <summary>
/// Opções do verbo config quando nenhuma foi informada.
/// </summary>
public class ConfigOptions : IConfigOptions
{
    public bool Setup { get; set; }
    public bool CriarPool { get; set; }
    public bool InstalarPreRequisitos { get; set; }
    public string Ambiente { get; set; }
    /// <summary>
    /// Starts empty rather than null, so callers can enumerate it without a null check.
    /// </summary>
    public IEnumerable<string> Produtos { get; set; } = [];
    public bool SetEnvVars { get; set; }
    public bool ListEnvVars { get; set; }
    public bool RemoveEnvVars { get; set; }
    public bool RenewKeys { get; set; }
    public bool? DryRun { get; set; }
    public bool SecureServer { get; set; }
    public string IisSite { get; set; }
    public int HstsMaxAgeSeconds { get; set; }
    public bool SecureStatus { get; set; }
}
