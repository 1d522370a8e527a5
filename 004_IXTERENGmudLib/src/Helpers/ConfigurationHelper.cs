/*
 * Startup extension methods: one registers the tool's managers and services in a
 * dependency-injection container, and the other turns on an extra NLog level at run time once
 * logging configuration has been loaded.
 */
using IXTEREN.Gmud.Lib.Managers;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Gmud.Lib.Services;
using IXTEREN.Token.Infraestrutura;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace IXTEREN.Gmud.Lib.Helpers;

public static class ConfigurationHelper
{
    public static IServiceCollection AddGmudServices(this IServiceCollection services)
    {
        // Managers are singletons, so each container shares one instance of each; the services
        // below are transient and get a new instance on every resolution.
        services.AddSingleton<UserManager>();
        services.AddSingleton<DirectoryManager>();
        services.AddSingleton<IisManager>();
        services.AddSingleton<DownloadManager>();
        services.AddSingleton<WindowsServiceManager>();
        services.AddSingleton<PowerShellManager>();
        services.AddSingleton<PackageManager>();
        services.AddSingleton<MsDeployManager>();

        services.AddTransient<IConfigService, ConfigService>();
        services.AddTransient<IDoctorService, DoctorService>();
        services.AddTransient<IInstallService, GmudService>();
        services.AddTransient<IWebhookService, WebhookService>();

        services.AddTransient<IXTEREN.Token.Infraestrutura.TokenService>();
        return services;
    }

    public static void ReconfigureLogLevel(this Logger logger, string logLevel)
    {
        // A blank level, or a missing or rule-less NLog configuration, leaves logging untouched.
        if (string.IsNullOrWhiteSpace(logLevel))
            return;

        if (LogManager.Configuration is null || !LogManager.Configuration.LoggingRules.Any())
            return;
        
        logger.Info("Reconfigurando nível de logs");
        foreach (var loggingRule in LogManager.Configuration.LoggingRules)
            loggingRule.EnableLoggingForLevel(logLevel.ReturnLogLevel());

        // Needed so loggers created before this call pick up the changed rules instead of keeping
        // their old levels.
        LogManager.ReconfigExistingLoggers();
        logger.Info("Nível de logs reconfigurados");
    }
}
