/*
 * Defines the three verbs the command-line parser accepts: gmud, config and doctor. Each verb is a
 * class whose attributed properties the parser fills from the arguments. All three inherit the
 * log-level option from GlobalOptions, and Program chooses the work by which class it receives.
 * The gmud and config classes also implement the option interfaces the services read.
 */
using System.Collections.Generic;
using CommandLine;
using IXTEREN.Clientes;
using IXTEREN.Gmud.Lib.Interfaces;
using IXTEREN.Gmud.Lib.Models;

namespace IXTEREN.Gmud;

/// <summary>
/// Opções comuns a todos os verbos.
/// </summary>
public abstract class GlobalOptions : IGlobalOptions
{
    /// <summary>
    /// Program passes this text to ReconfigureLogLevel right after setting up NLog; when omitted it
    /// is null.
    /// </summary>
    [Option('l', "log-levels", HelpText = "Nível de log (Trace, Debug, Info, Warn, Error, Fatal).")]
    public string LogLevels { get; set; }
}

[Verb("gmud", HelpText = "Instala ou atualiza um pacote de entrega (URL https, arquivo .zip ou diretório) no ambiente.")]
public class GmudOptions : GlobalOptions, IGmudOptions
{
    [Option('a', "ambiente", HelpText = "Nome do ambiente do appsettings.json (obrigatório com múltiplos ambientes).")]
    public string Ambiente { get; set; }

    [Option('p', "path", Required = true, HelpText = "URL https, arquivo .zip ou diretório do pacote.")]
    public string Path { get; set; }

    [Option('P', "produtoIXTEREN", HelpText = "Produto IXTEREN do pacote, quando o nome não o identifica.")]
    public ProdutoIXTEREN? EProdutoIXTEREN { get; set; }

    /// <summary>
    /// Being bool?, these take an explicit true or false value instead of acting as switches, and
    /// when omitted the Default of true applies; the same holds for the next three options.
    /// </summary>
    [Option("sobrescrever-download", Default = true, HelpText = "Baixa e extrai de novo um pacote já baixado (true/false).")]
    public bool? SobrescreverDownload { get; set; }

    [Option("recycle-pool", Default = true, HelpText = "Recicla o pool do produto (true/false).")]
    public bool? RecyclePool { get; set; }

    [Option("restart-pool", Default = true, HelpText = "Para e inicia o pool do produto durante a cópia (true/false).")]
    public bool? RestartPool { get; set; }

    [Option("backup", Default = true, HelpText = "Faz backup do diretório atual antes da cópia (true/false).")]
    public bool? Backup { get; set; }

    /// <summary>
    /// A plain bool is a switch: present means true, absent means false.
    /// </summary>
    [Option("dry-run", HelpText = "Somente mostra o que seria feito.")]
    public bool DryRun { get; set; }

    /// <summary>
    /// The interface wants bool?, and this explicit implementation hands it the switch value, so
    /// through IGmudOptions it is never null.
    /// </summary>
    bool? IGmudOptions.DryRun => DryRun;
}

[Verb("config", HelpText = "Configura o servidor: setup, pools, variáveis de ambiente e segurança do IIS.")]
public class ConfigVerbOptions : GlobalOptions, IConfigOptions
{
    [Option("setup", HelpText = "Cria diretórios, ACESSO.ini, pools, usuário e serviços do ambiente.")]
    public bool Setup { get; set; }

    /// <summary>
    /// Like InstalarPreRequisitos below, this only shapes setup; Program does not count either as
    /// an action, so given alone they end in the no-option warning.
    /// </summary>
    [Option("criar-pool", HelpText = "Cria os pools do IIS no setup.")]
    public bool CriarPool { get; set; }

    [Option("instalar-pre-requisitos", HelpText = "Instala os recursos do IIS e pré-requisitos no setup.")]
    public bool InstalarPreRequisitos { get; set; }

    [Option('a', "ambiente", HelpText = "Somente este ambiente do appsettings.json.")]
    public string Ambiente { get; set; }

    /// <summary>
    /// The Separator splits one argument such as "a,b" into two items.
    /// </summary>
    [Option("produtos", Separator = ',', HelpText = "Somente estes produtos (separados por vírgula).")]
    public IEnumerable<string> Produtos { get; set; }

    [Option("set-env-vars", HelpText = "Define as variáveis de ambiente nos pools.")]
    public bool SetEnvVars { get; set; }

    [Option("list-env-vars", HelpText = "Lista as variáveis de ambiente dos pools.")]
    public bool ListEnvVars { get; set; }

    [Option("remove-env-vars", HelpText = "Remove as variáveis de ambiente dos pools.")]
    public bool RemoveEnvVars { get; set; }

    [Option("renew-keys", HelpText = "Renova as chaves IXTEREN_TOKEN_* nos pools.")]
    public bool RenewKeys { get; set; }

    [Option("dry-run", HelpText = "Somente mostra o que seria feito.")]
    public bool DryRun { get; set; }

    bool? IConfigOptions.DryRun => DryRun;

    /// <summary>
    /// Program calls ConfigService.SecureServer for this flag and for --secure-status alike; the
    /// options stored before the call carry which one was asked for.
    /// </summary>
    [Option("secure-server", HelpText = "Aplica o hardening de segurança no site do IIS (--iis-site).")]
    public bool SecureServer { get; set; }

    [Option("iis-site", HelpText = "Nome exato do site IIS.")]
    public string IisSite { get; set; }

    /// <summary>
    /// Used with secure-server; the default of 300 seconds is five minutes.
    /// </summary>
    [Option("hsts-max-age", Default = 300, HelpText = "max-age do HSTS em segundos.")]
    public int HstsMaxAgeSeconds { get; set; }

    [Option("secure-status", HelpText = "Somente mostra o estado de segurança do site.")]
    public bool SecureStatus { get; set; }
}

[Verb("doctor", HelpText = "Diagnostica configurações, licença, produtos e migrações.")]
public class DoctorOptions : GlobalOptions
{
    [Option("validate-appSettings", HelpText = "Valida o appsettings.json do IXTEREN.GMUD (ou --path).")]
    public bool ValidateAppSettings { get; set; }

    /// <summary>
    /// A non-blank path, not a switch, turns on this check, and Program scores a null result from
    /// it as failure.
    /// </summary>
    [Option("validate-bpo-servicos", HelpText = "Valida o appsettings do BPO Serviços informado.")]
    public string ValidateBpoServicos { get; set; }

    [Option("scan", HelpText = "Escaneia o diretório de produtos (--path).")]
    public bool Scan { get; set; }

    [Option("licenca", HelpText = "Valida a licença do ambiente.")]
    public bool Licenca { get; set; }

    [Option("convert-appSettings", HelpText = "Converte o appsettings.json (ou --path) para o novo formato.")]
    public bool ConvertAppSettings { get; set; }

    [Option("list-produtos", HelpText = "Lista os produtos do cliente.")]
    public bool ListProdutos { get; set; }

    /// <summary>
    /// When omitted, Program uses the GMUD appsettings path for validation and conversion, and an
    /// empty string for the scan.
    /// </summary>
    [Option("path", HelpText = "Arquivo ou diretório usado pelas opções acima.")]
    public string Path { get; set; }

    [Option("migration", HelpText = "Feature da migração a diagnosticar (reestruturacao-appacesso, reestruturacao-logapi).")]
    public string Migration { get; set; }

    [Option('a', "ambiente", HelpText = "Ambiente da migração.")]
    public string Ambiente { get; set; }

    [Option("requirements", HelpText = "Matriz homologada da feature (json).")]
    public string Requirements { get; set; }

    [Option("online", HelpText = "Consulta também o endpoint de status do ambiente (os health checks rodam sem ela).")]
    public bool Online { get; set; }

    /// <summary>
    /// Defaults to an empty string rather than null and is passed unchanged to the migration run.
    /// </summary>
    [Option("scope", Default = "", HelpText = "Escopo do snapshot de configuração.")]
    public string Scope { get; set; }
}
