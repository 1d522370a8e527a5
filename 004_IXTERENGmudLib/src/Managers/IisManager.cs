/*
 * Controls a local IIS server in two ways: PowerShell scripts run through PowerShellManager handle
 * the W3SVC service and Windows feature installation, and Microsoft.Web.Administration's
 * ServerManager handles application pools, pool environment variables, request filtering and
 * per-site hardening. Each ServerManager-based method opens its own ServerManager for the call and
 * disposes it at the end, and any changes it makes are committed before that. Stop, Start,
 * StopPool and StartPool run their work inside one shared Polly retry policy. ConfigureSecurity
 * chains static helpers that edit a single site Configuration in memory, reads the result back,
 * and commits only outside a dry run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using IXTEREN.Gmud.Lib.Helpers;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Util.Helpers;
using Microsoft.Extensions.Logging;
using Microsoft.Web.Administration;
using Polly;

namespace IXTEREN.Gmud.Lib.Managers;

public class IisManager
{
    private readonly Polly.Retry.RetryPolicy _retryPolicy;
    private readonly ILogger<IisManager> _logger;
    private readonly UserManager _userManager;
    private readonly AppSettings _appSettings;
    private readonly PowerShellManager _powershellManager;

    /// <summary>
    /// Dependencies come from the caller; the constructor only stores them and builds the retry
    /// policy, so no IIS or PowerShell work happens at construction.
    /// </summary>
    public IisManager(ILogger<IisManager> logger, UserManager userManager, AppSettings appSettings, PowerShellManager powershellManager)
    {
        _logger = logger;
        _userManager = userManager;
        _appSettings = appSettings;
        _powershellManager = powershellManager;
        // Any exception is retried up to three times with a fixed five-second wait, so one call
        // makes at most four attempts and waits about 15 seconds in total between them. Each retry
        // logs a warning with the exception message, and the exception from the fourth attempt
        // reaches the caller.
        _retryPolicy = Policy
            .Handle<Exception>()
            .WaitAndRetry(3, _ => TimeSpan.FromSeconds(5), (exception, timeSpan, context) =>
            {
                _logger.LogWarning("Retrying due to: {Message}", exception.Message);
            });
    }

    public void Stop()
    {
        // Only an exception thrown by ExecuteScript triggers a retry; a run that reports errors
        // through hadErros is not retried and just skips the success log.
        _retryPolicy.Execute(() =>
        {
            _logger.LogInformation("Try stopping IIS");

            // The status check makes a call on an already stopped service do nothing. -Force lets
            // Stop-Service also stop services that depend on W3SVC, and WaitForStatus blocks for
            // at most one hour waiting for the Stopped state.
            _powershellManager.ExecuteScript(@"
                    $w3svcService = Get-Service -Name 'W3SVC'
                    if ($w3svcService.Status -ne 'Stopped') {
                        Write-Output 'Tentando parar W3SVC'
                        Stop-Service -Name 'W3SVC' -Force
                        $w3svcService.WaitForStatus('Stopped', '01:00:00')
                    }
                ", out bool hadErros, "Stop IIS");

            if (!hadErros)
            {
                _logger.LogInformation("IIS stoppped");
            }
        });
    }

    public void Start()
    {
        _retryPolicy.Execute(() =>
        {
            _logger.LogInformation("Try starting IIS");

            // Mirrors Stop: a running service is left alone, otherwise W3SVC is started and the
            // script waits up to one hour for Running. As in Stop, only an exception from the
            // script triggers a retry.
            _powershellManager.ExecuteScript(@"
                    $w3svcService = Get-Service -Name 'W3SVC'
                    if ($w3svcService.Status -ne 'Running') {
                        Write-Output 'Tentando iniciar W3SVC'
                        Start-Service -Name 'W3SVC'
                        $w3svcService.WaitForStatus('Running', '01:00:00')
                    }
                ", out bool hadErros, "Start IIS");

            if (!hadErros)
            {
                _logger.LogInformation("IIS started");
            }
        });
    }


    public void Restart()
    {
        // The two run one after the other, each with its own retries; if Stop still fails after
        // its fourth attempt, the exception propagates and Start is never called.
        Stop();
        Start();
    }

    public void StopPool(string poolName)
    {
        _retryPolicy.Execute(() =>
        {
            // A new ServerManager is created inside the retried lambda, so each attempt reads the
            // pool state afresh instead of reusing a stale snapshot.
            using var serverManager = new ServerManager();
            ApplicationPool? appPool = serverManager.ApplicationPools[poolName];
            // Three outcomes: a pool in any state other than Stopped gets Stop, a stopped pool is
            // only logged, and a missing pool throws.
            if (appPool != null && appPool.State != ObjectState.Stopped)
            {
                appPool.Stop();

                _logger.LogInformation("Successfully stopped the IIS pool '{PoolName}'.", poolName);
            }
            else if (appPool != null && appPool.State == ObjectState.Stopped)
            {
                _logger.LogInformation("The IIS pool '{PoolName}' is already stopped.", poolName);
            }
            else
            {
                // ItemNotFoundException is itself an Exception, so the retry policy also retries a
                // missing pool three times, about 15 seconds, before the exception reaches the
                // caller.
                throw new ItemNotFoundException($"Application pool '{poolName}' not found.");
            }
        });
    }

    public void StartPool(string poolName)
    {
        _retryPolicy.Execute(() =>
        {
            using var serverManager = new ServerManager();
            var appPool = serverManager.ApplicationPools[poolName];

            // A missing pool throws KeyNotFoundException, which the shared policy retries like any
            // other failure.
            if (appPool == null)
            {
                throw new KeyNotFoundException($"Pool de aplicação '{poolName}' não encontrado.");
            }

            // A pool that is Started or Starting is left alone, so repeated calls do not start it
            // twice; any other state, including Stopping, gets Start.
            if (appPool.State != ObjectState.Started && appPool.State != ObjectState.Starting)
            {
                appPool.Start();
                _logger.LogInformation("IIS pool '{PoolName}' iniciado com sucesso.", poolName);
            }
        });
    }

    /// <summary>
    /// Returns true only when a new pool was committed. A blank name or an existing pool returns
    /// false, and an existing pool's settings are never changed.
    /// </summary>
    public bool CreatePool(string poolName, bool isNetCore = false)
    {
        if (string.IsNullOrWhiteSpace(poolName))
        {
            _logger.LogWarning("Impossível de criar pool sem nome");
            return false;
        }

        using var serverManager = new ServerManager();

        // The indexer lookup goes through ServerManager's pool collection by name; a found pool
        // stops the method before any setting is touched.
        if (serverManager.ApplicationPools[poolName] != null)
        {
            _logger.LogInformation("Pool de aplicação '{PoolName}' já existe.", poolName);
            return false;
        }

        // The secret is fetched before the pool is added, so if this call throws nothing has been
        // added or committed.
        var appSecret = _userManager.GetApplicationUserSecret();

        var newPool = serverManager.ApplicationPools.Add(poolName);
        // An empty runtime version makes the pool run without managed code, which is what .NET
        // Core hosting expects; "v4.0" is for .NET Framework applications.
        newPool.ManagedRuntimeVersion = isNetCore ? "" : "v4.0";
        newPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
        // The pool runs as a specific account: the user name comes from the current environment
        // settings and the password is the plain text of the secret.
        newPool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
        newPool.ProcessModel.UserName = _appSettings.AmbienteAtual.UsuarioAplicacoes;
        newPool.ProcessModel.Password = appSecret.ToPlainString();
        // Until this commit the new pool exists only in memory; disposing the ServerManager
        // without it would discard the pool.
        serverManager.CommitChanges();

        _logger.LogInformation("Criado pool de aplicação '{PoolName}' com sucesso.", poolName);
        return true;
    }

    public void Install()
    {
        // IsInstalled returns false when it hits an error, so hadErrors can never be true in
        // this branch. A failed check goes on to install.
        if (IsInstalled(out bool hadErrors))
        {
            if (hadErrors)
            {
                _logger.LogInformation("Impossível verificar se IIS já está instalado.");
            }
            else
            {
                _logger.LogInformation("IIS já está instalado, pulando instalação.");
            }

            return;
        }

        // The features are installed in this order. The first failure stops the remaining ones,
        // and it is logged and rethrown.
        try
        {
            // Only Web-Server gets the extra -IncludeManagementTools argument; the others pass an
            // empty string.
            _powershellManager.InstallWindowsFeature("Web-Server", "-IncludeManagementTools");
            _powershellManager.InstallWindowsFeature("Web-Mgmt-Tools", "");
            _powershellManager.InstallWindowsFeature("Web-Mgmt-Service", "");
            _powershellManager.InstallWindowsFeature("Web-Asp-Net45", "");
            // The three feature names go as one comma-separated string in a single call.
            _powershellManager.InstallWindowsFeature("NET-Framework-Features,NET-Framework-45-Features,NET-WCF-HTTP-Activation45", "");
            _powershellManager.InstallWindowsFeature("NET-WCF-Pipe-Activation45", "");
            _powershellManager.InstallWindowsFeature("Web-Http-Redirect", "");
            _logger.LogInformation("Instalação do IIS realizada com sucesso.");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Erro ao tentar instalar o IIS: {Message}", ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Returns true only when the first Get-WindowsFeature result has an Installed property whose
    /// value is the bool true. No result, a non-bool value or an exception all give false, and only
    /// an exception sets hadErros.
    /// </summary>
    private bool IsInstalled(out bool hadErros)
    {
        hadErros = false;
        List<PSObject> psResults;
        bool installed = false;

        try
        {
            // This overload of ExecuteScript returns the PowerShell objects instead of an error
            // flag, so the Installed property can be read from them.
            psResults = _powershellManager.ExecuteScript($"Get-WindowsFeature -Name Web-Server;", "");

            if (psResults.Count > 0 && psResults[0].Properties["Installed"].Value is bool installedValue)
            {
                installed = installedValue;
            }
            else
            {
                installed = false;
            }
            if(installed)
            {
                return true;
            }

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Erro ao consultar existencia do IIS");
            hadErros = true;
        }

        return false;
    }

    /// <summary>
    /// Creates the variable or updates it. The pool and the variable are both matched by name,
    /// ignoring case, in the raw applicationPools section, and each branch commits once.
    /// </summary>
    public void SetApplicationPoolEnvironmentVariable(string applicationPoolName, string variableName, string value)
    {
        _logger.LogDebug("Definindo variável de ambiente '{VariableName}' no pool '{ApplicationPoolName}'", variableName, applicationPoolName);
        try
        {
            using (var serverManager = new ServerManager())
            {
                var poolsSection = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/applicationPools");
                var applicationPoolsCollection = poolsSection.GetCollection();
                var pool = applicationPoolsCollection.FirstOrDefault(element =>
                    string.Equals(element["name"].ToString(), applicationPoolName, StringComparison.OrdinalIgnoreCase));

                if (pool == null)
                {
                    _logger.LogError("Pool '{ApplicationPoolName}' não encontrado", applicationPoolName);
                    // This throw happens inside the try, so the catch below logs a second error
                    // and wraps it again; callers get an InvalidOperationException whose inner
                    // exception is this one.
                    throw new InvalidOperationException("POol '" + applicationPoolName + "' não encontrado");
                }

                // Get the environment variables collection from the pool
                var environmentVariables = pool.GetCollection("environmentVariables");

                // Check if the variable already exists
                var existingVariable = environmentVariables.FirstOrDefault(element =>
                    string.Equals(element["name"].ToString(), variableName, StringComparison.OrdinalIgnoreCase));

                if (existingVariable != null)
                {
                    // Update existing variable
                    existingVariable["value"] = value;
                    // When the name matches, ignoring case, an existing entry keeps its original
                    // name casing and only its value is replaced.
                    serverManager.CommitChanges();
                    _logger.LogInformation("Variável '{VariableName}' já existe no pool '{ApplicationPoolName}', seu valor foi atualizado", variableName, applicationPoolName);
                }
                else
                {
                    // Add new variable
                    var newVariable = environmentVariables.CreateElement("add");
                    newVariable["name"] = variableName;
                    newVariable["value"] = value;
                    environmentVariables.Add(newVariable);
                    serverManager.CommitChanges();
                    _logger.LogInformation("Variável de ambiente '{VariableName}' definida com sucesso no pool '{ApplicationPoolName}'", variableName, applicationPoolName);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Erro ao definir variável de ambiente '{VariableName}' no pool '{ApplicationPoolName}': {Message}",
                variableName, applicationPoolName, ex.Message);
            // Every failure, whether from lookup, configuration access or commit, reaches callers
            // as InvalidOperationException with the original kept as inner exception.
            throw new InvalidOperationException($"Failed to set environment variable: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// Gets the value of an environment variable for a specific Application Pool
    /// </summary>
    /// <param name="applicationPoolName">Name of the Application Pool</param>
    /// <param name="variableName">Name of the environment variable</param>
    /// <returns>The value of the environment variable, or null if not found</returns>
    public string GetApplicationPoolEnvironmentVariable(string applicationPoolName, string variableName)
    {
        // Read-only: nothing is committed. Null is returned for a missing pool, a missing variable
        // or a variable with no value, and the null-conditional name reads skip elements that have
        // no name.
        using var serverManager = new ServerManager();
        var poolsSection = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/applicationPools");
        var applicationPoolsCollection = poolsSection.GetCollection();
        var pool = applicationPoolsCollection.FirstOrDefault(element =>
            string.Equals(element["name"]?.ToString(), applicationPoolName, StringComparison.OrdinalIgnoreCase));

        if (pool == null)
            return null;

        var environmentVariables = pool.GetCollection("environmentVariables");
        var variable = environmentVariables.FirstOrDefault(element =>
            string.Equals(element["name"]?.ToString(), variableName, StringComparison.OrdinalIgnoreCase));

        return variable?["value"]?.ToString();
    }

    /// <summary>
    /// Only logs; it returns nothing and changes nothing. Where is used instead of FirstOrDefault,
    /// so every pool whose name matches, ignoring case, is listed.
    /// </summary>
    public void ListApplicationPoolEnvironmentVariables(string applicationPoolName)
    {
        using var serverManager = new ServerManager();

        var poolsSection = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/applicationPools");
        var applicationPoolsCollection = poolsSection.GetCollection();
        List<ConfigurationElement> poolsToProcess = applicationPoolsCollection
            .AsEnumerable()
            .Where(element => string.Equals(element["name"].ToString(), applicationPoolName, StringComparison.OrdinalIgnoreCase))
            .ToList();

        foreach (var pool in poolsToProcess)
        {
            var poolName = pool["name"].ToString();
            var environmentVariables = pool.GetCollection("environmentVariables");
            // A pool with no variables gets a single log line and the loop moves on to the next
            // pool.
            if (environmentVariables.Count <= 0)
            {
                _logger.LogInformation("Nenhuma variavel encontrada pra o pool {PoolName}", poolName);
                continue;
            }
            _logger.LogInformation("--- Variaveis do pool: {PoolName}", poolName);

            foreach (var variable in environmentVariables)
            {
                // A variable with no name is logged as "unknown". Each value goes through
                // ConfigurationValueDisplay.Format together with its name before it reaches the
                // log.
                string variableName = variable["name"]?.ToString() ?? "unknown";
                string variableValue = variable["value"]?.ToString();
                variableValue = ConfigurationValueDisplay.Format(variableName, variableValue);
                _logger.LogInformation("------ {Name} : {Value}", variableName, variableValue);
            }
        }
    }

    /// <summary>
    /// With a name, removes the variable of that name, matched ignoring case. With an empty name,
    /// removes every variable whose name starts with one of the product prefixes. Errors are logged
    /// and swallowed, so callers never see a failure, and a missing pool only logs a warning.
    /// </summary>
    public void RemoveApplicationPoolEnvironmentVariable(string applicationPoolName, string variableName = "")
    {
        try
        {
            using var serverManager = new ServerManager();

            var poolsSection = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/applicationPools");
            var applicationPoolsCollection = poolsSection.GetCollection();
            var pool = applicationPoolsCollection.FirstOrDefault(element =>
                string.Equals(element["name"].ToString(), applicationPoolName, StringComparison.OrdinalIgnoreCase));

            if (pool == null)
            {
                _logger.LogWarning("Application pool '{ApplicationPoolName}' não encontrado", applicationPoolName);
                return;
            }

            var environmentVariables = pool.GetCollection("environmentVariables");

            // Without a name, select every variable carrying one of the product prefixes
            var variablesToRemove = string.IsNullOrEmpty(variableName)
                ? environmentVariables
                    .Where(element => element["name"].ToString().StartsWith("LANLALOR") || element["name"].ToString().StartsWith("IXTEREN_TOKEN"))
                    .ToList()
                : environmentVariables
                    .Where(element => string.Equals(element["name"].ToString(), variableName, StringComparison.OrdinalIgnoreCase))
                    .ToList();

            if (!variablesToRemove.Any())
            {
                if (string.IsNullOrEmpty(variableName))
                    _logger.LogInformation("Nenhuma variável de ambiente iniciada com 'LANLALOR' encontrada no application pool '{ApplicationPoolName}'", applicationPoolName);
                else
                    _logger.LogInformation("Nenhuma variável de ambiente com o nome '{VariableName}' não encontrada no application pool '{ApplicationPoolName}'",variableName, applicationPoolName);
                return;
            }

            // Remove the variables
            foreach (var variableToRemove in variablesToRemove)
            {
                _logger.LogInformation("Removendo variável de ambiente '{VariableName}' do application pool '{ApplicationPoolName}'", variableToRemove["name"], applicationPoolName);
                environmentVariables.Remove(variableToRemove);
            }

            // One commit after the loop writes all queued removals together; an exception before
            // it leaves the configuration unsaved.
            serverManager.CommitChanges();
            _logger.LogInformation("{Count} variáveis de ambiente removidas do application pool '{ApplicationPoolName}'", variablesToRemove.Count, applicationPoolName);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Erro ao remover variável de ambiente do pool '{ApplicationPoolName}': {Message}", applicationPoolName, ex.Message);
        }
    }

    /// <summary>
    /// Static, so it needs no instance. It compares every pool name ignoring case, so "MyPool"
    /// matches "mypool".
    /// </summary>
    public static bool PoolExists(string poolName)
    {
        using var serverManager = new ServerManager();
        return serverManager.ApplicationPools.Any(p => p.Name.Equals(poolName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Desabilita método TRACE no applicationHost.config do IIS
    /// </summary>
    /// <param name="siteName">Nome do site IIS (null para aplicar no servidor)</param>
    public void DenyTraceMethod(string siteName = null)
    {
        _logger.LogInformation("Desabilitando métodos de TRACE");
        // A null or empty siteName edits applicationHost.config for the whole server; otherwise
        // the site's web configuration is edited. Unlike the static overload used by
        // ConfigureSecurity, this method commits its own changes.
        using (var mgr = new ServerManager())
        {
            Configuration config;

            if (string.IsNullOrEmpty(siteName))
            {
                _logger.LogInformation("Configurando ao nível do servidor");
                config = mgr.GetApplicationHostConfiguration();
            }
            else
            {
                _logger.LogInformation("Configurar ao nível de site específico {SiteName}", siteName);
                var site = mgr.Sites[siteName];
                config = mgr.GetWebConfiguration(siteName);
            }

            var section = config.GetSection("system.webServer/security/requestFiltering");
            var verbsCollection = section.GetCollection("verbs");

            // Verificar se já existe regra para TRACE
            var existingTraceVerb = verbsCollection.FirstOrDefault(e =>
                string.Equals(e.GetAttributeValue("verb")?.ToString(), "TRACE", StringComparison.OrdinalIgnoreCase));

            // An existing TRACE entry is kept, and its allowed attribute is forced to false.
            if (existingTraceVerb != null)
            {
                // Allowed is set to false and committed even when it already was false, and the
                // method returns without adding a second entry.
                existingTraceVerb.SetAttributeValue("allowed", false);
                mgr.CommitChanges();
                _logger.LogInformation("Método TRACE já está bloqueado");
                return;
            }

            // Adicionar regra para negar TRACE
            ConfigurationElement traceVerbElement = verbsCollection.CreateElement("add");
            traceVerbElement.SetAttributeValue("verb", "TRACE");
            traceVerbElement.SetAttributeValue("allowed", false);

            // The new entry is added to the verbs collection only after both verb and allowed are
            // set, and then committed.
            verbsCollection.Add(traceVerbElement);
            mgr.CommitChanges();

            _logger.LogInformation("Configuração de bloqueio de método TRACE realizado com suceso");
        }
    }

    /// <summary>
    /// Desabilita trace no nível do servidor web.config do IIS
    /// </summary>
    public void DisableTraceAtServerLevel()
    {
        _logger.LogInformation("Desabilitando TRACE no servidor");
        using (var mgr = new ServerManager())
        {
            // Writes to the server-wide system.web/trace section: tracing is turned off and
            // restricted to local requests, then the change is committed at once.
            var appHostConfig = mgr.GetApplicationHostConfiguration();
            var traceSection = appHostConfig.GetSection("system.web/trace");
            traceSection.SetAttributeValue("enabled", false);
            traceSection.SetAttributeValue("localOnly", true);

            mgr.CommitChanges();
            _logger.LogInformation("TRACE desabilitado no servidor");
        }
    }

    public TraceStatus GetTraceStatus(string siteName)
    {
        using (var mgr = new ServerManager())
        {
            // Reads the site's system.web/trace section without changing it. Each null attribute
            // falls back to a default; a site with none set reads as Enabled false, LocalOnly
            // true, PageOutput false, RequestLimit 10.
            var config = mgr.GetWebConfiguration(siteName);
            var section = config.GetSection("system.web/trace");

            return new TraceStatus
            {
                Enabled = (bool?)section.GetAttributeValue("enabled") ?? false,
                LocalOnly = (bool?)section.GetAttributeValue("localOnly") ?? true,
                PageOutput = (bool?)section.GetAttributeValue("pageOutput") ?? false,
                RequestLimit = (int?)section.GetAttributeValue("requestLimit") ?? 10
            };
        }
    }

    /// <summary>
    /// Applies the validated application hardening to the configured IIS site.
    /// </summary>
    public IisSecurityStatus ConfigureSecurity(IisSecurityOptions options)
    {
        // Options are checked before IIS is opened, so invalid options fail without touching the
        // server.
        ArgumentNullException.ThrowIfNull(options);
        options.Validate();

        using var serverManager = new ServerManager();
        // The site is found ignoring case; from here on site.Name, with the server's own casing,
        // is used for every lookup.
        var site = serverManager.Sites.FirstOrDefault(candidate =>
            candidate.Name.Equals(options.SiteName, StringComparison.OrdinalIgnoreCase));

        if (site is null)
        {
            throw new InvalidOperationException($"Site IIS '{options.SiteName}' não encontrado.");
        }

        var configuration = serverManager.GetWebConfiguration(site.Name);
        // This snapshot is taken before any edit. In StatusOnly mode it is returned as-is, so
        // nothing is changed or committed.
        var currentStatus = ReadSecurityStatus(site, configuration);

        if (options.StatusOnly)
        {
            return currentStatus;
        }

        _logger.LogInformation(
            "{Mode} hardening no site IIS {SiteName}. Estado anterior: {Status}",
            options.DryRun ? "Simulando" : "Aplicando",
            site.Name,
            currentStatus);

        // The five edits below only change in-memory objects of this ServerManager: two headers,
        // the TRACE verb rule, ASP.NET trace and HSTS. Nothing is persisted until CommitChanges.
        SetCustomHeader(configuration, "X-Frame-Options", "SAMEORIGIN");
        SetCustomHeader(configuration, "Content-Security-Policy", "frame-ancestors 'self'");
        // This is the static overload that takes a Configuration. Unlike the public
        // DenyTraceMethod(string), it does not commit.
        DenyTraceMethod(configuration);
        DisableAspNetTrace(configuration);
        // ConfigureHsts throws NotSupportedException on an IIS without per-site HSTS. That happens
        // before any commit, so in that case none of the earlier edits are saved either.
        ConfigureHsts(site, options.HstsMaxAgeSeconds);

        // Reading back the same uncommitted objects gives the state that a commit would write,
        // which is what a dry run reports.
        var plannedStatus = ReadSecurityStatus(site, configuration);

        // In a dry run the ServerManager is disposed without CommitChanges, which discards every
        // edit.
        if (options.DryRun)
        {
            _logger.LogInformation("Dry-run concluído. Estado planejado: {Status}", plannedStatus);
            return plannedStatus;
        }

        // One commit persists all five edits. Each helper sets fixed values, so running again
        // writes the same configuration.
        serverManager.CommitChanges();
        _logger.LogInformation("Hardening aplicado de forma idempotente ao site IIS {SiteName}.", site.Name);

        using var refreshedServerManager = new ServerManager();
        // Throws if the site can no longer be found in the fresh ServerManager after the commit.
        var refreshedSite = refreshedServerManager.Sites[site.Name]
            ?? throw new InvalidOperationException($"Site IIS '{site.Name}' não encontrado após a alteração.");

        // ServerManager.Sites is a cached collection. Reload the site before reading
        // persisted configuration so callers see the values that were committed.
        return ReadSecurityStatus(refreshedSite, refreshedServerManager.GetWebConfiguration(refreshedSite.Name));
    }

    /// <summary>
    /// Creates the header or updates it, matching the name ignoring case. A new element gets its
    /// name first, and both paths then set the value; nothing is committed here.
    /// </summary>
    private static void SetCustomHeader(Configuration configuration, string name, string value)
    {
        var headersSection = configuration.GetSection("system.webServer/httpProtocol");
        var headers = headersSection.GetCollection("customHeaders");
        var header = headers.FirstOrDefault(element =>
            name.Equals(element.GetAttributeValue("name")?.ToString(), StringComparison.OrdinalIgnoreCase));

        if (header is null)
        {
            header = headers.CreateElement("add");
            header.SetAttributeValue("name", name);
            headers.Add(header);
        }

        header.SetAttributeValue("value", value);
    }

    /// <summary>
    /// Same case-insensitive TRACE match as the public method, but allowed is set to false on both
    /// paths and the caller is left to commit.
    /// </summary>
    private static void DenyTraceMethod(Configuration configuration)
    {
        var section = configuration.GetSection("system.webServer/security/requestFiltering");
        var verbs = section.GetCollection("verbs");
        var trace = verbs.FirstOrDefault(element =>
            "TRACE".Equals(element.GetAttributeValue("verb")?.ToString(), StringComparison.OrdinalIgnoreCase));

        if (trace is null)
        {
            trace = verbs.CreateElement("add");
            trace.SetAttributeValue("verb", "TRACE");
            verbs.Add(trace);
        }

        trace.SetAttributeValue("allowed", false);
    }

    /// <summary>
    /// Turns ASP.NET tracing off and restricts it to local requests inside the given Configuration,
    /// without committing.
    /// </summary>
    private static void DisableAspNetTrace(Configuration configuration)
    {
        var trace = configuration.GetSection("system.web/trace");
        trace.SetAttributeValue("enabled", false);
        trace.SetAttributeValue("localOnly", true);
    }

    /// <summary>
    /// GetChildElement throws when the installed IIS has no hsts element in its site schema; that
    /// failure is rethrown as NotSupportedException. ReadSecurityStatus reads the same element
    /// without this wrapping.
    /// </summary>
    private static void ConfigureHsts(Site site, int maxAgeSeconds)
    {
        ConfigurationElement hsts;
        try
        {
            hsts = site.GetChildElement("hsts");
        }
        catch (Exception ex)
        {
            throw new NotSupportedException(
                "A versão instalada do IIS não expõe configuração HSTS por site.",
                ex);
        }

        // An unavailable HSTS element is a compatibility problem of the installed IIS;
        // the original exception is kept as the cause.
        hsts.SetAttributeValue("enabled", true);
        // The value is given in seconds and stored as a long; for example 31536000 seconds is 365
        // days.
        hsts.SetAttributeValue("max-age", (long)maxAgeSeconds);
        hsts.SetAttributeValue("includeSubDomains", false);
        hsts.SetAttributeValue("preload", false);
        // HTTP-to-HTTPS redirection is left disabled.
        hsts.SetAttributeValue("redirectHttpToHttps", false);
    }

    /// <summary>
    /// Works on committed and uncommitted objects alike, since it only reads attribute values from
    /// the Site and Configuration it is given. Missing headers read as null and missing flags read
    /// as false.
    /// </summary>
    private static IisSecurityStatus ReadSecurityStatus(Site site, Configuration configuration)
    {
        var headers = configuration.GetSection("system.webServer/httpProtocol").GetCollection("customHeaders");
        var verbs = configuration.GetSection("system.webServer/security/requestFiltering").GetCollection("verbs");
        var asp = configuration.GetSection("system.web/trace");
        var hsts = site.GetChildElement("hsts");

        // Returns null when no header with that name exists, matched ignoring case, or when the
        // header has no value.
        string? GetHeader(string name)
        {
            var header = headers.FirstOrDefault(element =>
                name.Equals(element.GetAttributeValue("name")?.ToString(), StringComparison.OrdinalIgnoreCase));
            return header?.GetAttributeValue("value")?.ToString();
        }

        var traceVerb = verbs.FirstOrDefault(element =>
            "TRACE".Equals(element.GetAttributeValue("verb")?.ToString(), StringComparison.OrdinalIgnoreCase));

        return new IisSecurityStatus
        {
            SiteName = site.Name,
            XFrameOptions = GetHeader("X-Frame-Options"),
            ContentSecurityPolicy = GetHeader("Content-Security-Policy"),
            TraceMethodDenied = traceVerb?.GetAttributeValue("allowed") is bool allowed && !allowed,
            AspNetTraceEnabled = (bool?)asp.GetAttributeValue("enabled") ?? false,
            HstsEnabled = (bool?)hsts.GetAttributeValue("enabled") ?? false,
            HstsMaxAge = ConvertHstsMaxAge(hsts.GetAttributeValue("max-age")),
            IncludeSubDomains = (bool?)hsts.GetAttributeValue("includeSubDomains") ?? false,
            Preload = (bool?)hsts.GetAttributeValue("preload") ?? false,
            RedirectHttpToHttps = (bool?)hsts.GetAttributeValue("redirectHttpToHttps") ?? false
        };
    }

    /// <summary>
    /// Converts the HSTS <c>max-age</c> attribute value into a <see cref="TimeSpan"/>.
    /// </summary>
    /// <remarks>
    /// The value may arrive as a number, a string or a <see cref="TimeSpan"/>; numbers and
    /// numeric strings are read as seconds.
    /// </remarks>
    /// <exception cref="InvalidOperationException">
    /// The value is not a convertible HSTS max-age representation.
    /// </exception>
    internal static TimeSpan ConvertHstsMaxAge(object? value)
    {
        // Traced cases: null gives zero; the string "31536000" parses as seconds and gives 365
        // days; "1.00:00:00" fails the long parse and gives one day; a numeric 600 goes through
        // Convert.ToInt64 and gives ten minutes.
        if (value is null)
        {
            return TimeSpan.Zero;
        }

        if (value is TimeSpan timeSpan)
        {
            return timeSpan;
        }

        if (value is string text)
        {
            // Plain seconds.
            if (long.TryParse(text, out var seconds))
            {
                return TimeSpan.FromSeconds(seconds);
            }

            // Fallback for a value written as a TimeSpan string.
            if (TimeSpan.TryParse(text, out timeSpan))
            {
                return timeSpan;
            }
        }

        // A string that neither parse accepted also reaches this point, where Convert.ToInt64
        // throws FormatException; that and the cast and overflow failures are rethrown as
        // InvalidOperationException naming the value's type.
        try
        {
            return TimeSpan.FromSeconds(Convert.ToInt64(value));
        }
        catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException)
        {
            throw new InvalidOperationException(
                $"O IIS retornou max-age do HSTS em formato não suportado: {value.GetType().FullName}.",
                ex);
        }
    }
}
