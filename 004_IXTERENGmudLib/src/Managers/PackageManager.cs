/*
 * Turns a delivered build package into an extracted folder plus a product value, and then installs
 * that folder into the product's directory for the current environment. A package can arrive as a
 * URL, a local zip or an already extracted directory. PathValidator parses names from it,
 * GetProductType maps a name to the product enum, and the zip is extracted under the deliveries
 * directory. ValidateProductPackage then checks the version info of the product's executable or
 * assembly. Install and OldInstall read _installOptions, so SetInstallOptions must be called
 * first. They stop the pool and service, optionally zip a backup, copy with MS Deploy or Robocopy,
 * restore the backup on failure, restart, and finally run the SQL resources utility.
 */
using IXTEREN.Clientes;
using IXTEREN.Gmud.Lib.Helpers;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Gmud.Lib.Validators;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using System.IO.Compression;

namespace IXTEREN.Gmud.Lib.Managers
{
	/// <summary>
	/// Gerencia pacote de Build.
	/// </summary>
	public class PackageManager
	{
		/// <summary>
		/// Configurações de ambiente
		/// </summary>
		private readonly AppSettings _appSettings;
		/// <summary>
		/// Gerenciador de Log
		/// </summary> 
		private readonly ILogger<PackageManager> _logger;
		/// <summary>
		/// Gerenciador de Download
		/// </summary>
		private readonly DownloadManager _downloadManager;
		/// <summary>
		/// Gerenciador de ambiente do IIS
		/// </summary>
		private readonly IisManager _iisManager;
		/// <summary>
		/// Gerenciador de ambiente do Powershell
		/// </summary>
		private readonly PowerShellManager _powershellManager;
		/// <summary>
		/// Gerenciador deploy de pacotes usando o publish profile do MS Deploy
		/// </summary>
		private readonly MsDeployManager _msDeployManager;
		/// <summary>
		/// Null until SetInstallOptions assigns it. Install, OldInstall, HandleDryRun,
		/// ShouldRestartPool and ShouldBackupBeforeInstall read it directly. GetProductType also
		/// reads it when more than one back-office variant matches the client.
		/// </summary>
		private IGmudOptions _installOptions;

		/// <summary>
		/// Construtor Padrão injetado
		/// </summary>
		/// <param name="logger">log de eventos</param>
		/// <param name="appSettings">Configurações do ambiente</param>
		/// <param name="downloadManager">gerenciador de download de arquivos</param>
		/// <param name="iisManager">gerenciador de IIS</param>
		/// <param name="powerShellManager">gerenciador do powershell</param>
		/// <param name="msDeployManager">gerenciador de deploy ms deploy</param>
		/// <exception cref="ArgumentNullException"></exception>
		public PackageManager(
			ILogger<PackageManager> logger,
			AppSettings appSettings,
			DownloadManager downloadManager,
			IisManager iisManager,
			PowerShellManager powerShellManager,
			MsDeployManager msDeployManager)
		{
			// Each dependency except msDeployManager is checked for null here; msDeployManager is
			// stored as given.
			_appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_downloadManager = downloadManager ?? throw new ArgumentNullException(nameof(downloadManager));
			_iisManager = iisManager ?? throw new ArgumentNullException(nameof(iisManager));
			_powershellManager = powerShellManager ?? throw new ArgumentNullException(nameof(powerShellManager));
			_msDeployManager = msDeployManager;
		}

		/// <summary>
		/// Recebe a URL , valida e realiza o download , extrai o pacote para o diretório aproveitando assim o processo de extração e validação
		/// </summary>
		/// <param name="url">Url do Pacote</param>
		/// <param name="overwrite"></param>
		/// <returns>Diretório do pacote extraido do ZIP</returns>
		/// <exception cref="InvalidDataException">Caso a URL seja inválida</exception>
		/// <exception cref="InvalidDataException">Caso o pacote seja inválido</exception>
		public async Task<(string packagePath, ProdutoIXTEREN? packageProduto)> ValidateURLAndDownloadPackage(string url, bool? overwrite = true)
		{
			// ValidateUrl yields the client, product name, version and branch that are used below
			// to build every file and folder name. A URL it rejects is logged and raised as
			// InvalidDataException.
			if (!PathValidator.ValidateUrl(url, out var clientName, out var productName, out string clientVersion, out string branch))
			{
				_logger.LogError("URL é inválida {Url}.", url);
				throw new InvalidDataException("URL é inválida " + url + ".");
			}
			// Can be null for an unknown name, and can throw MsgWarningException when several
			// back-office variants apply and no option picks one.
			var productType = GetProductType(productName);

			// REST and SOAP API packages are exempt from the client match below.
			bool isApiProduct = productType is ProdutoIXTEREN.BPORestApi or ProdutoIXTEREN.BPOSoapApi;

			Sigla.Clientes? clientePacote = null;
			// The client name must parse, and it must equal Sigla.Cliente unless the product is an
			// API. For example, an API package whose URL names another client passes, while a
			// non-API package with that URL is rejected.
			if (!SiglaExtensions.TryParseCliente(clientName, out clientePacote) || (clientePacote != Sigla.Cliente && !isApiProduct))
			{
				_logger.LogError("URL utilizada não permitida para esse cliente");
				_logger.LogDebug("SiglaCliente {Sigla} != ClientePacote {ClientName}",
					Sigla.Cliente.ToString(),
					clientName
				);
				throw new InvalidDataException("URL utilizada não permitida para esse cliente");
			}
			// For product "WebApp", client "ABC", version "1.2.3" and branch "main", this gives
			// zip "WebApp-1.2.3-main.zip" and extract folder "WebApp-1.2.3-main". The zip is
			// expected to contain the subfolder "WebApp-ABC-v1.2.3-main".
			var extractSubFolderFileName = $"{productName}-{clientName}-v{clientVersion}-{branch}";
			var extractFileName = $"{productName}-{clientVersion}-{branch}.zip";
			var zipFilePath = Path.Combine(_appSettings.AmbienteAtual.DiretorioGMUD_Entregas, extractFileName);
			var extractPath = Path.Combine(_appSettings.AmbienteAtual.DiretorioGMUD_Entregas, $"{productName}-{clientVersion}-{branch}");
			var extractedSubFolderName = Path.Combine(extractPath, extractSubFolderFileName);

			// The deliveries directory is created up front so the download has a place to write
			// the zip.
			if (!Directory.Exists(_appSettings.AmbienteAtual.DiretorioGMUD_Entregas))
			{
				Directory.CreateDirectory(_appSettings.AmbienteAtual.DiretorioGMUD_Entregas);
			}

			// The download is skipped only when overwrite is explicitly false and the zip already
			// exists; a null overwrite downloads again. The cached path is returned without
			// checking the subfolder or validating the package.
			if (File.Exists(zipFilePath) && overwrite.HasValue && !overwrite.Value)
			{
				_logger.LogInformation("Arquivo já baixado. Pulando download e extração");
				return (extractedSubFolderName, productType);
			}

			try
			{
				// A failed download is logged with its URL and rethrown unchanged, so nothing is
				// extracted.
				await _downloadManager.DownloadFileAsync(url, zipFilePath);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Erro durante download do arquivo '{Url}' : {Message}", url, ex.Message);
				throw;
			}
			_logger.LogInformation("Inicio extração do arquivo");
			_logger.LogDebug("ZipFilePath: {ZipFilePath} - ExtractPath: {ExtractPath}", zipFilePath, extractPath);
			// The overwrite flag replaces files left by an earlier extraction of the same name.
			// Files that the new zip lacks stay in place.
			ZipFile.ExtractToDirectory(zipFilePath, extractPath, true);
			_logger.LogInformation("Fim extração do arquivo");
			// The zip must contain the client/version/branch subfolder computed above, otherwise
			// the package is rejected.
			if (!Directory.Exists(extractedSubFolderName))
			{
				_logger.LogDebug("ExtractedSubFolderName: {ExtractedSubFolderName}", extractedSubFolderName);
				throw new InvalidDataException("ZIP descompactado não possui subdiretório na estrutura esperada.");
			}
			// The product file's name and version inside the extracted subfolder must match the
			// URL before the path is returned.
			if (!ValidateProductPackage(productType, extractedSubFolderName, clientVersion))
			{
				throw new InvalidDataException("Pacote descompactado é inválido.");
			}
			return (extractedSubFolderName, productType);
		}

		/// <summary>
		/// Faz a validação do diretório, e resgata o tipo do produto a partir do nome do diretório
		/// </summary>
		/// <param name="path">diretório do pacote extraído</param>
		/// <returns>Tupla com: Caminho do Pacote e Opcionalmente o produto</returns>
		/// <exception cref="InvalidDataException">Caso o diretório seja inválido</exception>
		public (string packagePath, ProdutoIXTEREN? packageProduto) ValidateDirectory(string path)
		{
			_logger.LogDebug("Path: {Path}", path);
			// Trailing separators are trimmed so that GetFileName returns the last folder name
			// instead of an empty string. For example, "C:\x\WebApp-ABC-v1-main\" gives
			// "WebApp-ABC-v1-main".
			string lastDir = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar));
			// Only the folder name is checked here. Nothing is extracted and no product file is
			// read, so the product can still come back null.
			if (!PathValidator.ValidateDirectory(lastDir, out var clientName, out var solutionName, out string clientVersion, out string branch))
			{
				_logger.LogError("Diretório inválido {Path}.", path);
				throw new InvalidDataException("Diretório inválido " + path + ".");
			}
			ProdutoIXTEREN? productType = GetProductType(solutionName);

			_logger.LogDebug("Dir: {LastDir} | ClientName: {ClientName} | SolutionName: {SolutionName} | Version: {Version} | Branch: {Branch} | Produto: {Produto}", lastDir, clientName, solutionName, clientVersion, branch, productType?.ToString());
			// The path is returned as given, not normalized.
			return (path, productType);
		}

		/// <summary>
		/// Faz a validação do arquivo zip, extrai o pacote para o diretório e resgata o tipo do produto a partir do nome do arquivo
		/// </summary>
		/// <param name="path">path do pacote .zip</param>
		/// <returns>Tupla com: Caminho do Pacote e Opcionalmente o produto</returns>
		/// <exception cref="InvalidDataException">Caso o zip seja inválido</exception>
		public (string packagePath, ProdutoIXTEREN? packageProduto) ValidateZipFileAndExtractPackage(string path)
		{
			// ValidateFile yields no client name, so the expected subfolder at the next step uses
			// the current environment's SiglaCliente instead.
			if (!PathValidator.ValidateFile(path, out var fileName, out string version, out string branch))
			{
				_logger.LogError("Arquivo inválido {Arquivo}.", path);
				throw new InvalidDataException("Arquivo inválido " + path + ".");
			}
			ProdutoIXTEREN? productType = GetProductType(fileName);
			var extractSubFolderFileName = $"{fileName}-{_appSettings.AmbienteAtual.SiglaCliente}-v{version}-{branch}";
			var extractFileName = $"{fileName}-{version}-{branch}.zip";
			var zipFilePath = Path.Combine(_appSettings.AmbienteAtual.DiretorioGMUD_Entregas, extractFileName);

			var extractPath = Path.Combine(_appSettings.AmbienteAtual.DiretorioGMUD_Entregas, $"{fileName}-{version}-{branch}");
			var extractedSubFolderName = Path.Combine(extractPath, extractSubFolderFileName);
			_logger.LogDebug("ZipFilePath: {ZipFilePath} - ExtractPath: {ExtractPath}", path, extractPath);
			// The given archive is extracted under the deliveries directory, overwriting earlier files.
			ZipFile.ExtractToDirectory(path, extractPath, true);
			_logger.LogInformation("Fim extração do arquivo");
			// As with a downloaded package, the archive must contain the expected
			// client/version/branch subfolder.
			if (!Directory.Exists(extractedSubFolderName))
			{
				_logger.LogDebug("ExtractedSubFolderName: {ExtractedSubFolderName}", extractedSubFolderName);
				throw new InvalidDataException("ZIP descompactado não possui subdiretório na estrutura esperada.");
			}
			// The version passed here is the one parsed from the zip file name.
			if (!ValidateProductPackage(productType, extractedSubFolderName, version))
			{
				throw new InvalidDataException("Pacote descompactado inválido.");
			}
			return (extractedSubFolderName, productType);
		}

		/// <summary>
		/// Set install options before calling Install()
		/// </summary>
		/// <param name="installOptions">install options</param>
		internal void SetInstallOptions(IGmudOptions installOptions)
		{
			// Must run before Install or OldInstall, which read these options without checking
			// them first.
			ArgumentNullException.ThrowIfNull(installOptions, nameof(installOptions));
			_installOptions = installOptions;
		}

		/// <summary>
		/// Performs the same steps as Install inline. The difference is in failure handling: errors
		/// are rethrown, except when an InvalidOperationException is followed by a successful
		/// backup restore, which returns false. A finally block restarts the pool and service on
		/// every exit path.
		/// </summary>
		[Obsolete("Método refatorado, será removido assim que o método refatorado seja homologado")]
		internal bool OldInstall(string path, ProdutoIXTEREN produto)
		{
			// Both separator kinds are trimmed so that paths ending in "/" or "\" both give the
			// last folder name.
			string lastDir = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));

			// The directory info dictionary is filled even on failure and is logged to help
			// diagnose the name.
			if (!PathValidator.ValidateDirectory(lastDir, out Dictionary<string, string> directoryInfoValue))
			{
				_logger.LogError("Formato do diretório do pacote é inválido.");
				_logger.LogDebug("Path {0}", lastDir);
				LogInformacoesPacote(directoryInfoValue, LogLevel.Debug);
				return false;
			}

			string productPool = GetProductPool(produto);
			var productPath = GetProductPath(produto);
			FileVersionInfo productInfo = null;

			// Dry run logs what would be installed and returns false before anything is stopped or
			// copied.
			if (_installOptions.DryRun.HasValue && _installOptions.DryRun.Value)
			{
				LogInformacoesPacote(directoryInfoValue, LogLevel.Debug);
				_logger.LogInformation("Ambiente: {Ambiente}", _appSettings.AmbienteAtual.Nome);
				_logger.LogInformation("Produto: {Produto}", produto.ToString());
				_logger.LogInformation("IisPool: {IisPool}", productPool);
				_logger.LogInformation("DiretorioApp: {DiretorioApp}", productPath);
				_logger.LogInformation("Foi escolhida a opção DryRun a instalação não será realizada.");
				return false;
			}

			_logger.LogInformation("Inicio instalação do produto {Produto}", produto.ToDescription());

			// GetProductPath returns null when the directory is unconfigured or missing, which
			// stops the install here.
			if (string.IsNullOrWhiteSpace(productPath))
			{
				_logger.LogError("Impossível seguir com a instalação. Favor ajustar arquivo {AppSettings}", _appSettings.GetPath());
				return false;
			}

			// Counts as a new install when the product folder has no files at its top level.
			// Subfolders are not counted, since EnumerateFiles does not recurse.
			bool isNewInstall = !Directory.EnumerateFiles(productPath).Any();
			string fullpath = null;
			if (!isNewInstall)
			{
				// The installed executable or assembly is located only for an existing install; it
				// supplies the version used in the backup name.
				fullpath = GetProductFullPath(produto);
			}

			string solutionName = produto.ToDefaultValue();
			// The pool is restarted only when the option is on and the product's default name
			// contains WEBAPP or WEBAPI, compared in upper case.
			bool shouldRestartPool = _installOptions.RestartPool.HasValue && _installOptions.RestartPool.Value && (solutionName.ToUpper().Contains("WEBAPP") || solutionName.ToUpper().Contains("WEBAPI"));
			// A new install has nothing to back up, so backup needs both the option and existing
			// files.
			bool shouldBackup = _installOptions.Backup.HasValue && _installOptions.Backup.Value && !isNewInstall;
			// Only the back-office services product stops and starts the Windows service named in
			// the environment settings.
			bool shouldRestartService = produto == ProdutoIXTEREN.BpoServicos;

			try
			{
				if (shouldRestartPool && !string.IsNullOrEmpty(productPool))
				{
					_logger.LogInformation("Parando pool {Pool}", productPool);
					_iisManager.StopPool(productPool);
				}

				if (shouldRestartService)
				{
					_powershellManager.StopService(_appSettings.AmbienteAtual.NomeBpoServicos);
				}

				string destinationBackupFile = string.Empty;

				if (shouldBackup)
				{
					productInfo = GetDllProductInfo(fullpath);
					_logger.LogInformation("Realizando backup do diretório atual {ProductPath}", productPath);
					_logger.LogInformation("Versão atual {CurrentVersion}", productInfo?.FileVersion);

					// The backup name is the product default value, a dash, the installed file
					// version, an underscore, and the local time as yyyyMMdd_HHmmss, followed by
					// .zip. If the version is unknown, nothing appears between the dash and the
					// underscore.
					destinationBackupFile = Path.Combine(_appSettings.AmbienteAtual.DiretorioGMUD_Backup, produto.ToDefaultValue() + "-" + productInfo?.FileVersion + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip");

					if (!Directory.Exists(_appSettings.AmbienteAtual.DiretorioGMUD_Backup))
					{
						Directory.CreateDirectory(_appSettings.AmbienteAtual.DiretorioGMUD_Backup);
					}

					ZipHelper.CreateZipFromDirectory(productPath, destinationBackupFile);
					_logger.LogInformation("Backup realizado em: '{Destination}'", destinationBackupFile);
				}

				_logger.LogInformation("Inicio cópia arquivos");

				// Ensure checking MsDeploy availability first
				try
				{
					// If MS Deploy is not available, Robocopy is used directly. If it is
					// available, MS Deploy is tried first.
					if (!MsDeployManager.IsAvailable())
					{
						// MS Deploy não configurado, usa RoboCopy
						RobocopyHelper.Run(path, productPath, RobocopyHelper.GetRobocopyOptions(produto, isNewInstall, path, false), _logger);
					}
					else
					{
						// MS Deploy configurado, tenta usar
						try
						{
							// Only an InvalidOperationException from MS Deploy falls back to
							// Robocopy. Any other exception goes to the outer catch below and is
							// rethrown.
							_msDeployManager.Run(produto, path, productPath, isNewInstall);
						}
						catch (InvalidOperationException ex)
						{
							// MS Deploy falhou, fallback para RoboCopy
							_logger.LogError(ex, "Não foi possível realizar a GMUD através do MS Deploy, tentando modo padrão");
							RobocopyHelper.Run(path, productPath, RobocopyHelper.GetRobocopyOptions(produto, isNewInstall, path, false), _logger);
						}
					}
				}
				catch (InvalidOperationException ex)
				{
					// Reached when Robocopy, direct or as fallback, throws
					// InvalidOperationException; the backup, if one exists, is then restored.
					_logger.LogError(ex, "Erro durante deploy");

					// Without a backup, the error is rethrown. The outer catch logs it again, and
					// finally restarts the pool and service.
					if (!shouldBackup)
					{
						_logger.LogWarning("Backup não realizado, não sera possivel voltar a versão antiga. Necessária intervenção manual!");
						throw;
					}
					try
					{
						_logger.LogInformation("Tentando voltar arquivo de backup");
						_logger.LogInformation("Extraindo backup {BackupFile}", destinationBackupFile);
						// Into a fresh folder, so the restore copies the backup alone and not the package's files.
						var tempPath = Directory.CreateTempSubdirectory().FullName;
						// The backup zip is extracted into the empty temp folder so that only
						// backed-up files are copied back.
						ZipFile.ExtractToDirectory(destinationBackupFile, tempPath);
						_logger.LogInformation("Inicio cópia versão {Version}", productInfo?.FileVersion);
						// The last argument true asks GetRobocopyOptions for restore options
						// instead of deploy options.
						RobocopyHelper.Run(tempPath, productPath, RobocopyHelper.GetRobocopyOptions(produto, isNewInstall, tempPath, true), _logger);
						// The temp folder is deleted only when extraction and copy both succeed; a
						// failure goes to the catch and leaves it.
						Directory.Delete(tempPath, true);
					}
					catch (Exception restoreEx)
					{
						_logger.LogError(restoreEx, "Não foi possível voltar a versão antiga. Necessária intervenção manual!");
						throw;
					}
					_logger.LogWarning("Backup restaurado, necessária deploy manual!");
					// After a restore the method returns false. The finally block still restarts
					// the pool and service, and the SQL utility is skipped.
					return false;
				}
				catch (Exception ex)
				{
					_logger.LogError(ex, "Erro durante deploy {Message}", ex.Message);
					throw;
				}

				_logger.LogInformation("Termino cópia arquivos");
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Erro durante GMUD do produto {Produto}: {Message}", produto.ToString(), ex.Message);
				throw;
			}
			finally
			{
				// Runs on success, on return false and on a rethrow, so a stopped pool or service
				// is always started again.
				if (shouldRestartPool)
				{
					_iisManager.StartPool(productPool);
				}
				if (shouldRestartService)
				{
					_powershellManager.StartService(_appSettings.AmbienteAtual.NomeBpoServicos);
				}
			}

			bool isWebApp = solutionName.ToUpper().Contains("WEBAPP");

			// Runs only after a successful copy; errors from the utility are logged inside it and
			// do not fail the install.
			ExecutarUtilitarioRecursosSQL(produto, isWebApp);
			_logger.LogInformation("Fim da GMUD do produto {Produto} para o ambiente {Ambiente}.", produto, _appSettings.AmbienteAtual.Nome ?? "indefinido");

			return true;
		}

		/// <summary>
		/// Returns true only when validation, the copy and everything after it succeed. Dry run, a
		/// bad folder name, a missing product directory or a failed copy return false. Exceptions
		/// raised before the copy, such as from stopping the pool or from the backup, still
		/// propagate.
		/// </summary>
		internal bool Install(string path, ProdutoIXTEREN produto)
		{
			// The package folder name must follow the expected pattern; the parsed parts are used
			// only for logging.
			if (!ValidatePackageDirectory(path, out var directoryInfoValue))
			{
				return false;
			}

			string productPool = GetProductPool(produto);
			var productPath = GetProductPath(produto);

			// A true result means dry run: everything is logged and nothing is changed.
			if (HandleDryRun(produto, productPool, productPath, directoryInfoValue))
			{
				return false;
			}

			if (string.IsNullOrWhiteSpace(productPath))
			{
				_logger.LogError("Impossível seguir com a instalação, diretório do produto {Produto} não encontrado. Favor ajustar arquivo {AppSettings}", produto.ToDefaultValue(), _appSettings.GetPath());
				return false;
			}

			_logger.LogInformation("Inicio instalação do produto {Produto}", produto.ToDescription());

			// Only top-level files are counted; a folder that holds only subdirectories counts as
			// new.
			bool isNewInstall = !Directory.EnumerateFiles(productPath).Any();
			// Left null for a new install, since there is no installed file to read.
			string fullpath = !isNewInstall ? GetProductFullPath(produto) : null;

			string solutionName = produto.ToDefaultValue();
			bool shouldRestartPool = ShouldRestartPool(solutionName);
			bool shouldBackup = ShouldBackupBeforeInstall(isNewInstall);
			bool shouldRestartService = produto == ProdutoIXTEREN.BpoServicos;

			// The version is read before services stop. If fullpath is null, File.Exists returns
			// false, so GetDllProductInfo logs an error and yields null.
			var productInfo = isNewInstall ? null : GetDllProductInfo(fullpath);
			string destinationBackupFile = string.Empty;

			// Manage services and pools before deployment
			ManageServicesBeforeInstall(shouldRestartPool, shouldRestartService, productPool);

			// Perform backup if needed
			try
			{
				// PerformBackup returns the zip path. ExecuteDeployment later treats an empty path
				// as meaning no backup exists.
				if (shouldBackup)
				{
					destinationBackupFile = PerformBackup(produto, productPath, productInfo);
				}
			}
			catch
			{
				// A failed backup starts the pool and the service again before it is thrown
				ManageServicesAfterInstall(shouldRestartPool, shouldRestartService, productPool);
				// The backup failure propagates after the pool and service are started again, and
				// no copy is attempted.
				throw;
			}

			// Perform deployment/copy operation
			var deploymentSuccess = ExecuteDeployment(path, produto, productPath, isNewInstall, destinationBackupFile, productInfo);

			// Manage services and pools after deployment
			ManageServicesAfterInstall(shouldRestartPool, shouldRestartService, productPool);

			// The pool and service are already running again at this point; a failed copy skips
			// the SQL utility.
			if (!deploymentSuccess)
			{
				return false;
			}

			// WEBAPP, compared in upper case, decides whether access rules and routine parameters
			// are also synced.
			bool isWebApp = solutionName.ToUpper().Contains("WEBAPP");

			ExecutarUtilitarioRecursosSQL(produto, isWebApp);
			_logger.LogInformation("Fim da GMUD do produto {Produto} para o ambiente {Ambiente}.", produto, _appSettings.AmbienteAtual.Nome ?? "indefinido");

			return true;
		}

		// Extracted methods for Install method refactoring
		private bool ValidatePackageDirectory(string path, out Dictionary<string, string> directoryInfoValue)
		{
			// Both separator kinds are trimmed, so a trailing "/" or "\" does not leave an empty
			// name.
			string lastDir = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));

			// directoryInfoValue is filled even when validation fails, and it is logged at debug
			// level for diagnosis.
			if (!PathValidator.ValidateDirectory(lastDir, out directoryInfoValue))
			{
				_logger.LogError("Formato do diretório do pacote é inválido.");
				_logger.LogDebug("Path {0}", lastDir);
				LogInformacoesPacote(directoryInfoValue, LogLevel.Debug);
				return false;
			}

			return true;
		}

		/// <summary>
		/// True means the caller must stop without installing. It reads _installOptions, so options
		/// must already be set.
		/// </summary>
		private bool HandleDryRun(ProdutoIXTEREN produto, string productPool, string productPath, Dictionary<string, string> directoryInfoValue)
		{
			if (_installOptions.DryRun.HasValue && _installOptions.DryRun.Value)
			{
				LogInformacoesPacote(directoryInfoValue, LogLevel.Debug);
				_logger.LogInformation("Ambiente: {Ambiente}", _appSettings.AmbienteAtual.Nome);
				_logger.LogInformation("Produto: {Produto}", produto.ToString());
				_logger.LogInformation("IisPool: {IisPool}", productPool);
				_logger.LogInformation("DiretorioApp: {DiretorioApp}", productPath);
				_logger.LogInformation("Foi escolhida a opção DryRun a instalação não será realizada.");
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only when the RestartPool option is set to true and the product's default name
		/// contains WEBAPP or WEBAPI.
		/// </summary>
		private bool ShouldRestartPool(string solutionName)
		{
			return _installOptions.RestartPool.HasValue && _installOptions.RestartPool.Value &&
				   (solutionName.ToUpper().Contains("WEBAPP") || solutionName.ToUpper().Contains("WEBAPI"));
		}

		/// <summary>
		/// A null Backup option counts as false, and a new install never gets a backup.
		/// </summary>
		private bool ShouldBackupBeforeInstall(bool isNewInstall)
		{
			return _installOptions.Backup.HasValue && _installOptions.Backup.Value && !isNewInstall;
		}

		/// <summary>
		/// The pool is stopped only when it should restart and a pool name is configured for the
		/// product.
		/// </summary>
		private void ManageServicesBeforeInstall(bool shouldRestartPool, bool shouldRestartService, string productPool)
		{
			if (shouldRestartPool && !string.IsNullOrEmpty(productPool))
			{
				_logger.LogInformation("Parando pool {Pool}", productPool);
				_iisManager.StopPool(productPool);
			}

			if (shouldRestartService)
			{
				_powershellManager.StopService(_appSettings.AmbienteAtual.NomeBpoServicos);
			}
		}

		/// <summary>
		/// Mirrors ManageServicesBeforeInstall with the same conditions, so only what was stopped
		/// is started again.
		/// </summary>
		private void ManageServicesAfterInstall(bool shouldRestartPool, bool shouldRestartService, string productPool)
		{
			if (shouldRestartPool && !string.IsNullOrEmpty(productPool))
			{
				_iisManager.StartPool(productPool);
			}
			if (shouldRestartService)
			{
				_powershellManager.StartService(_appSettings.AmbienteAtual.NomeBpoServicos);
			}
		}

		/// <summary>
		/// Zips the current product directory into the backup directory, creating that directory if
		/// needed, and returns the zip path.
		/// </summary>
		private string PerformBackup(ProdutoIXTEREN produto, string productPath, FileVersionInfo productInfo)
		{
			_logger.LogInformation("Realizando backup do diretório atual {ProductPath}", productPath);
			_logger.LogInformation("Versão atual {CurrentVersion}", productInfo?.FileVersion);

			// Same name layout as OldInstall: default value, dash, file version, underscore, local
			// timestamp, .zip.
			var destinationBackupFile = Path.Combine(_appSettings.AmbienteAtual.DiretorioGMUD_Backup, $"{produto.ToDefaultValue()}-{productInfo?.FileVersion}_{DateTime.Now:yyyyMMdd_HHmmss}.zip");

			if (!Directory.Exists(_appSettings.AmbienteAtual.DiretorioGMUD_Backup))
			{
				Directory.CreateDirectory(_appSettings.AmbienteAtual.DiretorioGMUD_Backup);
			}

			// Any failure here propagates to Install, which restarts services and rethrows.
			ZipHelper.CreateZipFromDirectory(productPath, destinationBackupFile);
			_logger.LogInformation("Backup realizado em: '{Destination}'", destinationBackupFile);

			return destinationBackupFile;
		}

		/// <summary>
		/// Every exception from the copy is caught, and each failure path returns false, so the
		/// caller can restart services and skip the SQL utility. True is returned only when the
		/// copy finishes without an exception.
		/// </summary>
		private bool ExecuteDeployment(string path, ProdutoIXTEREN produto, string productPath, bool isNewInstall, string backupFile, FileVersionInfo productInfo)
		{
			_logger.LogInformation("Inicio deploy");

			try
			{
				PerformDeployOperation(path, productPath, produto, isNewInstall);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Erro durante deploy {Message}", ex.Message);

				// An empty backupFile means no backup was taken, so there is nothing to roll back
				// to.
				if (string.IsNullOrEmpty(backupFile))
				{
					_logger.LogWarning("Backup não foi realizado previamente, não sera possivel voltar a versão antiga.");
					_logger.LogWarning("Deploy interrompido, necessária intervenção manual!");
					return false; // Graceful failure instead of throwing
				}

				// On a restore failure AttemptRestoreFromBackup has already logged the error, and
				// the result is still false.
				if (AttemptRestoreFromBackup(backupFile, productPath, produto, isNewInstall, productInfo))
				{
					_logger.LogWarning("Backup restaurado, necessária deploy manual!");
					return false; // Graceful failure after restore
				}

				return false; // Graceful failure even if restore failed
			}

			_logger.LogInformation("Deploy realizado com sucesso");
			return true;
		}

		/// <summary>
		/// Here any exception from MS Deploy, not only InvalidOperationException, falls back to
		/// Robocopy. An exception from Robocopy itself reaches ExecuteDeployment.
		/// </summary>
		private void PerformDeployOperation(string sourcePath, string destinationPath, ProdutoIXTEREN produto, bool isNewInstall)
		{
			if (!MsDeployManager.IsAvailable())
			{
				RobocopyHelper.Run(sourcePath, destinationPath, RobocopyHelper.GetRobocopyOptions(produto, isNewInstall, sourcePath, false), _logger);
			}
			else
			{
				try
				{
					_msDeployManager.Run(produto, sourcePath, destinationPath, isNewInstall);
				}
				catch (Exception ex)
				{
					_logger.LogError(ex, "Não foi possível realizar a GMUD através do MS Deploy, tentando modo padrão");
					RobocopyHelper.Run(sourcePath, destinationPath, RobocopyHelper.GetRobocopyOptions(produto, isNewInstall, sourcePath, false), _logger);
				}
			}
		}

		private bool AttemptRestoreFromBackup(string backupFile, string productPath, ProdutoIXTEREN produto, bool isNewInstall, FileVersionInfo productInfo)
		{
			try
			{
				_logger.LogInformation("Tentando voltar arquivo de backup");
				_logger.LogInformation("Extraindo backup {BackupFile}", backupFile);

				// A GUID name gives a fresh, empty folder under the system temp path for each
				// restore.
				var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
				Directory.CreateDirectory(tempPath);

				try
				{
					ZipFile.ExtractToDirectory(backupFile, tempPath);
					_logger.LogInformation("Inicio cópia versão {Version}", productInfo?.FileVersion);
					RobocopyHelper.Run(tempPath, productPath, RobocopyHelper.GetRobocopyOptions(produto, isNewInstall, tempPath, true), _logger);
					_logger.LogInformation("Cópia da versão {Version} realizada", productInfo?.FileVersion);
					// True means the restore copy finished; the finally block then deletes the
					// temp folder.
					return true;
				}
				finally
				{
					// The temp folder is removed whether the extraction or copy succeeded or
					// failed.
					if (Directory.Exists(tempPath))
					{
						Directory.Delete(tempPath, true);
					}
				}
			}
			catch (Exception restoreEx)
			{
				// Restore errors are logged and turned into false, never thrown.
				_logger.LogError(restoreEx, "Não foi possível voltar a versão antiga. Necessária intervenção manual!");
				return false;
			}
		}

		/// <summary>
		/// Writes each parsed key/value pair of the package name at the given level.
		/// </summary>
		private void LogInformacoesPacote(Dictionary<string, string> infoValues, LogLevel logLevel)
		{
			foreach (var info in infoValues)
			{
				_logger.Log(logLevel, "{Key} : {Value}", info.Key, info.Value);
			}
		}

		/// <summary>
		/// Valida o conteúdo do Pacote
		/// </summary>
		/// <param name="produto">produto do pacote</param>
		/// <param name="path">path do pacote</param>
		/// <param name="version">versão do pacote</param>
		/// <returns>pacote válido = "true ; pacote inválido = "false"</returns>
		public bool ValidateProductPackage(ProdutoIXTEREN? produto, string path, string version)
		{
			// A null product, for example from an unknown name, makes the package invalid.
			if (!produto.HasValue)
			{
				_logger.LogWarning("Produto não encontrado");
				return false;
			}

			_logger.LogDebug(
				"ValidateProductPackage: Produto={Produto} Path={Path} Version={Version}",
				produto, path, version
			);

			// Resolve arquivo do produto dentro do pacote extraído.
			// O caminho final depende do produto e não deve usar GetProductFullPath(),
			// porque GetProductFullPath() usa o ambiente de destino, não o pacote extraído.
			var productDllPath = ResolvePackageProductFilePath(produto.Value, path);

			// No matching executable or assembly was found, either directly or by recursive
			// search.
			if (string.IsNullOrWhiteSpace(productDllPath))
			{
				_logger.LogError(
					"Não foi possível localizar o executável/assembly esperado do produto '{Produto}' dentro do pacote '{Path}'.",
					produto.Value.ToDefaultValue(),
					path
				);
				return false;
			}

			_logger.LogDebug(
				"ValidateProductPackage: arquivo do produto resolvido para '{PackageProductFilePath}'.",
				productDllPath
			);

			// Null here means the resolved file no longer exists.
			FileVersionInfo productInfo = GetDllProductInfo(productDllPath);
			if (productInfo == null)
			{
				return false;
			}

			bool valid = productInfo.ProductName == produto.ToDefaultValue();
			bool validVersion = productInfo.ProductVersion.Contains(version) || productInfo.FileVersion == version;

			_logger.LogDebug(
				"ValidateProductPackage: ProductName={ProductName} ExpectedProductName={ExpectedProductName} ProductVersion={ProductVersion} FileVersion={FileVersion} ProductNameValido={IsProductNameValid} VersaoValida={IsVersionValid}",
				productInfo.ProductName,
				produto.ToDefaultValue(),
				productInfo.ProductVersion,
				productInfo.FileVersion,
				valid,
				validVersion
			);

			return valid && validVersion;
		}

		/// <summary>
		/// Busca informações do produto dentro da DLL
		/// </summary>
		/// <param name="dllPath">path da dll</param>
		/// <returns>informações do produto</returns>
		private FileVersionInfo GetDllProductInfo(string dllPath)
		{
			// A missing file, or a null path, gives null after logging an error; callers treat
			// null as no version info.
			if (!File.Exists(dllPath))
			{
				_logger.LogError("DLL do produto não encontrada - {Path}", dllPath);
				return null;
			}

			return FileVersionInfo.GetVersionInfo(dllPath);
		}

		/// <summary>
		/// Looks first in the package's bin or root folder, then searches the whole package
		/// recursively, and returns null when nothing matches.
		/// </summary>
		private string ResolvePackageProductFilePath(ProdutoIXTEREN produto, string packagePath)
		{
			var expectedFileName = GetProductFileNameWithExtension(produto);
			// Passing packagePath makes GetProductBinPath use the extracted package instead of the
			// environment's product directory.
			var packageBinPath = GetProductBinPath(produto, packagePath);

			if (!string.IsNullOrWhiteSpace(packageBinPath))
			{
				var directPath = Path.Combine(packageBinPath, expectedFileName);

				if (File.Exists(directPath))
				{
					return directPath;
				}

				_logger.LogWarning(
					"Arquivo esperado do produto não encontrado no caminho direto '{DirectPath}'. Tentando busca recursiva no pacote.",
					directPath
				);
			}
			else
			{
				_logger.LogWarning(
					"Não foi possível resolver o diretório base/bin do produto '{Produto}' dentro do pacote '{PackagePath}'. Tentando busca recursiva.",
					produto.ToDefaultValue(),
					packagePath
				);
			}

			if (!Directory.Exists(packagePath))
			{
				_logger.LogError(
					"Diretório do pacote não encontrado para busca recursiva: '{PackagePath}'.",
					packagePath
				);
				return null;
			}

			var matches = Directory.GetFiles(
				packagePath,
				expectedFileName,
				SearchOption.AllDirectories
			);

			// A single recursive match is used without a warning.
			if (matches.Length == 1)
			{
				_logger.LogDebug(
					"Arquivo do produto localizado via busca recursiva em '{CandidatePath}'.",
					matches[0]
				);

				return matches[0];
			}

			// With several matches the first one returned by GetFiles is used, and every candidate
			// is logged at debug level.
			if (matches.Length > 1)
			{
				_logger.LogWarning(
					"Foram encontrados múltiplos arquivos candidatos para '{ExpectedFileName}' no pacote '{PackagePath}'. Será utilizado o primeiro: '{CandidatePath}'.",
					expectedFileName,
					packagePath,
					matches[0]
				);

				foreach (var match in matches)
				{
					_logger.LogDebug(
						"Candidato encontrado: {CandidatePath}",
						match
					);
				}

				return matches[0];
			}

			_logger.LogError(
				"Nenhum arquivo candidato '{ExpectedFileName}' foi encontrado no pacote '{PackagePath}'.",
				expectedFileName,
				packagePath
			);

			return null;
		}

		/// <summary>
		/// Maps a solution or file name to the product enum. Null or empty names yield null, and
		/// unknown names also yield null.
		/// </summary>
		private ProdutoIXTEREN? GetProductType(string solutionName)
		{
			_logger.LogDebug("Solution name: {SolutionName}", solutionName);
			if (string.IsNullOrEmpty(solutionName))
			{
				return null;
			}

			ProdutoIXTEREN? produto;

			try
			{
				// The name must equal some member's default value; otherwise an exception is
				// thrown and handled below.
				produto = solutionName.GetEnumValueFromDefaultValue<ProdutoIXTEREN>();
			}
			catch (Exception ex)
			{
				// Both spellings of the services name map to BpoServicos in any letter case. For
				// example, "bpo.servicos" becomes "BPO.SERVICOS" and matches.
				if (solutionName.ToUpper() is "BPO.SERVICOS" or "BPOSERVICOS")
				{
					produto = ProdutoIXTEREN.BpoServicos;
				}
				else
				{
					_logger.LogDebug(ex, "Produto inválido : {Ex}", ex.Message);
					return null;
				}
			}

			// A client configured with WebApp but without BackOffice gets its BackOffice package
			// treated as WebApp.
			if (produto == ProdutoIXTEREN.BackOffice && _appSettings.AmbienteAtual.SiglaCliente.PossuiProduto(ProdutoIXTEREN.WebApp) && !_appSettings.AmbienteAtual.SiglaCliente.PossuiProduto(ProdutoIXTEREN.BackOffice))
			{
				produto = ProdutoIXTEREN.WebApp;
			}

			// When the client has several back-office variants, the last true check wins: NetFx
			// over NetCore over CobrancaNetCore. If none is present, the parsed value is kept.
			if (produto == ProdutoIXTEREN.BackOfficeNetFx || produto == ProdutoIXTEREN.BackOfficeNetCore || produto == ProdutoIXTEREN.BackOfficeCobrancaNetCore)
			{
				int countProds = 0;
				if (Sigla.HasProduct(ProdutoIXTEREN.BackOfficeCobrancaNetCore))
				{
					produto = ProdutoIXTEREN.BackOfficeCobrancaNetCore;
					countProds++;
				}
				if (Sigla.HasProduct(ProdutoIXTEREN.BackOfficeNetCore))
				{
					produto = ProdutoIXTEREN.BackOfficeNetCore;
					countProds++;
				}
				if (Sigla.HasProduct(ProdutoIXTEREN.BackOfficeNetFx))
				{
					produto = ProdutoIXTEREN.BackOfficeNetFx;
					countProds++;
				}

				// With more than one variant the guess is ambiguous, so the product option must
				// name one of the three, or an exception is thrown.
				if (countProds > 1)
				{
					if (_installOptions.EProdutoIXTEREN is ProdutoIXTEREN.BackOfficeNetFx or ProdutoIXTEREN.BackOfficeNetCore or ProdutoIXTEREN.BackOfficeCobrancaNetCore)
					{
						return _installOptions.EProdutoIXTEREN;
					}

					_logger.LogWarning("Não foi possível determinar o tipo de produto correto para a sigla '{Sigla}'. Ambiente '{Ambiente}'.", _appSettings.AmbienteAtual.SiglaCliente.ToString(), _appSettings.AmbienteAtual.Nome.ToString());
					_logger.LogWarning("Consultar help `IXTEREN.GMUD gmud --help` e verificar opção ` -P, --produtoIXTEREN`");
					throw new MsgWarningException("Necessário definir o tipo de produto quando instalando backoffice para clientes com múltiplos backoffices.");
				}
			}

			return produto;
		}

		/// <summary>
		/// Runs the SQL resources utility from the product's bin folder. It needs the bin path, a
		/// configured utility directory and the executable, and returns quietly when any is
		/// missing.
		/// </summary>
		private void ExecutarUtilitarioRecursosSQL(ProdutoIXTEREN produto, bool isWebApp)
		{
			var productBinPath = GetProductBinPath(produto);

			if (string.IsNullOrWhiteSpace(productBinPath))
			{
				_logger.LogWarning("Impossivel de criar procedures pois o caminho para o diretorio do produto não foi encontrado.");
				return;
			}
			if (string.IsNullOrWhiteSpace(_appSettings.AmbienteAtual.DiretorioJDSQL))
			{
				_logger.LogWarning("Impossível de criar procedures. Diretório da JD.SQL não foi configurado no arquivo ('{0}')", _appSettings.GetPath());
				return;
			}
			var jdsqlPath = Path.Combine(_appSettings.AmbienteAtual.DiretorioJDSQL, "JD.SQL.exe");
			if (!File.Exists(jdsqlPath))
			{
				_logger.LogWarning("Impossível de criar procedures. Diretório configurado não possui executavel JD.SQL.exe -> ('{0}')", _appSettings.AmbienteAtual.DiretorioJDSQL);
				return;
			}
			try
			{
				_logger.LogInformation("Inicio criação de novas procedures para o produto: {Produto}", produto.ToString());
				_logger.LogDebug("DiretorioJDSQL: {Dir} - Opção (N)", _appSettings.AmbienteAtual.DiretorioJDSQL);
				// -N always runs. A nonzero exit code is only logged as containing errors and does
				// not stop later steps.
				var novasProcsRetorno = JDSQLHelper.RunFromDir(_appSettings.AmbienteAtual.DiretorioJDSQL, productBinPath, "-N", _logger);

				_logger.LogInformation("Fim da criação de novas procedures para o produto: {Produto} - Status '{Status}'", produto.ToString(), novasProcsRetorno == 0 ? "Sucesso" : "Contém erro(s)");

				if (isWebApp)
				{
					_logger.LogInformation("Inicio criação de regras de acesso para o produto: {Produto}", produto.ToString());
					_logger.LogDebug("DiretorioJDSQL: {Dir} - Opção (A)", _appSettings.AmbienteAtual.DiretorioJDSQL);
					// -A, like -R below, runs only for the web app.
					var regrasAcessoRetorno = JDSQLHelper.RunFromDir(_appSettings.AmbienteAtual.DiretorioJDSQL, productBinPath, "-A", _logger);
					_logger.LogInformation("Fim da criação de regras de acesso para o produto: {Produto} - Status '{Status}'", produto.ToString(), regrasAcessoRetorno == 0 ? "Sucesso" : "Contém erro(s)");
				}

				// -I runs for the web app and for the log API SQL product.
				if (DeveSincronizarRegrasLogApi(produto, isWebApp))
				{
					_logger.LogInformation("Inicio criação de regras de Log API para o produto: {Produto}", produto.ToString());
					_logger.LogDebug("DiretorioJDSQL: {Dir} - Opção (I)", _appSettings.AmbienteAtual.DiretorioJDSQL);
					var regrasLogApiRetorno = JDSQLHelper.RunFromDir(
						_appSettings.AmbienteAtual.DiretorioJDSQL,
						productBinPath,
						"-I",
						_logger);
					_logger.LogInformation("Fim da criação de regras de Log API para o produto: {Produto} - Status '{Status}'", produto.ToString(), regrasLogApiRetorno == 0 ? "Sucesso" : "Contém erro(s)");
				}

				if (isWebApp)
				{
					_logger.LogInformation("Inicio criação de parametros de rotina para o produto: {Produto}", produto.ToString());
					_logger.LogDebug("DiretorioJDSQL: {Dir} - Opção (R)", _appSettings.AmbienteAtual.DiretorioJDSQL);
					var paramsRotinaRetorno = JDSQLHelper.RunFromDir(_appSettings.AmbienteAtual.DiretorioJDSQL, productBinPath, "-R", _logger);
					_logger.LogInformation("Fim da criação de parametros de rotina para o produto: {Produto} - Status '{Status}'", produto.ToString(), paramsRotinaRetorno == 0 ? "Sucesso" : "Contém erro(s)");
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, so the install still reports success.
				_logger.LogError(ex, "Erro durante execução do utilitario de recursos SQL: {Message}", ex.Message);
			}
		}

		/// <summary>
		/// True for the web app or for the log API SQL product.
		/// </summary>
		internal static bool DeveSincronizarRegrasLogApi(ProdutoIXTEREN produto, bool isWebApp)
			=> isWebApp || produto == ProdutoIXTEREN.BpoLogApiSql;

		/// <summary>
		/// Looks up the first configured product entry with this product. It returns null when no
		/// environment is set, no products are configured, the directory is empty, or the directory
		/// does not exist while validaExistencia is true.
		/// </summary>
		internal string GetProductPath(ProdutoIXTEREN produto, bool validaExistencia = true)
		{
			string productPath = string.Empty;
			if (_appSettings.AmbienteAtual == null)
			{
				_logger.LogError("Ambiente atual não configurado.");
				return null;
			}

			if (_appSettings.AmbienteAtual.Produtos == null || _appSettings.AmbienteAtual.Produtos.Count <= 0)
			{
				_logger.LogError("Nenhum produto configurado.");
				_logger.LogError("Execute o comando 'IXTEREN.GMUD doctor --validate-appSettings'");
				return null;
			}

			productPath = _appSettings.AmbienteAtual.Produtos.Find(p => p.ProdutoIXTEREN == produto)?.DiretorioApp;

			if (string.IsNullOrEmpty(productPath))
			{
				_logger.LogError("Ambiente {Ambiente} - Diretório do produto '{Produto}' não configurado. Favor verificar appsettings.json.", _appSettings.AmbienteAtual.Nome, produto.ToString());
				return null;
			}

			if (validaExistencia && !Directory.Exists(productPath))
			{
				_logger.LogError("Ambiente {Ambiente} - Diretório do produto '{Produto}' não existe ('{ProductPath}'). Favor verificar appsettings.json.", _appSettings.AmbienteAtual.Nome, produto.ToString(), productPath);
				return null;
			}
			return productPath;
		}

		/// <summary>
		/// Returns the path of the product's executable or assembly in its bin folder when that
		/// file exists, and null otherwise.
		/// </summary>
		private string GetProductFullPath(ProdutoIXTEREN produto)
		{
			string path = GetProductBinPath(produto);

			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			var fullPath = Path.Combine(path, GetProductFileNameWithExtension(produto));

			if (File.Exists(fullPath))
			{
				return fullPath;
			}

			_logger.LogError(
				"Ambiente {Ambiente} - DLL do produto '{Produto}' não encontrada no diretório esperado: {FullPath}.",
				_appSettings.AmbienteAtual.Nome,
				produto.ToDefaultValue(),
				fullPath
			);

			return null;
		}

		private string GetProductFileNameWithExtension(ProdutoIXTEREN produto)
		{
			// A default value starting with "Web" gets ".dll", and any other gets ".exe". For
			// example, "WebApi" becomes "WebApi.dll".
			return $"{produto.ToDefaultValue()}{(produto.ToDefaultValue().StartsWith("Web") ? ".dll" : ".exe")}";
		}

		/// <summary>
		/// An empty path means the environment's configured product directory; a non-empty path,
		/// such as an extracted package, is used instead.
		/// </summary>
		private string GetProductBinPath(ProdutoIXTEREN produto, string path = "")
		{
			var productPath = string.IsNullOrEmpty(path) ? GetProductPath(produto) : path;

			if (string.IsNullOrEmpty(productPath))
			{
				return null;
			}

			string productBinPath;
			// Web and back-office products keep their files in a "bin" subfolder; every other
			// product uses the root folder.
			if (produto is ProdutoIXTEREN.WebApp or ProdutoIXTEREN.WebApi or ProdutoIXTEREN.BackOffice or ProdutoIXTEREN.BackOfficeNetFx or ProdutoIXTEREN.BackOfficeNetCore or ProdutoIXTEREN.BackOfficeCobrancaNetCore)
			{
				productBinPath = Path.Combine(productPath, "bin");
			}
			else
			{
				productBinPath = productPath;
			}

			// The folder must exist, otherwise null is returned after an error is logged.
			if (Directory.Exists(productBinPath))
			{
				return productBinPath;
			}

			_logger.LogError("Ambiente {Ambiente} - Diretório das DLLs do produto '{Produto}' não existe ('{ProductPath}'). Favor verificar appsettings.json.", _appSettings.AmbienteAtual.Nome, produto.ToDefaultValue(), productBinPath);
			return null;
		}

		/// <summary>
		/// Null when no products are configured or none matches; callers skip stopping the pool on
		/// null or empty.
		/// </summary>
		private string GetProductPool(ProdutoIXTEREN produto)
		{
			return _appSettings.AmbienteAtual.Produtos?.Find(p => p.ProdutoIXTEREN == produto)?.IisPool;
		}
	}
}
