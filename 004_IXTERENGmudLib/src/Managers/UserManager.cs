/*
 * Checks for and creates local Windows users through PowerShell, and asks the operator for
 * passwords through IUserInputService as SecureString. A case-insensitive dictionary keyed by user
 * name caches passwords for the life of the instance. CreateUser stores the password it set, and
 * GetApplicationUserSecret prompts only when no entry exists, so an application user created first
 * is never prompted for later. Database passwords are not cached and are asked for on every call.
 */
using System.Management.Automation;
using System.Security;
using IXTEREN.Gmud.Lib.Interfaces;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Managers;

/// <summary>
/// Usuários locais do Windows (via PowerShell) e as senhas pedidas ao operador.
/// </summary>
public class UserManager
{
    private readonly ILogger<UserManager> _logger;
    private readonly AppSettings _appSettings;
    private readonly IUserInputService _userInputService;
    private readonly PowerShellManager _powerShellManager;
    /// <summary>Senha de cada usuário das aplicações, pedida uma só vez por execução.</summary>
    private readonly Dictionary<string, SecureString> _senhas = new(StringComparer.OrdinalIgnoreCase);

    public UserManager(ILogger<UserManager> logger, AppSettings appSettings, IUserInputService userInputService, PowerShellManager powerShellManager)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
        _userInputService = userInputService ?? throw new ArgumentNullException(nameof(userInputService));
        _powerShellManager = powerShellManager ?? throw new ArgumentNullException(nameof(powerShellManager));
    }

    public bool DoesUserExist(string userName)
    {
        // Any error from Get-LocalUser, such as an unknown name, makes the result false instead of
        // throwing.
        var results = _powerShellManager.ExecuteScript($"Get-LocalUser -Name '{userName}'", out var hadErrors, $"Consultar usuário {userName}");
        return !hadErrors && results.Count > 0;
    }

    /// <summary>
    /// Lança InvalidOperationException quando o PowerShell não cria o usuário.
    /// </summary>
    public void CreateUser(string userName, SecureString password)
    {
        using var ps = PowerShell.Create();
        // AddParameter passes the password as a SecureString object rather than as script text,
        // and the two switches are added without values.
        ps.AddCommand("New-LocalUser").AddParameter("Name", userName).AddParameter("Password", password)
            .AddParameter("PasswordNeverExpires").AddParameter("UserMayNotChangePassword");
        try
        {
            ps.Invoke();
        }
        catch (RuntimeException ex)
        {
            throw new InvalidOperationException($"Não foi possível criar o usuário '{userName}': {ex.Message}", ex);
        }

        // Non-terminating errors do not make Invoke throw, so HadErrors is checked separately and
        // the error records are joined into the message.
        if (ps.HadErrors)
        {
            throw new InvalidOperationException($"Não foi possível criar o usuário '{userName}': {string.Join("; ", ps.Streams.Error)}");
        }

        // The password is cached only after a successful creation, so a failed attempt leaves no
        // stored password.
        _senhas[userName] = password;
        _logger.LogInformation("Usuário '{Usuario}' criado com sucesso.", userName);
    }

    public SecureString GetApplicationUserSecret()
    {
        // A null user name is keyed as empty, because a null key would make the dictionary lookup
        // throw.
        var usuario = _appSettings.AmbienteAtual.UsuarioAplicacoes ?? string.Empty;
        if (!_senhas.TryGetValue(usuario, out var senha))
        {
            senha = _userInputService.GetMaskedInput($"Informe a senha do usuário das aplicações '{usuario}': ").ToSecureString();
            _senhas[usuario] = senha;
        }

        return senha;
    }

    public SecureString GetDBUserSecret() =>
        _userInputService.GetMaskedInput($"Informe a senha do usuário do banco '{_appSettings.AmbienteAtual.UsuarioDB}': ").ToSecureString();
}
