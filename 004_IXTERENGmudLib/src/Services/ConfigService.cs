/*
 * Prepares Windows servers for a set of configured environments and keeps the environment
 * variables of their IIS application pools in step with the settings. Each public command walks
 * the environments from the app settings and skips any not named by the options' Ambiente filter.
 * For each one it stores the environment in _ambiente and sets the client through
 * Sigla.DefineCliente before calling helpers, because the helpers read both. Setup creates the
 * application user, product and shared folders, IIS pools, a Windows service, an encrypted
 * ACESSO.ini and a folder permission. SetEnvironmentVariables and RenewKeys build an
 * EnvironmentVariablesConfig per environment and push it to each product pool, with one set of
 * token keys shared by every pool in the run. Setup's steps and the pool variable writes only log
 * when DryRun is true.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Management.Automation;
using IXTEREN.Clientes;
using IXTEREN.Gmud.Lib.Helpers;
using IXTEREN.Gmud.Lib.Interfaces;
using IXTEREN.Gmud.Lib.Managers;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Token.Infraestrutura;
using IXTEREN.Util;
using IXTEREN.Util.DML;
using IXTEREN.Util.Helpers;
using IXTEREN.Util.Tipos;
using Microsoft.Extensions.Logging;
using IAppSettings = IXTEREN.Padrao.Interfaces.IAppSettings;

namespace IXTEREN.Gmud.Lib.Services;

/// <summary>
/// Holds one environment at a time in _ambiente and the run options in _configOptions. The public
/// methods are independent commands that each select environments again, so their only ordering
/// need is that SetConfigOptions runs first whenever options other than the defaults are wanted.
/// </summary>
public class ConfigService : IConfigService
{
    /// <summary>
    /// Fixed ASP.NET temporary files folder of the 64-bit .NET Framework 4 runtime;
    /// SetarPermissaoNetFramework grants directory security on it as the last step of each
    /// environment's setup.
    /// </summary>
    private const string NetFrameworkTempAspNetFiles =
        "C:\\Windows\\Microsoft.NET\\Framework64\\v4.0.30319\\Temporary ASP.NET Files";
    /// <summary>
    /// 64 bytes is 512 bits, the size the warning in ObterOuGerarChavesIxterenToken cites for
    /// HS512. The same value sizes new JWT keys and is the decoded length IsValidJwtSigningKey
    /// requires.
    /// </summary>
    private const int JwtSigningKeySizeBytes = 64;

    private readonly AppSettings _appSettings;
    private readonly IUserInputService _userInputService;

    private readonly ILogger<ConfigService> _logger;

    private readonly UserManager _userManager;
    private readonly DirectoryManager _directoryManager;
    private readonly IisManager _iisManager;
    private readonly WindowsServiceManager _windowsServiceManager;
    private readonly PowerShellManager _powerShellManager;

    /// <summary>
    /// Environment being processed, assigned by every public loop before it calls a helper. Helpers
    /// dereference it without checking, so they only work when called from inside those loops.
    /// </summary>
    private Ambiente? _ambiente;
    /// <summary>
    /// Starts as a default ConfigOptions so the filters and DryRun checks have something to read
    /// before SetConfigOptions replaces it.
    /// </summary>
    private IConfigOptions _configOptions = new ConfigOptions();

    public ConfigService(AppSettings appSettings, UserManager userManager, DirectoryManager directoryManager,
        IisManager iisManager, WindowsServiceManager windowsServiceManager, PowerShellManager powerShellManager,
        IUserInputService userInputService, ILogger<ConfigService> logger)
    {
        // Each dependency is checked for null once here, so later calls use the fields without
        // guards.
        _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
        _userInputService = userInputService ?? throw new ArgumentNullException(nameof(userInputService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _userManager = userManager ?? throw new ArgumentNullException(nameof(userManager));
        _directoryManager = directoryManager ?? throw new ArgumentNullException(nameof(directoryManager));
        _iisManager = iisManager ?? throw new ArgumentNullException(nameof(iisManager));
        _windowsServiceManager = windowsServiceManager ?? throw new ArgumentNullException(nameof(windowsServiceManager));
        _powerShellManager = powerShellManager ?? throw new ArgumentNullException(nameof(powerShellManager));
    }

    /// <summary>
    /// Replaces the options as a whole. Every command reads them live, so calling this between
    /// commands changes the filters and DryRun behavior of the next command.
    /// </summary>
    public void SetConfigOptions(IConfigOptions configOptions)
    {
        _configOptions = configOptions;
    }

    public void Setup()
    {
        // With no environments there is nothing to select, so setup ends before any prerequisite
        // is installed.
        if (_appSettings.Ambientes is null || _appSettings.Ambientes.Count == 0)
        {
            _logger.LogError("Impossível de configurar ambientes se não houver ambiente definido no appSettings.json ou variaveis de ambiente.");
            return;
        }

        // Prerequisites are machine-wide, so they run once before the loop and not once per
        // environment.
        InstalarPreRequisitos();

        foreach (var ambiente in _appSettings.Ambientes)
        {
            // A blank Ambiente option means every environment; otherwise only the one whose name
            // matches exactly, with case counted.
            if (!string.IsNullOrWhiteSpace(_configOptions!.Ambiente) && ambiente.Nome != _configOptions!.Ambiente)
            {
                _logger.LogInformation("Pulando configuração do ambiente {Nome}", ambiente.Nome);
                continue;
            }
            
            _ambiente = ambiente;
            // Called before the license is read on the next line, so that AmbienteAtual, also read
            // later in DefineVariaveisIAppSettings, refers to this environment. The client chosen
            // from that license drives product checks and variable prefixes in every step below.
            _appSettings.Ambientes.SetAmbienteAtual(ambiente.Nome);
            
            Sigla.DefineCliente(_appSettings.AmbienteAtual.Licença);
            _logger.LogInformation("Cliente: {Cliente}", Sigla.Cliente);
            
            _logger.LogInformation("Inicio configuração ambiente {Nome}", _ambiente.Nome);   
            
            // User creation comes first because CriarServicos later runs the service as
            // UsuarioAplicacoes, which this step fills in from a prompt when it is blank.
            CriarUsuario();
         
            CriarDiretorios();

            CriarIISPools();

            // With a product filter, only the product-scoped steps above do work. The service,
            // ACESSO.ini and the framework permission belong to the whole environment and are
            // skipped.
            if (_configOptions?.Produtos?.Count() > 0)
            {
                _logger.LogInformation("Configurando apenas produtos, pulando configuração do ambiente.");
                continue;
            }

            // When the UDL folder was new, CriarDiretorios has usually written ACESSO.ini already,
            // so CriarUDLs then finds the file and returns. The framework permission closes each
            // environment.
            CriarServicos();

            CriarUDLs();
            
            SetarPermissaoNetFramework();
        }
    }

    /// <summary>
    /// Pushes application settings to the IIS pool of every eligible product. Keys are resolved
    /// first. Then, for each environment, the method builds a fresh config, normalizes the domain,
    /// collects variables from IConfigAmbiente and then IAppSettings, and applies them pool by
    /// pool.
    /// </summary>
    public void SetEnvironmentVariables()
    {
        if (_appSettings.Ambientes is null || _appSettings.Ambientes.Count == 0)
        {
            _logger.LogError("Impossível configurar variáveis de ambiente sem ambientes definidos no appsettings.json.");
            return;
        }

        // Token keys are resolved once for all environments, so every pool written in this run
        // gets the same four values. Reading existing pools first keeps tokens already issued with
        // those keys usable.
        var (ixterenTokenKey, ixterenTokenIV, ixterenTokenJwtKey, ixterenTokenCodigo) = ObterOuGerarChavesIxterenToken();

        foreach (var ambiente in _appSettings.Ambientes)
        {
            if (!string.IsNullOrWhiteSpace(_configOptions!.Ambiente) && ambiente.Nome != _configOptions!.Ambiente)
            {
                _logger.LogTrace("Pulando ambiente {Nome}", ambiente.Nome);
                continue;
            }
            
            _ambiente = ambiente;

            _appSettings.Ambientes.SetAmbienteAtual(ambiente.Nome);

            Sigla.DefineCliente(_appSettings.AmbienteAtual.Licença);

            _logger.LogInformation("Definindo variáveis de ambiente para {Ambiente} - Cliente: {Cliente}", _ambiente.Nome, Sigla.Cliente);

            // Environments without products are skipped before their domain is touched or any
            // variable is collected.
            if (_ambiente.Produtos is null || _ambiente.Produtos.Count == 0)
            {
                _logger.LogWarning("Nenhum produto configurado para o ambiente {Nome}. Pulando.", _ambiente.Nome);
                continue;
            }

            // A new config per environment keeps one environment's variables from carrying into
            // the next. Only the UDL folder and the token values are seeded here; the two Define
            // methods fill in the rest.
            var config = new EnvironmentVariablesConfig
            {
                DiretorioUdls = _ambiente.DiretorioUDLs,
                IxterenTokenKey = ixterenTokenKey,
                IxterenTokenIV = ixterenTokenIV,
                IxterenTokenJwtKey = ixterenTokenJwtKey,
                IxterenTokenCodigo = ixterenTokenCodigo
            };

            // An empty domain falls back to the local host so the URL building below still has a
            // base. The change is stored on the environment itself.
            if (string.IsNullOrWhiteSpace(_ambiente.Dominio))
            {
                _logger.LogWarning("Domínio do ambiente está vazio. Variável de ambiente UrlMenu pode não ser aplicada corretamente.");
                _ambiente.Dominio = "http://localhost/";
            }

            if (!_ambiente.Dominio.ToLower().StartsWith("http") &&
                !_ambiente.Dominio.ToLower().StartsWith("https"))
            {
                _logger.LogWarning("Dominio não indicou http ou https, definindo https por default");
                _ambiente.Dominio = "https://" + _ambiente.Dominio;
            }
            
            // IConfigAmbiente is collected before IAppSettings. Both skip names already present,
            // so when the two produce the same formatted name, the IConfigAmbiente value is the
            // one kept.
            DefineVariaveisIConfigAmbiente(config);

            DefineVariaveisIAppSettings(config);
            
            foreach (var produto in _ambiente.Produtos)
            {
                // BackAcesso and Menu always pass this check; every other product needs the client
                // to own it.
                if (!PossuiProdutoAmbiente(produto.ProdutoIXTEREN))
                {
                    _logger.LogWarning("Cliente {Cliente} não possui produto '{Produto} ' disponivel nessa versão. Pulando.", 
                        Sigla.Cliente, produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }

                // A product without a pool, such as one run as a Windows service, has no pool to
                // receive variables.
                if (string.IsNullOrWhiteSpace(produto.IisPool))
                {
                    _logger.LogWarning("Produto {Produto} não possui pool configurado no arquivo 'appsettings.json'. Pulando.", produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }
                
                _logger.LogInformation("------ Inicio definição das variaveis de ambiente para o produto {Produto} no pool {IisPool}", produto.Produto, produto.IisPool);

                // The config built once for the environment is applied to each pool, so all
                // products of an environment receive identical variables.
                ApplyEnvironmentVariables(produto, config);
                
                _logger.LogInformation("------ Fim da definição das variaveis de ambiente para o produto {Produto} no pool {IisPool}", produto.Produto, produto.IisPool);
                
            }
        }
    }

    /// <summary>
    /// Shared by SetEnvironmentVariables and RenewKeys. DryRun must be explicitly true to skip;
    /// null and false both proceed. An exception that escapes is logged for this pool only, so the
    /// caller's loop goes on to the other pools.
    /// </summary>
    private void ApplyEnvironmentVariables(ProdutoConfig produto, EnvironmentVariablesConfig config)
    {
        if (_configOptions.DryRun.HasValue)
        {
            if (_configOptions.DryRun.Value)
            {
                _logger.LogInformation(
                    "Foi escolhida a opção DryRun as variaveis não serão definidas no pool. Pulando..");
                return;
            }
        }
        
        try
        {
            // Token keys are written before the empty-variables check so they still reach the pool
            // when there is nothing else to set. DefinirChavesIxterenToken catches its own
            // errors, so a failure there does not stop the remaining variables.
            DefinirChavesIxterenToken(produto.IisPool!, config.IxterenTokenKey, config.IxterenTokenIV, config.IxterenTokenJwtKey,
                config.IxterenTokenCodigo);

            // RenewKeys adds no application variables to its config. With a dictionary that starts
            // empty, its calls end here once the keys are written.
            if (config.VariaveisAmbienteAplicacoesIXTEREN.Count <= 0)
            {
                _logger.LogWarning("Nenhuma variavel de ambiente para as aplicações IXTEREN foi encontrada no config.");
                return;
            }

            SetaVariaveisAmbiente(produto, config);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Erro ao aplicar variáveis de ambiente no pool {IisPool}", produto.IisPool);
        }
    }

    /// <summary>
    /// Collects one variable per IAppSettings property. Values come from the config object by
    /// property name, with special rules for four names, or else from the environment's property of
    /// the same name. Blank values and names already collected are skipped.
    /// </summary>
    private void DefineVariaveisIAppSettings(EnvironmentVariablesConfig config)
    {
        // The license of the current environment supplies the deployment environment. A null
        // licence info leaves prodEnvironment null, and the Ambiente variable then defaults to
        // PRD.
        var licenceInfo = IXTEREN.Token.Infraestrutura.TokenService.ExtrairInformacaoLicenca(_appSettings.AmbienteAtual.Licença);

        var prodEnvironment = licenceInfo?.DeploymentEnvironment.ToString();
        // Names come from the interface type, so a property added to IAppSettings becomes a
        // variable here with no other change, provided some value can be found for it.
        var propertyNames = typeof(IAppSettings).GetProperties().Select(p => p.Name);

        foreach (var propName in propertyNames)
        {
            if (string.IsNullOrEmpty(propName)) continue;
            // Gets the client prefix, so Sigla.Cliente must already be set for the current
            // environment.
            string variableName = FormatarNomeVariavel(propName);
            // Case is ignored when matching, so DiretorioUdls finds
            // EnvironmentVariablesConfig.DiretorioUdls. In the switch below, DiretorioUdls and
            // DiretorioGED prefer a non-blank config value over the environment's folder, and
            // Ambiente takes the licence value or PRD. Produto is 2 when the UDL folder path
            // contains cartao in any case and 1 otherwise; a folder ending in \Cartao gives 2. Any
            // other name takes the config value, then the environment property of that exact name
            // read by reflection, then empty.
            var configValue = GetConfigValueCaseInsensitive(config, propName);

            // Special handling for specific properties
            string value = propName switch
            {
                "DiretorioUdls" =>
                    !string.IsNullOrWhiteSpace(configValue) ? configValue : _ambiente.DiretorioUDLs ?? string.Empty,
                "DiretorioGED" => !string.IsNullOrWhiteSpace(configValue) ? configValue : _ambiente.DiretorioGED ??
                                  string.Empty,
                "Ambiente" => prodEnvironment ?? "PRD",
                "Produto" => _ambiente.DiretorioUDLs?.Contains("cartao", StringComparison.CurrentCultureIgnoreCase) ==
                             true
                    ? "2"
                    : "1",
                _ => configValue ?? _ambiente.GetType().GetProperty(propName)?.GetValue(_ambiente)?.ToString() ?? string.Empty
            };

            // A blank value produces no entry at all, so this run does not write that variable to
            // the pool, leaving whatever the pool already holds.
            if (string.IsNullOrWhiteSpace(value))
            {
                _logger.LogDebug("Valor para IAppSettings {Prop} está vazio. Variavel {Var} não aplicada.", propName,
                    variableName);
                continue;
            }

            // The first writer wins: a value collected earlier under the same formatted name is
            // kept, and the Add below cannot throw on a duplicate.
            if (config.VariaveisAmbienteAplicacoesIXTEREN.ContainsKey(variableName))
            {
                _logger.LogDebug("Variavel {Var} já existe. Pulando definição.", variableName);
                continue;
            }

            _logger.LogInformation("Adicionando variavel IAppSettings {Prop} - {Var} = {Value}", propName, variableName,
                ConfigurationValueDisplay.Format(propName, value));
            config.VariaveisAmbienteAplicacoesIXTEREN.Add(variableName, value);

            #region Legados
            // Ambiente is also published under the prefixed legacy name Sistema_Ambiente with the
            // same value. TryAdd leaves any value already stored under that name untouched.
            if (propName == nameof(IAppSettings.Ambiente))
            {
                _logger.LogDebug("Adicionando variavel legada Sistema_Ambiente");
                variableName = FormatarNomeVariavel("Sistema_Ambiente");
                if (config.VariaveisAmbienteAplicacoesIXTEREN.TryAdd(variableName, value))
                {
                    _logger.LogDebug("Variavel legada Sistema_Ambiente adicionada com sucesso");
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Collects one variable per IConfigAmbiente property. A non-blank value from the config object
    /// wins; otherwise ObterValorPorPropriedade derives one from the environment's products, domain
    /// and legacy properties.
    /// </summary>
    private void DefineVariaveisIConfigAmbiente(EnvironmentVariablesConfig config)
    {
        var propertyNames = typeof(IConfigAmbiente).GetProperties().Select(p => p.Name);
        foreach (var propName in propertyNames)
        {
            var variableName = FormatarNomeVariavel(propName);
            // Prioridade: valor do config.json, senão valor legado, senão default
            var configValue = GetConfigValueCaseInsensitive(config, propName);
            var value = string.Empty;
            if (!string.IsNullOrWhiteSpace(configValue))
            {
                _logger.LogDebug("Encontrou valor no config {PropName} - {PropValue}", propName, ConfigurationValueDisplay.Format(propName, configValue));
                value = configValue;
            }
            else
            {
                _logger.LogDebug("Tenta obter valor da propriedade {PropName}", propName);
                // Fluxo antigo para produtos e Dominio
                value = ObterValorPorPropriedade(propName);
            }

            // Empty results, such as URLs for products this environment does not have, are left
            // out rather than written as empty variables.
            if (string.IsNullOrWhiteSpace(value))
            {
                _logger.LogDebug("Valor para IConfigAmbiente {Prop} está vazio. Variavel {Var} não aplicada.",
                    propName, variableName);
                continue;
            }

            if (config.VariaveisAmbienteAplicacoesIXTEREN.ContainsKey(variableName))
            {
                _logger.LogDebug("Variavel {Var} já existe. Pulando definição.", variableName);
                continue;
            }

            _logger.LogInformation("Adicionando variavel IConfigAmbiente {Prop} - {Var} = {Value}", propName,
                variableName, ConfigurationValueDisplay.Format(propName, value));
            config.VariaveisAmbienteAplicacoesIXTEREN.Add(variableName, value);
        }
    }

    /// <summary>
    /// Maps an IConfigAmbiente property name to a value. URL names resolve through the product
    /// list, and some fall back to a related product. Key names read a product's ApiKey. Unmatched
    /// names try an Obsolete environment property and then the pattern matching in
    /// TentaEncontrarPropriedadeNaoMapeada. Several cases also accept a second, literal name.
    /// </summary>
    private string ObterValorPorPropriedade(string propName)
    {
        switch (propName)
        {
            case nameof(IConfigAmbiente.UrlAcesso):
                // UrlAcesso uses this environment's own BackAcesso product. The three access
                // variants below may take BackAcesso from another environment that shares the
                // license.
                return BuscarUrlDeProduto(ProdutoIXTEREN.BackAcesso);
            case nameof(IConfigAmbiente.UrlAcessoCartao):
                return ResolverUrlAcessoProduto(_appSettings.Ambientes!, _ambiente!, ProdutoIXTEREN.FrontCartao);
            case nameof(IConfigAmbiente.UrlAcessoConsig):
                return ResolverUrlAcessoProduto(_appSettings.Ambientes!, _ambiente!, ProdutoIXTEREN.FrontConsignado);
            case nameof(IConfigAmbiente.UrlAcessoFgts):
                // FGTS access falls back to the environment holding FrontConsignado when no
                // environment with the same license has FrontFGTS.
                return ResolverUrlAcessoProduto(_appSettings.Ambientes!, _ambiente!, ProdutoIXTEREN.FrontFGTS,
                    ProdutoIXTEREN.FrontConsignado);
            case "URL_FrontConsig":
            case nameof(IConfigAmbiente.UrlFrontConsig):
                return BuscarUrlDeProduto(ProdutoIXTEREN.FrontConsignado);
            case "URL_FrontCartao":
            case nameof(IConfigAmbiente.UrlFrontCartao):
                return BuscarUrlDeProduto(ProdutoIXTEREN.FrontCartao);
            case "URL_FrontFGTS":
            case nameof(IConfigAmbiente.UrlFrontFgts):
                // NuloSeVazio turns an empty string into null so that ?? can fall through. With no
                // FrontFGTS folder configured, the consigned front URL is used instead.
                return NuloSeVazio(BuscarUrlDeProduto(ProdutoIXTEREN.FrontFGTS)) ?? BuscarUrlDeProduto(ProdutoIXTEREN.FrontConsignado);
            case nameof(IConfigAmbiente.UrlBackConsig):
            case "URL_BackOfficeConsig":
                return BuscarUrlDeProduto(ProdutoIXTEREN.BackConsignado);
            case nameof(IConfigAmbiente.UrlBackCartao):
            case "URL_BackOfficeCartao":
                return BuscarUrlDeProduto(ProdutoIXTEREN.BackCartao);
            case nameof(IConfigAmbiente.UrlBackFgts):
            case "URL_BackOfficeFGTS":
                return BuscarUrlDeProduto(ProdutoIXTEREN.BackFGTS);
            case nameof(IConfigAmbiente.UrlMenu):
                return BuscarUrlDeProduto(ProdutoIXTEREN.Menu);
            case nameof(IConfigAmbiente.UrlComissoesConsig):
            {
                // Commission URLs stay empty unless the client has the matching system. When it
                // does, the system-specific commissions API is preferred and the shared
                // ApiComissoes is the fallback. The two cases below follow the same rule.
                if (!_ambiente.SiglaCliente.PossuiSistemas(TiposSistema.EmprestimoConsignado))
                {
                    return string.Empty;
                }

                return NuloSeVazio(BuscarUrlDeProduto(ProdutoIXTEREN.ApiComissoesConsignado)) ?? BuscarUrlDeProduto(ProdutoIXTEREN.ApiComissoes);
            }
            case nameof(IConfigAmbiente.UrlComissoesCartao):
            {
                if (!_ambiente.SiglaCliente.PossuiSistemas(TiposSistema.CartaoConsignado))
                {
                    return string.Empty;
                }

                return NuloSeVazio(BuscarUrlDeProduto(ProdutoIXTEREN.ApiComissoesCartao)) ?? BuscarUrlDeProduto(ProdutoIXTEREN.ApiComissoes);
            }
            case nameof(IConfigAmbiente.UrlComissoesFgts):
            {
                if (!_ambiente.SiglaCliente.PossuiSistemas(TiposSistema.FGTS))
                {
                    return string.Empty;
                }

                return NuloSeVazio(BuscarUrlDeProduto(ProdutoIXTEREN.ApiComissoesFGTS)) ?? BuscarUrlDeProduto(ProdutoIXTEREN.ApiComissoes);
            }
            case nameof(IConfigAmbiente.UrlAppContabil):
                return BuscarUrlDeProduto(ProdutoIXTEREN.AppContabil);
            case nameof(IConfigAmbiente.UrlApiAcesso):
            case "URL_WebApiAcesso":
                return BuscarUrlDeProduto(ProdutoIXTEREN.ApiAcesso);
            case nameof(IConfigAmbiente.UrlApiGed):
                return BuscarUrlDeProduto(ProdutoIXTEREN.ApiGED);
            case nameof(IConfigAmbiente.UrlApiRela):
                return BuscarUrlDeProduto(ProdutoIXTEREN.ApiRelaBancoSELVOVANMais);
            case nameof(IConfigAmbiente.UrlApiConsig):
                return BuscarUrlDeProduto(ProdutoIXTEREN.ApiConsignado);
            case nameof(IConfigAmbiente.UrlApiCartao):
                return BuscarUrlDeProduto(ProdutoIXTEREN.ApiCartao);
            case nameof(IConfigAmbiente.UrlWsCartao):
                return BuscarUrlDeProduto(ProdutoIXTEREN.ServicosWebCartao);
            case nameof(IConfigAmbiente.UrlWsConsig):
                return BuscarUrlDeProduto(ProdutoIXTEREN.ServicosWebConsignado);
            case nameof(IConfigAmbiente.UrlWsFgts):
                return BuscarUrlDeProduto(ProdutoIXTEREN.ServicosWebFGTS);
            case nameof(IConfigAmbiente.WebhookKeyFrontCartao):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.FrontCartao);
            case nameof(IConfigAmbiente.WebhookKeyFrontConsig):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.FrontConsignado);
            case nameof(IConfigAmbiente.WebhookKeyFrontFGTS):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.FrontFGTS);
            case nameof(IConfigAmbiente.WebhookKeyBackCartao):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.BackCartao);
            case nameof(IConfigAmbiente.WebhookKeyBackConsig):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.BackConsignado);
            case nameof(IConfigAmbiente.WebhookKeyBackFgts):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.BackFGTS);
            case nameof(IConfigAmbiente.WebhookKeyFrontComissoes):
                // Tries four commission products in order and takes the first non-blank key. The
                // last product's result is returned even when it is empty.
                return NuloSeVazio(BuscarApiKeyDeProduto(ProdutoIXTEREN.ApiComissoes)) ??
                       NuloSeVazio(BuscarApiKeyDeProduto(ProdutoIXTEREN.ApiComissoesCartao)) ??
                       NuloSeVazio(BuscarApiKeyDeProduto(ProdutoIXTEREN.ApiComissoesConsignado)) ??
                       BuscarApiKeyDeProduto(ProdutoIXTEREN.ApiComissoesFGTS);
            case nameof(IConfigAmbiente.ApiKeyGed):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.ApiGED);
            case nameof(IConfigAmbiente.ApiKeyRela):
                return BuscarApiKeyDeProduto(ProdutoIXTEREN.ApiRelaBancoSELVOVANMais);
            case nameof(IConfigAmbiente.ApiKeyAcesso):
            case "WebApiAcesso_Key":
                // Access key resolution prefers BackAcesso and then ApiAcesso, as
                // ResolverApiKeyAcesso shows.
                return ResolverApiKeyAcesso(_ambiente.Produtos!);
            default:
            {
                // Unmatched names first look for a public instance property of the environment
                // with the same name, case ignored and marked Obsolete. A null from that lookup
                // moves on to pattern matching.
                var valorLegado = BuscarValorLegado(propName);
                if (valorLegado is not null)
                {
                    return valorLegado;
                }

                return TentaEncontrarPropriedadeNaoMapeada(propName);
            }
        }
    }

    /// <summary>
    /// Returns the first non-blank ApiKey of a BackAcesso product, else that of an ApiAcesso
    /// product, else an empty string. Example: a BackAcesso with a blank key and an ApiAcesso with
    /// key k gives k.
    /// </summary>
    internal static string ResolverApiKeyAcesso(IEnumerable<ProdutoConfig> produtos)
    {
        return produtos.FirstOrDefault(produto =>
                       produto.ProdutoIXTEREN == ProdutoIXTEREN.BackAcesso && !string.IsNullOrWhiteSpace(produto.ApiKey))?.ApiKey
                   ?? produtos.FirstOrDefault(produto =>
                       produto.ProdutoIXTEREN == ProdutoIXTEREN.ApiAcesso && !string.IsNullOrWhiteSpace(produto.ApiKey))
                       ?.ApiKey
                   ?? string.Empty;
    }

    /// <summary>
    /// Pattern-based fallback for IConfigAmbiente names without an explicit case. Url names look
    /// for a product whose enum name appears in the rest of the name. Key names test the full name
    /// the same way. Any other name may read an Obsolete environment property.
    /// </summary>
    private string TentaEncontrarPropriedadeNaoMapeada(string propName)
    {
        // Dynamic mapping for URL properties that are not explicitly defined
        if (propName.StartsWith("Url", StringComparison.OrdinalIgnoreCase))
        {
            _logger.LogDebug("Tenta encontrar valor de URL para {PropName}", propName);

            // Every url is removed from the lowercased name, and each product's lowercased enum
            // name is tested as a substring; the first match in Produtos order wins. Example:
            // UrlMenu becomes menu, which contains menu, so the Menu product's folder gives
            // Dominio, then its last folder segment, then a slash.
            var produto = _ambiente.Produtos!
               .FirstOrDefault(p => propName.ToLower().Replace("url", "").Contains(p.ProdutoIXTEREN.ToString().ToLower()));

            if (produto is not null && !string.IsNullOrWhiteSpace(produto.DiretorioApp))
            {
                _logger.LogDebug("Encontrou produto correspondente para a propriedade {PropName} - {DiretorioApp}",
                    propName, produto.DiretorioApp);
                var diretorio = Path.GetFileName(produto.DiretorioApp);
                return _ambiente.Dominio.TrimEnd('/') + '/' + diretorio + '/';
            }

            // Reached only when no product matched or the match had no folder. UrlMenu and names
            // containing frontconsig, backconsig or frontfgts get a second lookup by product type;
            // any other Url name returns empty at once.
            if (propName == "UrlMenu")
            {
                _logger.LogDebug("Fallback especial para UrlMenu");
                var menu = _ambiente.Produtos!.FirstOrDefault(p => p.ProdutoIXTEREN == ProdutoIXTEREN.Menu)?.DiretorioApp;
                if (string.IsNullOrWhiteSpace(menu))
                {
                    _logger.LogWarning("Não foi possível encontrar Menu");
                }
                else
                {
                    var diretorio = Path.GetFileName(menu);
                    return _ambiente.Dominio.TrimEnd('/') + '/' + diretorio + '/';
                }
            }
            else if (propName.ToLower().Contains("frontconsig"))
            {
                var consig = _ambiente.Produtos?.FirstOrDefault(p =>
                    p.ProdutoIXTEREN == ProdutoIXTEREN.FrontConsignado);
                if (consig is null)
                {
                    _logger.LogWarning("Não foi possível encontrar front consig");
                }
                else
                {
                    var diretorio = Path.GetFileName(consig.DiretorioApp);
                    return _ambiente.Dominio.TrimEnd('/') + '/' + diretorio + '/';
                }
            }
            else if (propName.ToLower().Contains("backconsig"))
            {
                var consig = _ambiente.Produtos?.FirstOrDefault(p =>
                    p.ProdutoIXTEREN == ProdutoIXTEREN.BackConsignado);
                if (consig is null)
                {
                    _logger.LogWarning("Não foi possível encontrar back consig");
                }
                else
                {
                    var diretorio = Path.GetFileName(consig.DiretorioApp);
                    return _ambiente.Dominio.TrimEnd('/') + '/' + diretorio + '/';
                }
            }
            else if (propName.ToLower().Contains("frontfgts"))
            {
                // Front FGTS falls back to the FrontConsignado folder when no FrontFGTS product
                // exists, just as the UrlFrontFgts case does.
                var fgts = _ambiente.Produtos?.FirstOrDefault(p => p.ProdutoIXTEREN == ProdutoIXTEREN.FrontFGTS);
                if (fgts is null)
                {
                    _logger.LogWarning("Não foi possível encontrar front fgts");
                    fgts = _ambiente.Produtos?.FirstOrDefault(p => p.ProdutoIXTEREN == ProdutoIXTEREN.FrontConsignado);
                }

                if (fgts is null)
                {
                    _logger.LogWarning("Não foi possível encontrar front fgts declarado como frontConsignado");
                }
                else
                {
                    var diretorio = Path.GetFileName(fgts.DiretorioApp);
                    return _ambiente.Dominio.TrimEnd('/') + '/' + diretorio + '/';
                }
            }
            else
            {
                _logger.LogDebug("Não foi possível encontrar produto correspondente para a propriedade {PropName}",
                    propName);
                return string.Empty;
            }

            // Reached when one of the special cases above found no product or no folder.
            _logger.LogDebug("Não soube encontrar propriedade {PropName}", propName);
            return string.Empty;
        }
        // Dynamic mapping for WebhookKey properties that are not explicitly defined
        else if (propName.ToLower().StartsWith("webhookkey") || propName.ToLower().StartsWith("apikey"))
        {
            _logger.LogDebug("Tenta encontrar valor de chave para {PropName}", propName);

            // Key names are matched by testing each product's lowercased enum name against the
            // whole lowercased property name.
            var produto = _ambiente.Produtos!.FirstOrDefault(p =>
                 propName.ToLower().Contains(p.ProdutoIXTEREN.ToString().ToLower()));

            // For names starting with api, apikey is collapsed to api and the match is retried.
            // Example: ApiKeyGed lowercases to apikeyged, which does not contain apiged; after the
            // replacement it is apiged, which matches the ApiGED product.
            if (produto is null && propName.ToLower().StartsWith("api"))
            {
                _logger.LogDebug(
                     "Tentando fallback removendo 'api' do nome do produto para {PropName}",
                     propName);
                produto = _ambiente.Produtos!.FirstOrDefault(p =>
                     propName.ToLower().Replace("apikey", "api").Contains(p.ProdutoIXTEREN.ToString().ToLower()));
            }

            if (produto is null)
            {
                _logger.LogWarning("Não foi possível encontrar produto correspondente para a propriedade {PropName}",
                     propName);
                return string.Empty;
            }

            // A matched product with a null key yields empty, which DefineVariaveisIConfigAmbiente
            // then leaves out.
            return produto.ApiKey ?? string.Empty;
        }

        _logger.LogDebug("Fallback para variaveis legadas - {Name}", propName);

        // Last resort for names that are neither Url nor key names. It does the same
        // Obsolete-property lookup as BuscarValorLegado but returns empty instead of null.
        var prop = _ambiente.GetType().GetProperty(propName,
            BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

        if (prop != null && prop.GetCustomAttribute<ObsoleteAttribute>() is not null)
        {
            _logger.LogDebug("Encontrou propriedade legada {Name}", prop.Name);
            return prop.GetValue(_ambiente)?.ToString() ?? string.Empty;
        }

        _logger.LogDebug("Propriedade legada {Name} não encontrada", propName);
        return string.Empty;
    }

    private string? BuscarUrlDeProduto(ProdutoIXTEREN produto)
    {
        var p = _ambiente.Produtos?.FirstOrDefault(p => p.ProdutoIXTEREN == produto);
        if (p is null)
        {
            _logger.LogDebug("Produto {Produto} não configurado nesse ambiente {Ambiente}",
                produto, _ambiente.Nome);
            return string.Empty;
        }
        else if (string.IsNullOrWhiteSpace(p.DiretorioApp))
        {
            _logger.LogDebug("Produto {Produto} não possui diretorio configurado no {Ambiente}",
                produto, _ambiente.Nome);
            return string.Empty;
        }
        else
        {
            _logger.LogDebug("Encontrou produto correspondente: {Produto} - {DiretorioApp}",
                produto, p.DiretorioApp);

            var diretorio = Path.GetFileName(p.DiretorioApp);
            // The test is on the enum name, so any product whose name includes Api, such as
            // ApiComissoes or ApiConsignado, is treated as an API here.
            if (produto.ToString().ToLower().Contains("api") && !p.IsExternal)
            {
                return $"http://localhost/{diretorio}/";
            }
            
            return _ambiente.Dominio.TrimEnd('/') + '/' + diretorio + '/';
        }
    }

    /// <summary>
    /// Finds the environment that should supply an access URL for a front product. Candidates are
    /// the current environment plus any environment whose license is the same non-blank string,
    /// compared ordinally. The first candidate in settings order holding produtoReferencia is
    /// chosen, else the first holding the fallback product. The URL comes from that environment's
    /// BackAcesso folder and domain.
    /// </summary>
    internal static string? ResolverUrlAcessoProduto(
        IEnumerable<Ambiente> ambientes,
        Ambiente ambienteAtual,
        ProdutoIXTEREN produtoReferencia,
        ProdutoIXTEREN? produtoReferenciaFallback = null)
    {
        if (ambientes is null)
            return string.Empty;

        // ReferenceEquals keeps the current environment as a candidate even when its license is
        // blank. A blank license matches no other environment.
        var ambientesMesmaLicenca = ambientes
           .Where(ambiente => ReferenceEquals(ambiente, ambienteAtual) ||
                               (!string.IsNullOrWhiteSpace(ambienteAtual.Licença)
                                && string.Equals(ambiente.Licença, ambienteAtual.Licença, StringComparison.Ordinal)));

        var ambienteReferencia = ambientesMesmaLicenca.FirstOrDefault(
            ambiente => ambiente.Produtos?.Any(produto => produto.ProdutoIXTEREN == produtoReferencia) == true);

        if (ambienteReferencia is null && produtoReferenciaFallback.HasValue)
        {
            ambienteReferencia = ambientesMesmaLicenca.FirstOrDefault(
                ambiente => ambiente.Produtos?.Any(produto => produto.ProdutoIXTEREN == produtoReferenciaFallback.Value) == true);
        }

        var produto = ambienteReferencia?.Produtos?.FirstOrDefault(produto => produto.ProdutoIXTEREN == ProdutoIXTEREN.BackAcesso);

        // Empty when the chosen environment has no BackAcesso product, no folder for it, or no
        // domain.
        if (produto is null || string.IsNullOrWhiteSpace(produto.DiretorioApp) ||
            string.IsNullOrWhiteSpace(ambienteReferencia?.Dominio))
            return string.Empty;

        // Trailing separators are trimmed before splitting on both kinds of slash, so a folder
        // written as ...\Acesso\ or .../Acesso still yields Acesso.
        var diretorioSegments = produto.DiretorioApp.TrimEnd('\\', '/').Split('\\', '/');
        var diretorio = diretorioSegments.Last();

        if (!string.IsNullOrWhiteSpace(diretorio))
        {
            return ambienteReferencia.Dominio.TrimEnd('/') + '/' + diretorio + '/';
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the product's ApiKey, or empty. A product absent from the environment is warned
    /// about only when the client owns it; otherwise it is passed over without a warning.
    /// </summary>
    private string? BuscarApiKeyDeProduto(ProdutoIXTEREN produto)
    {
        var p = _ambiente.Produtos?.FirstOrDefault(p => p.ProdutoIXTEREN == produto);

        if (p is null)
        {
            if (Sigla.Cliente.PossuiProduto(produto))
            {
                _logger.LogWarning(
                    "Não foi possível encontrar produto correspondente para buscar API Key/Webhook: {Produto}",
                    produto);
            }

            return string.Empty;
        }

        return p.ApiKey ?? string.Empty;
    }

    /// <summary>
    /// Converts null, empty or whitespace to null so lookups can be chained with ??; any other
    /// value passes through unchanged.
    /// </summary>
    private static string? NuloSeVazio(string? valor)
    {
        return string.IsNullOrWhiteSpace(valor) ? null : valor;
    }

    /// <summary>
    /// Returns the value of a public instance property of the environment with this name, case
    /// ignored, but only when that property is marked Obsolete. A missing, unmarked or null-valued
    /// property gives null, which lets ObterValorPorPropriedade move on to pattern matching.
    /// </summary>
    private string? BuscarValorLegado(string propName)
    {
        var prop = _ambiente.GetType().GetProperty(propName,
            BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

        if (prop != null && prop.GetCustomAttribute<ObsoleteAttribute>() is not null)
        {
            _logger.LogDebug("Encontrou propriedade legada {Name}", prop.Name);
            return prop.GetValue(_ambiente)?.ToString();
        }

        _logger.LogDebug("Propriedade legada {Name} não encontrada ou não marcada como Obsolete", propName);

        return null;
    }

    /// <summary>
    /// Writes every collected variable to the product's pool once the pool is confirmed to exist.
    /// For the BackAcesso pool it also writes one variable per product in the environment whose
    /// folder holds an NLog.config, named with the client prefix, the product and _LOG_CONFIG_PATH,
    /// and holding that file's full path.
    /// </summary>
    private void SetaVariaveisAmbiente(ProdutoConfig produto, EnvironmentVariablesConfig config)
    {
        var iisPool = produto.IisPool;

        // A pool that does not exist ends this method with a warning, and this method writes
        // nothing to it.
        if (!IisManager.PoolExists(iisPool!))
        {
            _logger.LogWarning("Pool '{Pool}' não encontrado. Não será possível definir as variaveis de ambiente.", iisPool);
            return;
        }

        foreach (var variavelAmbiente in config.VariaveisAmbienteAplicacoesIXTEREN)
        {
            _iisManager.SetApplicationPoolEnvironmentVariable(iisPool!, variavelAmbiente.Key, variavelAmbiente.Value);
        }

        if (produto.ProdutoIXTEREN == ProdutoIXTEREN.BackAcesso)
        {
            _logger.LogDebug("Produto é Acesso, aplicando configuração específica do NLog.config");

            foreach (var produtoConfig in _ambiente!.Produtos!)
            {
                // Example: an ApiGED product whose folder holds NLog.config yields a variable
                // named with the client prefix followed by ApiGED_LOG_CONFIG_PATH. It is written
                // on the BackAcesso pool, not on the ApiGED pool.
                var nlogPath = Path.Combine(Path.GetFullPath(produtoConfig.DiretorioApp!), "NLog.config");
                
                _logger.LogDebug("Verificando existência do arquivo de configuração do NLog para o produto {Produto} no caminho {Path}", 
                    produtoConfig.ProdutoIXTEREN, nlogPath);

                if (!File.Exists(nlogPath))
                {
                    _logger.LogDebug("Arquivo de configuração do NLog não encontrado em {Path}. Variável de ambiente LOG_CONFIG_PATH não será definida.",
                        nlogPath);
                    continue;
                }
                
                _logger.LogDebug("Arquivo de configuração do NLog encontrado para o produto {Produto}. Definindo variável de ambiente LOG_CONFIG_PATH.",
                    produtoConfig.ProdutoIXTEREN);
                
                _iisManager.SetApplicationPoolEnvironmentVariable(
                    iisPool!,
                    FormatarNomeVariavel($"{produtoConfig.ProdutoIXTEREN}_LOG_CONFIG_PATH", true),
                    nlogPath);
            }
        }
    }

    /// <summary>
    /// Lists, through IisManager, the variables of each eligible product pool. Besides the
    /// environment filter, it honors the product filter, comparing against each product's Produto
    /// value.
    /// </summary>
    public void ListEnvironmentVariables()
    {
        if (_appSettings.Ambientes is null || _appSettings.Ambientes.Count == 0)
        {
            _logger.LogError("Impossível de listar variaveis de ambiente ambientes se não houver ambiente definido no arquivo 'appSettings.json'.");
            return;
        }

        foreach (var ambiente in _appSettings.Ambientes)
        {
            if (!string.IsNullOrWhiteSpace(_configOptions!.Ambiente) && ambiente.Nome != _configOptions!.Ambiente)
            {
                _logger.LogTrace("Pulando listagem do ambiente {Nome}", ambiente.Nome);
                continue;
            }
            
            // The same current-environment and client setup as the other commands, so the product
            // checks below use this environment's client.
            _ambiente = ambiente;

            _appSettings.Ambientes.SetAmbienteAtual(ambiente.Nome);
            
            Sigla.DefineCliente(_appSettings.AmbienteAtual.Licença);
            
            _logger.LogInformation("Definindo variaveis de ambiente do ambiente {Nome} - Cliente {Cliente}", _ambiente.Nome, Sigla.Cliente);

            if (_ambiente.Produtos is null || _ambiente.Produtos.Count == 0)
            {
                _logger.LogWarning("Nenhum produto configurado para o ambiente {Nome}. Pulando listagem de variaveis para esse ambiente.", _ambiente.Nome);
                continue;
            }

            foreach (var produto in _ambiente.Produtos)
            {
                // With a non-empty product filter only listed products are shown; an empty filter
                // lists them all.
                if (_configOptions.Produtos.Any() && !_configOptions.Produtos.Contains(produto.Produto))
                {
                    _logger.LogDebug("Pulando produto {Produto}", produto.Produto);
                    continue;
                }

                if (!PossuiProdutoAmbiente(produto.ProdutoIXTEREN))
                {
                    _logger.LogDebug("Não possui produto {NomeProduto}", produto.ProdutoIXTEREN.ToDefaultValue());

                    continue;
                }

                if (string.IsNullOrWhiteSpace(produto.IisPool))
                {
                    _logger.LogTrace("Produto {Produto} não utiliza pool. Pulando listagem de variaveis de pool ...",
                        produto.ProdutoIXTEREN.ToDefaultValue());

                    continue;
                }
                
                _logger.LogInformation("Listando variaveis do produto {Produto}", produto.Produto);
                
                _iisManager.ListApplicationPoolEnvironmentVariables(produto.IisPool);
            }
        }
    }

    /// <summary>
    /// Removes pool variables for every eligible product after a typed confirmation. It does not
    /// read DryRun or the product filter, so the confirmation is the only point where the run can
    /// be stopped.
    /// </summary>
    public void RemoveEnvironmentVariables()
    {
        if (_appSettings.Ambientes is null || _appSettings.Ambientes.Count == 0)
        {
            _logger.LogError("Impossível remover variáveis de ambiente sem ambientes definidos no appsettings.json.");
            return;
        }

        _logger.LogWarning("Atenção!!! Essa operação irá remover as variáveis de ambiente de todos os pools configurados.");
        _logger.LogWarning("Essa operação não pode ser desfeita e pode afetar o funcionamento das aplicações.");

        // Only S, in either case, goes ahead; any other answer cancels before any pool is touched.
        var confirm =
            _userInputService.GetRequiredInput("Tem certeza que deseja remover as variáveis de ambiente? (S/N): ");
        if (!confirm.Equals("S", StringComparison.OrdinalIgnoreCase))
        {
            _logger.LogInformation("Operação cancelada pelo usuário.");
            return;
        }

        foreach (var ambiente in _appSettings.Ambientes)
        {
            if (!string.IsNullOrWhiteSpace(_configOptions!.Ambiente) && ambiente.Nome != _configOptions!.Ambiente)
            {
                _logger.LogTrace("Pulando remoção do ambiente {Nome}", ambiente.Nome);
                continue;
            }
            
            _ambiente = ambiente;

            _appSettings.Ambientes.SetAmbienteAtual(ambiente.Nome);
            
            Sigla.DefineCliente(_appSettings.AmbienteAtual.Licença);
            
            _logger.LogTrace("Cliente: {Cliente}", Sigla.Cliente);

            if (_ambiente.Produtos is null || _ambiente.Produtos.Count == 0)
            {
                _logger.LogWarning("Nenhum produto configurado para o ambiente {Nome}. Pulando.", _ambiente.Nome);
                continue;
            }

            foreach (var produto in _ambiente.Produtos)
            {
                if (!PossuiProdutoAmbiente(produto.ProdutoIXTEREN))
                {
                    _logger.LogTrace("Produto {Produto} não possui ambiente ativo. Pulando.", produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }

                if (string.IsNullOrWhiteSpace(produto.IisPool))
                {
                    _logger.LogTrace("Produto {Produto} não possui pool configurado. Pulando.", produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }

                // Failures are caught per pool so the remaining pools are still processed.
                try
                {
                    _logger.LogInformation("Removendo variáveis de ambiente do pool {IisPool}", produto.IisPool);
                    _iisManager.RemoveApplicationPoolEnvironmentVariable(produto.IisPool);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Erro ao remover variáveis do pool {IisPool}", produto.IisPool);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the four token values on every eligible pool with newly generated ones, whereas
    /// SetEnvironmentVariables reuses existing keys. The set is generated once, so every
    /// environment processed in this run shares it.
    /// </summary>
    public void RenewKeys()
    {
        if (_appSettings.Ambientes is null || _appSettings.Ambientes.Count == 0)
        {
            _logger.LogError("Impossível renovar variáveis IXTEREN.TOKEN sem ambientes definidos no appsettings.json.");
            return;
        }

        _logger.LogInformation("Renovando variáveis de ambiente IXTEREN.TOKEN");

        var (tokenKey, tokenIV, tokenJwtKey, tokenCodigo) = GerarChavesIxterenToken();

        foreach (var ambiente in _appSettings.Ambientes)
        {
            if (!string.IsNullOrWhiteSpace(_configOptions!.Ambiente) && ambiente.Nome != _configOptions!.Ambiente)
            {
                _logger.LogTrace("Pulando renovação de ambiente {Nome}", ambiente.Nome);
                continue;
            }
            
            _ambiente = ambiente;

            _appSettings.Ambientes.SetAmbienteAtual(ambiente.Nome);
            
            Sigla.DefineCliente(_appSettings.AmbienteAtual.Licença);
            
            _logger.LogTrace("Cliente: {Cliente}", Sigla.Cliente);

            if (_ambiente.Produtos is null || _ambiente.Produtos.Count == 0)
            {
                _logger.LogWarning("Nenhum produto configurado para o ambiente {Nome}. Pulando.", _ambiente.Nome);
                continue;
            }

            // Only the token fields are set; no application variables are collected here.
            var config = new EnvironmentVariablesConfig
            {
                IxterenTokenKey = tokenKey,
                IxterenTokenIV = tokenIV,
                IxterenTokenJwtKey = tokenJwtKey,
                IxterenTokenCodigo = tokenCodigo
            };

            foreach (var produto in _ambiente.Produtos)
            {
                if (!PossuiProdutoAmbiente(produto.ProdutoIXTEREN))
                {
                    _logger.LogTrace("Produto {Produto} não possui ambiente ativo. Pulando.", produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }

                if (string.IsNullOrWhiteSpace(produto.IisPool))
                {
                    _logger.LogTrace("Produto {Produto} não possui pool configurado. Pulando.", produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }

                // DryRun true still skips the write, inside ApplyEnvironmentVariables.
                ApplyEnvironmentVariables(produto, config);
            }
        }
    }

    /// <summary>
    /// Applies or reports IIS hardening for one named site. DryRun null counts as false, and
    /// SecureStatus asks only for the current state. The status IisManager returns is logged as it
    /// is.
    /// </summary>
    public void SecureServer()
    {
        if (string.IsNullOrWhiteSpace(_configOptions.IisSite))
        {
            // The site name is mandatory and is trimmed before use.
            throw new ArgumentException("Informe --iis-site com o nome exato do site IIS.");
        }

        var options = new IisSecurityOptions
        {
            SiteName = _configOptions.IisSite!.Trim(),
            HstsMaxAgeSeconds = _configOptions.HstsMaxAgeSeconds,
            DryRun = _configOptions.DryRun.GetValueOrDefault(),
            StatusOnly = _configOptions.SecureStatus
        };

        var status = _iisManager.ConfigureSecurity(options);
        _logger.LogInformation("Estado do hardening IIS: {Status}", status);
    }

    /// <summary>
    /// BackAcesso and Menu count as present for every client; every other product depends on the
    /// client owning it.
    /// </summary>
    private bool PossuiProdutoAmbiente(ProdutoIXTEREN produto)
    {
        if (produto == ProdutoIXTEREN.BackAcesso || produto == ProdutoIXTEREN.Menu)
        {
            return true;
        }

        return _ambiente.SiglaCliente.PossuiProduto(produto);
    }

    private void CriarUDLs()
    {
        CriarAcessoINI();
    }

    /// <summary>
    /// Writes ACESSO.ini in the UDL folder with the database user and password, each encrypted by
    /// the cipher the factory returns for 3DES. An existing file is left alone. The user name is
    /// prompted for when blank. The password comes from UserManager and is fetched before the
    /// DryRun check.
    /// </summary>
    private void CriarAcessoINI()
    {
        var targetFile = Path.Combine(_ambiente.DiretorioUDLs, "ACESSO.ini");

        if (File.Exists(targetFile))
        {
            _logger.LogInformation("Arquivo ACESSO.ini já existe.");
            return;
        }

        if (string.IsNullOrEmpty(_ambiente.UsuarioDB))
        {
            _ambiente.UsuarioDB = _userInputService.GetRequiredInput($"Informe o nome do usuário (exemplo userdb_{Sigla.Cliente}: ");
        }

        var pwd = _userManager.GetDBUserSecret();

        if (_configOptions!.DryRun.HasValue)
        {
            if (_configOptions.DryRun!.Value)
            {
                _logger.LogInformation(
                    "Foi escolhida a opção DryRun ... o arquivo INI nao sera criado. Pulando..");
                return;
            }
        }

        // The file holds an [ACESSO] section with USERNAME and PASSWORD lines, and both values are
        // written encrypted.
        var iniFile = new StreamWriter(targetFile);
        var cripto = FactoryUtil.CreateCriptografia("3DES");

        iniFile.WriteLine("[ACESSO]");
        iniFile.WriteLine("USERNAME=" + cripto.Criptografar(_ambiente.UsuarioDB!));
        iniFile.WriteLine("PASSWORD=" + cripto.Criptografar(pwd.ToPlainString()));

        iniFile.Close();
    }

    /// <summary>
    /// Writes an OLE DB data link file for catalog db using the environment's database user and
    /// source. The connection string carries no password. An existing file is kept.
    /// </summary>
    private void CriarUDL(string path, string db)
    {
        if (File.Exists(path))
        {
            _logger.LogInformation("UDL já existe.");
            return;
        }

        var content = new StringBuilder();

        content.AppendLine("[oledb]");
        content.AppendLine("; Everything after this line is an OLE DB initstring");
        content.AppendLine(
            $"Provider=SQLOLEDB.1;Persist Security Info=False;User ID={_ambiente.UsuarioDB};Initial Catalog={db};Data Source={_ambiente.DBSource}");

        using (var outputFile = new StreamWriter(path, false, Encoding.UTF8))
            outputFile.Write(content.ToString());
    }

    /// <summary>
    /// When isRetry is true this is a retry after mismatched passwords, so the recommendation message is
    /// not repeated. Nothing is created for a user that already exists.
    /// </summary>
    private void CriarUsuario(bool isRetry = false)
    {
        // A product filter marks a product-only run, so no user is asked for or created.
        if (_configOptions?.Produtos?.Any() == true)
        {
            _logger.LogInformation("Configurando apenas produtos, pulando configuração do ambiente.");
            return;
        }
        
        if (!isRetry)
        {
            _logger.LogInformation("É recomendável a criação de um usuário comum para executar os aplicativos LANLALOR.");
        }

        // The user name comes from settings or a prompt. A prompted value is stored on the
        // environment so later steps, such as service creation, reuse it.
        if (!string.IsNullOrWhiteSpace(_ambiente.UsuarioAplicacoes))
        {
            _logger.LogInformation("Encontrado usuário nas configurações '{Usuario}'.",
                _ambiente.UsuarioAplicacoes);
        }
        else
        {
            _logger.LogInformation("Necessário informar o nome do usuario das aplicações, caso o mesmo não exista o utilitário poderá cria-lo para você.");
            _ambiente.UsuarioAplicacoes = _userInputService.GetRequiredInput($"Informe o nome do usuário (exemplo userbks_app_{Sigla.Cliente}: ");
        }

        // An existing account is not recreated or changed here; the steps that need its password
        // obtain it later through UserManager.
        if (_userManager.DoesUserExist(_ambiente.UsuarioAplicacoes!))
        {
            _logger.LogInformation("Usuário '{Usuario}' já criado. A senha será solicitada caso seja necessário realizar a criação de pool ou dar direito de acesso a diretórios.",
                _ambiente.UsuarioAplicacoes);
            return;
        }

        _logger.LogInformation("Esse instalador iria agora realizar a criação de um usuário com o seguinte nome {Usuario}",
            _ambiente.UsuarioAplicacoes);

        var pass1 = _userInputService.GetMaskedInput("Nova senha para usuário: ");
        var pass2 = _userInputService.GetMaskedInput("Repita a mesma senha: ");

        // On a mismatch the method calls itself with isRetry true. That call keeps the stored user
        // name, checks again whether the account exists and asks for both passwords again,
        // repeating until they match.
        if (pass1 != pass2)
        {
            _logger.LogError("Senhas não correspondem.");
            CriarUsuario(true);
            return;
        }

        // DryRun is checked only after the passwords are typed, so a dry run still prompts for
        // them.
        if (_configOptions.DryRun.HasValue)
        {
            if (_configOptions.DryRun.Value)
            {
                _logger.LogInformation("Foi escolhida a opção DryRun o usuario não sera criado. Pulando..");
                return;
            }
        }     
        
        // A failure to create the account is logged and setup goes on with the next steps.
        try
        {
            _userManager.CreateUser(_ambiente.UsuarioAplicacoes!, pass1.ToSecureString());
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Erro ao criar usuario - o mesmo devera ser criado manualmente: {Message}", e.Message);
        }
    }

    /// <summary>
    /// Creates product folders and then, unless a product filter is set, the environment's shared
    /// folders. Unlike PossuiProdutoAmbiente, this step gives BackAcesso and Menu no exemption: the
    /// client must own them. Each folder is created by CriaDiretorio, which also grants access.
    /// </summary>
    private void CriarDiretorios()
    {
        foreach (var produto in _ambiente!.Produtos!)
        {
            if (!_ambiente.SiglaCliente.PossuiProduto(produto.ProdutoIXTEREN))
            {
                _logger.LogDebug("Não possui produto {NomeProduto}", produto.ProdutoIXTEREN.ToDefaultValue());
                continue;
            }

            if (string.IsNullOrWhiteSpace(produto.DiretorioApp))
            {
                _logger.LogWarning("Não será possível criar diretorio para o produto {Produto} pois não foi configurado no arquivo appsettings.json. Pulando criação de diretorio", produto.ProdutoIXTEREN.ToDefaultValue());
                continue;
            }

            // With a product filter, a product must appear in it by its enum name, compared
            // exactly.
            if (_configOptions?.Produtos?.Count() > 0)
            {
                if (!_configOptions!.Produtos!.Contains(produto.ProdutoIXTEREN.ToString()))
                {
                    _logger.LogDebug("Produto {Produto} não consta na lista de produtos para configuração. Pulando criação de diretorio", produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }
            }

            CriaDiretorio(produto.DiretorioApp);
        }

        if (_configOptions?.Produtos?.Count() > 0)
        {
            _logger.LogInformation("Configurando apenas produtos, pulando configuração do ambiente.");
            return;
        }
            
        // ACESSO.ini is generated only when this call created the UDL folder. An existing folder
        // or a dry run returns false, and the file is then left to CriarAcessoINI later in Setup.
        if (CriaDiretorio(_ambiente.DiretorioUDLs!))
        {
            GerarIni(_ambiente.DiretorioUDLs!);
        }

        // Remaining shared folders; blank settings are ignored inside CriaDiretorio.
        CriaDiretorio(_ambiente.DiretorioJDSQL!);

        CriaDiretorio(_ambiente.DiretorioGED!);

        CriaDiretorio(_ambiente.DiretorioArquivosProcessamento!);
        
        CriaDiretorio(_ambiente.DiretorioGMUD!);
        CriaDiretorio(_ambiente.DiretorioGMUD_Entregas!);
        CriaDiretorio(_ambiente.DiretorioGMUD_Backup!);
    }

    /// <summary>
    /// Interactive ACESSO.ini writer, called from CriarDiretorios right after the UDL folder is
    /// created. The password is always asked for, even when the user prompt is left blank or DryRun
    /// is on. An empty user name then stops the step without writing.
    /// </summary>
    private void GerarIni(string diretorioUDLs)
    {
        var acessoIniPath = Path.Combine(diretorioUDLs, "ACESSO.ini");

        if (File.Exists(acessoIniPath))
        {
            _logger.LogDebug("Já possui arquivo ACESSO.ini, pulando etapa ...");
            return;
        }

        if (string.IsNullOrWhiteSpace(_ambiente.UsuarioDB))
            _ambiente.UsuarioDB = _userInputService.GetInput("Informar usuario db: ");

        var pass = _userInputService.GetMaskedInput("Informar senha usuario db: ");

        if (string.IsNullOrWhiteSpace(_ambiente.UsuarioDB))
        {
            _logger.LogWarning("Usuario DB não informado, pulando etapa ...");
            return;
        }

        if (_configOptions.DryRun.HasValue)
        {
            if (_configOptions.DryRun.Value)
            {
                _logger.LogInformation("Foi escolhida a opção DryRun ... o arquivo INI não sera criado. Pulando..");
                return;
            }
        }

        // Errors while writing are logged and the success message is not printed.
        try
        {
            var iniFile = new StreamWriter(acessoIniPath);
            var cripto = FactoryUtil.CreateCriptografia("3DES");

            iniFile.WriteLine("[ACESSO]");
            iniFile.WriteLine("USERNAME=" + cripto.Criptografar(_ambiente.UsuarioDB));
            iniFile.WriteLine("PASSWORD=" + cripto.Criptografar(pass));
            iniFile.Close();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Erro durante criação do arquivo ACESSO.ini");
            return;
        }

        _logger.LogInformation("Arquivo ACESSO.ini criado com sucesso");
    }

    /// <summary>
    /// Returns true only when the folder did not exist and was created, in which case directory
    /// security is added. DryRun true, a blank path or an existing folder all return false. Callers
    /// use the result to decide follow-up work such as GerarIni.
    /// </summary>
    private bool CriaDiretorio(string path)
    {
        if (_configOptions.DryRun.HasValue)
        {
            if (_configOptions.DryRun.Value)
            {
                _logger.LogInformation(
                    "Foi escolhida a opção DryRun ... o diretorio nao sera criado. Pulando..");
                return false;
            }
        }
        
        if (string.IsNullOrWhiteSpace(path))
        {
            return false;
        }
        
        if (Directory.Exists(path))
        {
            _logger.LogInformation("Diretório '{Path}' já existe.", path);
            return false;
        }

        var result = Directory.CreateDirectory(path);

        if (!result.Exists)
        {
            _logger.LogError("Impossível de criar diretório '{Path}'. Verifique se o usuário possui acesso ao diretório.", path);
            return false;
        }
        _directoryManager.AddDirectorySecurity(path);
        return true;
    }

    /// <summary>
    /// Creates an IIS pool for each owned product that has one configured, and only when the
    /// CriarPool option is set. Products with a service name instead of a pool are skipped quietly;
    /// those with neither get a warning.
    /// </summary>
    private void CriarIISPools()
    {
        if (!_configOptions.CriarPool)
        {
            _logger.LogInformation("Pulando etapa de criação de pools");
            return;
        }

        _logger.LogInformation("Realizando criação de pools");

        foreach (var produto in _ambiente!.Produtos!)
        {
            if (!_ambiente.SiglaCliente.PossuiProduto(produto.ProdutoIXTEREN))
            {
                _logger.LogDebug("Não possui produto {NomeProduto}", produto.ProdutoIXTEREN.ToDefaultValue());
                continue;
            }

            if (string.IsNullOrWhiteSpace(produto.IisPool))
            {
                if (!string.IsNullOrWhiteSpace(produto.NomeServico))
                {
                    _logger.LogDebug("Produto {Produto} com serviço {NomeServico} não utiliza pool. Pulando criação de pool ...", produto.ProdutoIXTEREN.ToDefaultValue(), produto.NomeServico);
                }
                else
                {
                    _logger.LogWarning("Não será possível criar pool para o produto {Produto} pois não foi configurado no arquivo appsettings.json. Pulando criação de pool", produto.ProdutoIXTEREN.ToDefaultValue());
                }

                continue;
            }

            if (_configOptions?.Produtos?.Count() > 0)
            {
                if (!_configOptions!.Produtos!.Contains(produto.ProdutoIXTEREN.ToString()))
                {
                    _logger.LogDebug("Produto {Produto} não consta na lista de produtos para configuração. Pulando criação de pool IIS", produto.ProdutoIXTEREN.ToDefaultValue());
                    continue;
                }
            }
            
            // This return leaves the whole method, so with DryRun true the loop stops at the first
            // product that would get a pool.
            if (_configOptions.DryRun.HasValue)
            {
                if (_configOptions.DryRun.Value)
                {
                    _logger.LogInformation(
                        "Foi escolhida a opção DryRun ... o pool nao sera criado. Pulando..");
                    return;
                }
            }

            _iisManager.CreatePool(produto.IisPool!, false);
        }
    }

    /// <summary>
    /// Registers the Windows service that runs BPO.Servicos.exe from the ExecutarRotinas product's
    /// folder. The display name is the client's system name plus a fixed suffix. The service runs
    /// as the application user, with the password UserManager returns.
    /// </summary>
    private void CriarServicos()
    {
        var BPOProd = _ambiente!.Produtos!.Find(p => p.ProdutoIXTEREN == ProdutoIXTEREN.ExecutarRotinas);

        if (BPOProd is null || string.IsNullOrWhiteSpace(BPOProd.DiretorioApp))
        {
            _logger.LogWarning("Diretório da BPOServicos não preenchido para o ambiente atual '{Ambiente}'. Favor verificar arquivo appsettings.json", _ambiente.Nome);
            return;
        }
            
        // The executable must already be deployed; a missing file is reported as a warning and
        // does not fail setup.
        var executavel = Path.Combine(BPOProd.DiretorioApp, "BPO.Servicos.exe");
        
        if (!File.Exists(executavel))
        {
            _logger.LogWarning("Executável BPO.Servicos não encontrado no diretório '{Path}'. Ambiente '{Ambiente}", executavel, _ambiente.Nome);
            return;
        }
        if (_configOptions.DryRun.HasValue)
        {
            if (_configOptions.DryRun.Value)
            {
                _logger.LogInformation(
                    "Foi escolhida a opção DryRun ... o serviço nao sera criado. Pulando..");
                return;
            }
        }

        _windowsServiceManager.CreateService(
            BPOProd.NomeServico, _ambiente.SiglaCliente.GetNomeSistema() + " - Serviços LanlaLor", "Executa serviços lançados pelos aplicativos IXTEREN",
            executavel, _ambiente.UsuarioAplicacoes, _userManager.GetApplicationUserSecret());
    }

    /// <summary>
    /// Runs only with InstalarPreRequisitos set and no product filter. A missing ASP.NET Core
    /// runtime is reported but does not stop the IIS install and restart that follow.
    /// </summary>
    private void InstalarPreRequisitos()
    {
        if(!_configOptions.InstalarPreRequisitos || _configOptions?.Produtos?.Count() > 0)
        {
            _logger.LogInformation("Pulando instalação de pré requisitos");
            return;
        }

        if (!IsDotNetInstalled())
        {
            _logger.LogWarning("Necessário instalar dotnet hosting bundle");
        }

        if (_configOptions.DryRun.HasValue)
        {
            if (_configOptions.DryRun.Value)
            {
                _logger.LogInformation(
                    "Foi escolhida a opção DryRun ... o IIS nao sera instalado. Pulando..");
                return;
            }
        }

        _iisManager.Install();
        _iisManager.Restart();
    }

    /// <summary>
    /// Grants directory security on the framework's temporary ASP.NET folder. Any failure is logged
    /// and setup carries on.
    /// </summary>
    private void SetarPermissaoNetFramework()
    {
        if (_configOptions.DryRun.HasValue)
        {
            if (_configOptions.DryRun.Value)
            {
                _logger.LogInformation(
                    "Foi escolhida a opção DryRun ... a permissao do diretorio .net framework nao sera definida. Pulando..");
                return;
            }
        }

        try
        {
            _directoryManager.AddDirectorySecurity(NetFrameworkTempAspNetFiles);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Impossivel de definir permissão no diretório do .NET Framework");
        }
    }

    /// <summary>
    /// Runs dotnet --list-runtimes through PowerShell. Returns true when any output line,
    /// lowercased, starts with microsoft.aspnetcore.app 8., that is, an ASP.NET Core runtime with
    /// major version 8. Errors reported by the script, or an exception, count as not installed.
    /// Each line is logged until a match is found.
    /// </summary>
    private bool IsDotNetInstalled()
    {
        List<PSObject> result;

        try
        {
            result = _powerShellManager.ExecuteScript("dotnet --list-runtimes", out var hadErrors, "Lista runtimes .NET");

            if (hadErrors)
            {
                return false;
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Erro ao consultar runtimes .NET: {Message}", e.Message);
            return false;
        }

        _logger.LogInformation("Lista de runtimes dotnet instaladas: ");

        foreach (var r in result)
        {
            _logger.LogInformation("Runtime: {Runtime}", r);

            // Example: a line beginning Microsoft.AspNetCore.App 8. matches; a
            // Microsoft.NETCore.App line, or any other major version, does not.
            if (r.ToString().ToLower().StartsWith("microsoft.aspnetcore.app 8."))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes the four token values to the pool under fixed names without the client prefix, the
    /// same names ObterOuGerarChavesIxterenToken reads. The writes run in order inside one try, so
    /// a failure leaves the later ones unwritten for that pool, and the error is only logged.
    /// </summary>
    private void DefinirChavesIxterenToken(
        string iisPool,
        string tokenKey,
        string tokenIV,
        string tokenJwtKey,
        string tokenCodigo)
    {
        _logger.LogInformation("Definindo variaveis de segurança para o pool {IisPool}", iisPool);

        try
        {
            _iisManager.SetApplicationPoolEnvironmentVariable(
                iisPool,
                FormatarNomeVariavel("IXTEREN_TOKEN_KEY", false),
                tokenKey);
            _iisManager.SetApplicationPoolEnvironmentVariable(
                iisPool,
                FormatarNomeVariavel("IXTEREN_TOKEN_IV", false),
                tokenIV);
            _iisManager.SetApplicationPoolEnvironmentVariable(
                iisPool,
                FormatarNomeVariavel("IXTEREN_TOKEN_JWT_KEY", false),
                tokenJwtKey);
            _iisManager.SetApplicationPoolEnvironmentVariable(
                iisPool,
                FormatarNomeVariavel("IXTEREN_TOKEN_CODIGO", false),
                tokenCodigo);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Erro ao definir variaveis de segurança para o pool {IisPool}", iisPool);
        }
    }

    /// <summary>
    /// Preserva as chaves existentes do token e gera apenas os valores
    /// ausentes, evitando invalidar tokens emitidos e dados ja versionados.
    /// </summary>
    private (string ixterenTokenKey, string ixterenTokenIV, string ixterenTokenJwtKey, string ixterenTokenCodigo)
        ObterOuGerarChavesIxterenToken()
    {
        (string? TokenKey, string? TokenIV, string? TokenJwtKey, string? TokenCodigo)? partialIxterenTokens = null;
        // Pools are gathered from every environment regardless of the Ambiente filter. Blank names
        // are dropped and duplicates removed with case ignored; Cast only removes the nullable
        // annotation left after the filter.
        var poolNames = _appSettings.Ambientes?
           .SelectMany(ambiente => ambiente.Produtos ?? new List<ProdutoConfig>())
           .Select(produto => produto.IisPool)
           .Where(pool => !string.IsNullOrWhiteSpace(pool))
           .Cast<string>()
           .Distinct(StringComparer.OrdinalIgnoreCase);

        foreach (var poolName in poolNames ?? Array.Empty<string>())
        {
            // Names are read without the client prefix, matching how DefinirChavesIxterenToken
            // writes them with adicionarPrefixo false.
            var currentTokens = (
                TokenKey: _iisManager.GetApplicationPoolEnvironmentVariable(poolName, "IXTEREN_TOKEN_KEY"),
                TokenIV: _iisManager.GetApplicationPoolEnvironmentVariable(poolName, "IXTEREN_TOKEN_IV"),
                TokenJwtKey: _iisManager.GetApplicationPoolEnvironmentVariable(poolName, "IXTEREN_TOKEN_JWT_KEY"),
                TokenCodigo: _iisManager.GetApplicationPoolEnvironmentVariable(poolName, "IXTEREN_TOKEN_CODIGO"));

            // A pool counts as complete when key, IV and code are non-blank and the JWT key
            // decodes to at least 64 bytes. The first complete pool in this order supplies all
            // four values and the search ends.
            if (!string.IsNullOrWhiteSpace(currentTokens.TokenKey) &&
                !string.IsNullOrWhiteSpace(currentTokens.TokenIV) &&
                IsValidJwtSigningKey(currentTokens.TokenJwtKey) &&
                !string.IsNullOrWhiteSpace(currentTokens.TokenCodigo))
            {
                _logger.LogInformation(
                    "Reutilizando chaves IXTEREN_TOKEN existentes no pool {Pool}.",
                    poolName);
                return (
                    currentTokens.TokenKey!,
                    currentTokens.TokenIV!,
                    currentTokens.TokenJwtKey!,
                    currentTokens.TokenCodigo!);
            }

            // Guarda o primeiro parcial como base: chaves injetadas sob medida não
            // podem ser destruídas e substituídas por chaves geradas no caminho de atualização.
            if (partialIxterenTokens is null &&
                (!string.IsNullOrWhiteSpace(currentTokens.TokenKey) ||
                 !string.IsNullOrWhiteSpace(currentTokens.TokenIV) ||
                 !string.IsNullOrWhiteSpace(currentTokens.TokenJwtKey) ||
                 !string.IsNullOrWhiteSpace(currentTokens.TokenCodigo)))
            {
                partialIxterenTokens = currentTokens;
            }

            // An undersized or non-Base64 JWT key only triggers a warning here; the loop goes on
            // in case a later pool holds a complete set.
            if (!string.IsNullOrWhiteSpace(currentTokens.TokenJwtKey) &&
                !IsValidJwtSigningKey(currentTokens.TokenJwtKey))
            {
                _logger.LogWarning(
                    "A chave IXTEREN_TOKEN_JWT_KEY do pool {Pool} nao atende aos 512 bits exigidos pelo HS512. Uma nova chave JWT sera gerada sem alterar as demais chaves IXTEREN_TOKEN.",
                    poolName);
            }
        }

        if (partialIxterenTokens is not null)
        {
            _logger.LogWarning(
                "Foram encontradas chaves IXTEREN_TOKEN incompletas. Os valores existentes serao preservados e somente os ausentes serao gerados.");

            // Missing pieces are generated at the sizes of a new set: 32, 16 and 24 random bytes
            // for key, IV and code, and a 64-byte JWT key. A new JWT key is also generated when
            // the stored one fails IsValidJwtSigningKey. Example: a partial set holding only key
            // and IV keeps both and gains an 88-character JWT key and a 32-character code.
            return (
                string.IsNullOrWhiteSpace(partialIxterenTokens.Value.TokenKey)
                    ? GenerateRandomBase64(32)
                    : partialIxterenTokens.Value.TokenKey!,
                string.IsNullOrWhiteSpace(partialIxterenTokens.Value.TokenIV)
                    ? GenerateRandomBase64(16)
                    : partialIxterenTokens.Value.TokenIV!,
                !IsValidJwtSigningKey(partialIxterenTokens.Value.TokenJwtKey)
                    ? GenerateJwtSigningKey()
                    : partialIxterenTokens.Value.TokenJwtKey!,
                string.IsNullOrWhiteSpace(partialIxterenTokens.Value.TokenCodigo)
                    ? GenerateRandomBase64(24)
                    : partialIxterenTokens.Value.TokenCodigo!);
        }

        _logger.LogInformation(
            "Nenhuma chave IXTEREN_TOKEN existente foi encontrada. Gerando configuracao inicial.");

        // No pool held any token value, so all four values are new.
        return GerarChavesIxterenToken();
    }

    /// <summary>
    /// Produces a full set from the cryptographic random generator: 32, 16, 64 and 24 bytes,
    /// encoded as Base64 strings of 44, 24, 88 and 32 characters respectively.
    /// </summary>
    private static (string ixterenTokenKey, string ixterenTokenIV, string ixterenTokenJwtKey, string ixterenTokenCodigo)
        GerarChavesIxterenToken()
    {
        return (
            ixterenTokenKey: GenerateRandomBase64(32),
            ixterenTokenIV: GenerateRandomBase64(16),
            ixterenTokenJwtKey: GenerateJwtSigningKey(),
            ixterenTokenCodigo: GenerateRandomBase64(24)
        );
    }

    internal static string GenerateJwtSigningKey()
    {
        return GenerateRandomBase64(JwtSigningKeySizeBytes);
    }

    /// <summary>
    /// Valid means non-blank, decodable Base64 and at least 64 bytes once decoded. Example: the
    /// 88-character output of GenerateJwtSigningKey decodes to 64 bytes and passes. A 44-character
    /// value made from 32 bytes fails, and malformed text fails through the caught FormatException.
    /// </summary>
    internal static bool IsValidJwtSigningKey(string? encodedKey)
    {
        if (string.IsNullOrWhiteSpace(encodedKey))
        {
            return false;
        }

        try
        {
            return Convert.FromBase64String(encodedKey).Length >= JwtSigningKeySizeBytes;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    /// <summary>
    /// Formata o nome da variavel utilizada no ambiente por maquinas do cliente. 
    /// </summary>
    /// <param name="nomeVariavel"> Nome base da variavel - Exemplo 'URL_Api' </param>
    /// <param name="adicionarPrefixo"> Adiciona prefixo da sigla do cliente - Exemplo 'XX_URL_Api'.</param>
    private static string FormatarNomeVariavel(string nomeVariavel, bool adicionarPrefixo = true)
    {
        // Token names pass false so they stay identical across clients. Every other name gets the
        // prefix of the client currently set in Sigla; with prefix XX_, UrlMenu becomes
        // XX_UrlMenu.
        if (!adicionarPrefixo)
        {
            return nomeVariavel;
        }
        
        var prefixo = Sigla.Cliente.RetornaPrefixoVariavelAmbiente();

        return prefixo + nomeVariavel;
    }

    /// <summary>
    /// length is a byte count, not the length of the returned string. Base64 uses 4 characters per
    /// started group of 3 bytes, so 32 bytes give 44 characters.
    /// </summary>
    private static string GenerateRandomBase64(int length)
    {
        var randomBytes = new byte[length];

        using var rng = RandomNumberGenerator.Create();
        rng.GetBytes(randomBytes);

        return Convert.ToBase64String(randomBytes);
    }

    /// <summary>
    /// Reads a public instance property of the object whose name equals propName with case ignored,
    /// and returns its ToString. Returns null when the object is null, has no such property, or the
    /// property value is null.
    /// </summary>
    private static string? GetConfigValueCaseInsensitive(object? config, string propName)
    {
        if (config == null) return null;
        var prop = config.GetType()
            .GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
            .FirstOrDefault(p => string.Equals(p.Name, propName, StringComparison.OrdinalIgnoreCase));
        return prop?.GetValue(config)?.ToString();
    }
}
