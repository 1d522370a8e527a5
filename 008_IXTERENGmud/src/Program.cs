/*
 * Runs the GMUD command-line tool. Main lets the parser pick one of the three verbs and hands it
 * to Iniciar. Iniciar sets up NLog, loads the tool's appsettings.json, builds the service
 * container and runs the verb, turning any escaped exception into exit code 1. Gmud installs a
 * package and then sends the log captured in the static _memoria target to a webhook, so
 * ConfigurarNLog must have run first. Config runs the chosen ConfigService actions in a fixed
 * order, and Doctor runs each requested check and returns the first nonzero result.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using CommandLine;
using IXTEREN.Gmud.Lib.Helpers;
using IXTEREN.Gmud.Lib.Interfaces;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Gmud.Lib.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Config;
using NLog.Extensions.Logging;
using NLog.Targets;

namespace IXTEREN.Gmud;

/// <summary>
/// Início do IXTEREN.GMUD: lê os verbos, configura o NLog, carrega o appsettings.json e chama os serviços.
/// </summary>
public static class Program
{
    /// <summary>
    /// Log da execução, enviado ao webhook ao final da GMUD.
    /// </summary>
    private static MemoryTarget _memoria;

    /// <summary>
    /// Help and version requests count as success with code 0; any other parse error gives 1 and
    /// runs no verb.
    /// </summary>
    public static Task<int> Main(string[] args) =>
        Parser.Default.ParseArguments<GmudOptions, ConfigVerbOptions, DoctorOptions>(args).MapResult(
            (GmudOptions o) => Iniciar(o, sp => Gmud(sp, o)),
            (ConfigVerbOptions o) => Iniciar(o, sp => Task.FromResult(Config(sp, o))),
            (DoctorOptions o) => Iniciar(o, sp => Doctor(sp, o)),
            erros => Task.FromResult(erros.IsHelp() || erros.IsVersion() ? 0 : 1));

    private static async Task<int> Iniciar(GlobalOptions options, Func<IServiceProvider, Task<int>> verbo)
    {
        var logger = ConfigurarNLog();
        logger.ReconfigureLogLevel(options.LogLevels);
        try
        {
            // Loading and container building sit inside the try, so unreadable JSON is logged and
            // ends with 1 rather than an unhandled exception.
            var appSettings = CarregarAppSettings(AppSettingsHelper.AppSettingsDotnetToolFullPath);
            using var provider = CriarServicos(appSettings);
            // Awaiting here keeps the provider alive until the verb finishes; the using disposes
            // it before the finally runs.
            return await verbo(provider);
        }
        catch (Exception ex)
        {
            logger.Error(ex, ex.Message);
            return 1;
        }
        finally
        {
            // Runs on success and failure alike, so buffered file output is written before the
            // process exits.
            LogManager.Shutdown();
        }
    }

    private static Logger ConfigurarNLog()
    {
        var config = new LoggingConfiguration();
        var layout = "${longdate} ${level:uppercase=true} ${logger:shortName=true} ${message} ${exception:format=tostring}";
        var console = new ColoredConsoleTarget("console") { Layout = "${level:uppercase=true}: ${message} ${exception:format=message}" };
        var arquivo = new FileTarget("arquivo")
        {
            FileName = Path.Combine(AppSettingsHelper.DotnetToolDataFolder, "logs", "IXTEREN.GMUD-${shortdate}.log"),
            Layout = layout
        };
        // Keeps each rendered line in memory for this run; Gmud joins them for the webhook.
        _memoria = new MemoryTarget("memoria") { Layout = layout };
        // Under these rules all three targets take Info through Fatal.
        config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, console);
        config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, arquivo);
        config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, _memoria);
        LogManager.Configuration = config;
        return LogManager.GetLogger("IXTEREN.GMUD");
    }

    /// <summary>
    /// Lê o appsettings.json do IXTEREN.GMUD; sem o arquivo, os serviços recebem configurações vazias.
    /// </summary>
    internal static AppSettings CarregarAppSettings(string path)
    {
        // A missing file is not an error: it logs a warning and returns empty settings.
        if (!File.Exists(path))
        {
            LogManager.GetLogger("IXTEREN.GMUD").Warn("Arquivo {0} não encontrado.", path);
            return new AppSettings();
        }

        // Property names ignore case, and comments and trailing commas in the file are accepted.
        return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(path), new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        });
    }

    /// <summary>
    /// Passing another IUserInputService replaces the console one. Microsoft logging is set to
    /// Trace and routed into NLog, so NLog's rules decide what is written.
    /// </summary>
    internal static ServiceProvider CriarServicos(AppSettings appSettings, IUserInputService entrada = null) =>
        new ServiceCollection()
            .AddSingleton(appSettings)
            .AddSingleton(entrada ?? new ConsoleUserInputService())
            .AddLogging(b => b.ClearProviders().SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace).AddNLog())
            .AddGmudServices()
            .BuildServiceProvider();

    internal static async Task<int> Gmud(IServiceProvider sp, GmudOptions options)
    {
        bool resultado;
        try
        {
            // Exceptions are turned into false so the webhook below still goes out, reporting the
            // failure.
            resultado = await sp.GetRequiredService<IInstallService>().InstallAsync(options);
        }
        catch (Exception ex)
        {
            sp.GetRequiredService<ILogger<GmudOptions>>().LogError(ex, "Erro durante a GMUD: {Message}", ex.Message);
            resultado = false;
        }

        // If NLog was not configured, the log sent is empty.
        var logs = string.Join(Environment.NewLine, _memoria?.Logs ?? Array.Empty<string>());
        // Sent for success and failure alike; an exception here escapes to Iniciar and yields 1.
        await sp.GetRequiredService<IWebhookService>().SendLogsToWebhookAsync(logs, resultado, options);
        return resultado ? 0 : 1;
    }

    internal static int Config(IServiceProvider sp, ConfigVerbOptions options)
    {
        var configService = sp.GetRequiredService<IConfigService>();
        // The options are stored before any action so each action can read them.
        configService.SetConfigOptions(options);

        // CriarPool and InstalarPreRequisitos are not in this list; only these seven flags start
        // work.
        if (!(options.Setup || options.SetEnvVars || options.ListEnvVars || options.RemoveEnvVars || options.RenewKeys || options.SecureServer || options.SecureStatus))
        {
            sp.GetRequiredService<ILogger<ConfigVerbOptions>>().LogWarning("Nenhuma opção informada. Consulte 'IXTEREN.GMUD config --help'.");
            return 1;
        }

        // Several flags can run in one call, always in this order: setup, set, list, remove, renew
        // keys, then security.
        if (options.Setup) configService.Setup();
        if (options.SetEnvVars) configService.SetEnvironmentVariables();
        if (options.ListEnvVars) configService.ListEnvironmentVariables();
        if (options.RemoveEnvVars) configService.RemoveEnvironmentVariables();
        if (options.RenewKeys) configService.RenewKeys();
        if (options.SecureServer || options.SecureStatus) configService.SecureServer();
        return 0;
    }

    internal static async Task<int> Doctor(IServiceProvider sp, DoctorOptions options)
    {
        var doctor = sp.GetRequiredService<IDoctorService>();
        var logger = sp.GetRequiredService<ILogger<DoctorOptions>>();
        var caminho = options.Path ?? AppSettingsHelper.AppSettingsDotnetToolFullPath;
        var resultados = new System.Collections.Generic.List<int>();

        if (options.ValidateAppSettings) resultados.Add(doctor.ValidarConfigIXTERENGmud(caminho));
        if (!string.IsNullOrWhiteSpace(options.ValidateBpoServicos))
        {
            var info = doctor.ValidarConfigBpoServicos(options.ValidateBpoServicos);
            // ValidarConfigBpoServicos returns an object rather than a code, so null counts as
            // failure 1.
            resultados.Add(info is null ? 1 : 0);
        }
        if (options.Scan) resultados.Add(doctor.Escanear(options.Path ?? ""));
        if (options.Licenca)
        {
            var valida = doctor.ValidarLicenca(out var erro);
            if (!valida) logger.LogWarning(erro);
            resultados.Add(valida ? 0 : 1);
        }
        if (options.ConvertAppSettings) resultados.Add(doctor.ConverterAppSettingsNovoFormato(caminho));
        if (options.ListProdutos) resultados.Add(doctor.ListarProdutosCliente());
        if (!string.IsNullOrWhiteSpace(options.Migration))
        {
            // MigrationDoctor is taken from the container when registered, otherwise created with
            // its constructor arguments resolved from it.
            var migration = ActivatorUtilities.GetServiceOrCreateInstance<MigrationDoctor>(sp);
            resultados.Add(await migration.RunAsync(options.Migration, options.Ambiente, options.Requirements, options.Online, options.Scope));
        }

        // An empty list means no option was given. For results [0, 2, 1] the return below gives 2;
        // for [0, 0] FirstOrDefault finds nothing and gives 0.
        if (resultados.Count == 0)
        {
            logger.LogWarning("Nenhuma opção informada. Consulte 'IXTEREN.GMUD doctor --help'.");
            return 1;
        }

        // A primeira falha define o código de saída.
        return resultados.FirstOrDefault(r => r != 0);
    }
}
