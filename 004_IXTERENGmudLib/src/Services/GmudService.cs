/*
 * Runs one installation. It picks the target environment from the options, validates the license
 * and sets the client from that environment's license. It then gets the package from an https URL,
 * a .zip file or a directory, and hands the extracted directory and detected product to the
 * package manager. The license check, the product check and the directory check each log and
 * return false. A missing environment name with several environments configured throws
 * ArgumentException.
 */
using IXTEREN.Clientes;
using IXTEREN.Gmud.Lib.Interfaces;
using IXTEREN.Gmud.Lib.Managers;
using IXTEREN.Gmud.Lib.Models;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Services;

public class GmudService : IInstallService
{
    private readonly AppSettings _appSettings;
    private readonly IUserInputService _userInputService;
    private readonly IDoctorService _doctorService;
    private readonly ILogger<GmudService> _logger;
    private readonly PackageManager _packageManager;
    private readonly Ambiente _ambiente;

    public GmudService(AppSettings appSettings, IUserInputService userInputService, IDoctorService doctorService, ILogger<GmudService> logger, PackageManager packageManager)
    {
        _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
        _userInputService = userInputService ?? throw new ArgumentNullException(nameof(userInputService));
        _doctorService = doctorService ?? throw new ArgumentNullException(nameof(doctorService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _packageManager = packageManager ?? throw new ArgumentNullException(nameof(packageManager));
        _ambiente = appSettings.AmbienteAtual;
    }

    public async Task<bool> InstallAsync(IGmudOptions installOptions)
    {
        // The options reach the package manager before any of its download, extract or install
        // calls below.
        _packageManager.SetInstallOptions(installOptions);

        // A given name that matches no environment does not fail here, because Ambientes falls
        // back to its first entry.
        if (!string.IsNullOrWhiteSpace(installOptions.Ambiente))
        {
            _appSettings.Ambientes.SetAmbienteAtual(installOptions.Ambiente);
        }
        else if (string.IsNullOrWhiteSpace(installOptions.Ambiente) && _appSettings.Ambientes.Count() > 1)
        {
            throw new ArgumentException("Parametro ambiente é obrigatório quando houverem multiplos ambientes configurados");
        }
        else
        {
            _appSettings.Ambientes.SetAmbienteAtual(_appSettings.Ambientes[0].Nome);
        }

        // This runs after the environment is selected, so AmbienteAtual.Licença below reads the
        // chosen environment.
        if (!_doctorService.ValidarLicenca(out var validarMsg))
        {
            _logger.LogWarning(validarMsg);
            return false;
        }

        Sigla.DefineCliente(_appSettings.AmbienteAtual.Licença);

        // The warning appears only when both flags are explicitly false; a null flag means it was
        // not given.
        if (installOptions.RecyclePool != null &&
            installOptions.RecyclePool == false &&
            installOptions.RestartPool != null &&
            installOptions.RestartPool == false)
        {
            _logger.LogWarning("As opções recyclePool e restartPool foram desabilitadas");
        }

        _logger.LogInformation("Cliente: {Cliente}", Sigla.Cliente);

        string dirExtracted;
        ProdutoIXTEREN? produto;

        if (installOptions.Path.StartsWith("https"))
        {
            (dirExtracted, produto) = await _packageManager.ValidateURLAndDownloadPackage(installOptions.Path, installOptions.SobrescreverDownload);
        }
        else if (installOptions.Path.EndsWith(".zip"))
        {
            (dirExtracted, produto) = _packageManager.ValidateZipFileAndExtractPackage(installOptions.Path);
        }
        else
        {
            (dirExtracted, produto) = _packageManager.ValidateDirectory(installOptions.Path);
        }

        // An unrecognised package stops the install before the directory check.
        if (produto is null)
        {
            _logger.LogError("Produto não identificado");
            return false;
        }

        if (!Directory.Exists(dirExtracted))
        {
            _logger.LogError("Diretorio '{Dir}' não existe", dirExtracted);
            return false;
        }

        // Only this final step's result decides success once all the checks above pass.
        return _packageManager.Install(dirExtracted, produto.Value);
    }
}
