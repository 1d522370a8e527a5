using System.Security.AccessControl;
using IXTEREN.Gmud.Lib.Models;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Managers;

/// <summary>
/// Permissões de diretório (ACL do Windows) para o usuário das aplicações.
/// </summary>
public class DirectoryManager
{
    private readonly ILogger<DirectoryManager> _logger;
    private readonly AppSettings _appSettings;

    public DirectoryManager(ILogger<DirectoryManager> logger, AppSettings appSettings)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
    }

    /// <summary>
    /// Dá ao usuário das aplicações permissão de modificação, herdada por pastas e arquivos. Uma
    /// falha (ex.: fora do Windows) é registrada e o processo segue.
    /// </summary>
    public void AddDirectorySecurity(string path)
    {
        var usuario = _appSettings.AmbienteAtual.UsuarioAplicacoes;
        try
        {
            var directory = new DirectoryInfo(path);
            var security = directory.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(usuario, FileSystemRights.Modify,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            directory.SetAccessControl(security);
            _logger.LogInformation("Permissão de acesso ao diretório '{Path}' concedida ao usuário '{Usuario}'.", path, usuario);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Impossível definir permissão do usuário '{Usuario}' no diretório '{Path}': {Message}", usuario, path, ex.Message);
        }
    }
}
