/*
 * Builds a licence propagation plan for one GMUD environment by deciding which products' IIS pools
 * get the V2 licence and which are recorded as skipped. Create rejects a missing licence, an empty
 * product list or an unreadable client sigla, then scores each product with an evaluator that
 * defaults to Funcionalidades.AvaliarLicencaV2. It splits products into targets and skipped
 * entries and checks pool isolation, duplicates, and pool and directory existence through
 * caller-supplied delegates. It then validates the licence through TokenService, and the returned
 * plan carries the parsed licence, the target pools and the skipped ones.
 */
using IXTEREN.Clientes;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Token.Infraestrutura;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Gmud.Lib.Services;

/// <summary>Common state assigned to valid products with executable configuration.</summary>
public enum LicenceCapability
{
    /// <summary>Product and client are entitled and the V2 variable is supported.</summary>
    Supported,
    /// <summary>Explicitly not entitled or without V2 version support.</summary>
    Unsupported,
    /// <summary>Inaccessible, corrupted or incompatible entitlement source.</summary>
    Unknown,
    /// <summary>Client is disabled in the entitlement source.</summary>
    ClientDisabled
}

/// <summary>Outcome of scanning and cleaning persistent environment variables.</summary>
public enum LicenceCleanupDecision
{
    /// <summary>IXTEREN_LICENCA_V2 belongs to the current GMUD and was removed.</summary>
    RemoveV2,
    /// <summary>Variable is absent.</summary>
    Absent,
    /// <summary>Variable is empty or whitespace.</summary>
    Empty,
    /// <summary>Non-empty variable does not have the compact construction prefix.</summary>
    NotV2,
    /// <summary>Sigla cannot be extracted from the version.</summary>
    ClientUnknown,
    /// <summary>Sigla belongs to another customer and was preserved.</summary>
    OtherClient
}

/// <summary>Pure rules for propagating the environment licence to application pools.</summary>
public static class LicencePropagationPlanner
{
    public const string ObsoleteLicenceVariable = "IXTEREN_LICENCE";

    /// <summary>Ensures a V2-enabled environment does not replace a shared legacy pool.</summary>
    public static void ValidatePoolIsolation(
        IEnumerable<Ambiente> environments,
        IEnumerable<string> targetPools,
        Func<string, ProdutoConfig, LicenceCapability>? evaluate = null)
    {
        // Pool names match case-insensitively, and each product's pool is trimmed before lookup.
        // So a product on " p1 " collides with a target "P1".
        var pools = targetPools.ToHashSet(StringComparer.OrdinalIgnoreCase);
        evaluate ??= Funcionalidades.AvaliarLicencaV2;

        foreach (var environment in environments)
        {
            // The success flag is ignored. If extraction leaves client null, products are
            // evaluated with an empty client string.
            IXTEREN.Token.Infraestrutura.TokenService.TryExtractClientName(environment.Licença, out var client);

            foreach (var product in environment.Produtos ?? [])
            {
                // Any product that is not Supported but sits in a target pool aborts the whole
                // check. A product with no pool maps to an empty string, so it only matches if an
                // empty pool name was passed in.
                if (pools.Contains(product.IisPool?.Trim() ?? string.Empty)
                    && evaluate(client ?? string.Empty, product) != LicenceCapability.Supported)
                {
                    throw new InvalidOperationException(
                        $"LICENCA_V2_POOL_LEGADO_COMPARTILHADO: produto {product.Produto}, pool {product.IisPool}. " +
                        "Separe os pools antes de habilitar V2.");
                }
            }
        }
    }

    /// <summary>Finds pools referenced by products of multiple clients.</summary>
    public static ISet<string> FindSharedPools(IEnumerable<Ambiente> environments)
    {
        // Environments whose client cannot be extracted, or whose client is blank, are dropped.
        // Pool names here are grouped as given, without trimming. Example: client "AAA" on "Pool1"
        // and client "bbb" on "POOL1" return "Pool1". "AAA" and "aaa" on the same pool count as
        // one client.
        ArgumentNullException.ThrowIfNull(environments);

        return environments
            .Select(environment => new
            {
                Environment = environment,
                HasClient = IXTEREN.Token.Infraestrutura.TokenService.TryExtractClientName(environment.Licença, out var client),
                Client = client
            })
            .Where(item => item.HasClient && !string.IsNullOrWhiteSpace(item.Client))
            .SelectMany(item => (item.Environment.Produtos ?? [])
                .Select(product => new { product.IisPool, item.Client }))
            .Where(item => !string.IsNullOrWhiteSpace(item.IisPool))
            .GroupBy(item => item.IisPool!, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Select(item => item.Client!)
                .Distinct(StringComparer.OrdinalIgnoreCase).Count() > 1)
            .Select(group => group.Key)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The checks run in a fixed order, so the first failing rule decides which coded error is
    /// thrown. No plan is returned unless every target passes.
    /// </summary>
    public static LicencePropagationPlan Create(
        Ambiente ambiente,
        Func<string, bool> poolExists,
        Func<string, bool>? directoryExists = null,
        Func<string, ProdutoConfig, LicenceCapability>? evaluate = null)
    {
        ArgumentNullException.ThrowIfNull(ambiente);
        ArgumentNullException.ThrowIfNull(poolExists);
        
        if (string.IsNullOrWhiteSpace(ambiente.Licença))
        {
            throw new InvalidOperationException("LICENCA_V2_AUSENTE: informe a licença no ambiente da GMUD.");
        }

        if (ambiente.Produtos == null || ambiente.Produtos.Count == 0)
            throw new InvalidOperationException("LICENCA_V2_INVENTARIO_VAZIO: nenhum produto foi configurado.");
        
        evaluate ??= Funcionalidades.AvaliarLicencaV2;
        
        if (!IXTEREN.Token.Infraestrutura.TokenService.TryExtractClientName(ambiente.Licença, out var client) || string.IsNullOrWhiteSpace(client))
            throw new InvalidOperationException("LICENCA_V2_CLIENTE_INVALIDO: não foi possível identificar a sigla do cliente.");
        
        // Each product is evaluated once here and the result is reused below. ToDictionary throws
        // if the same product instance appears twice in the list.
        var decisions = ambiente.Produtos.ToDictionary(product => product, product => evaluate(client, product));

        // Only products with a pool are recorded as skipped. A product without a pool is neither
        // skipped nor targeted.
        var skipped = ambiente.Produtos
            .Where(product => !string.IsNullOrWhiteSpace(product.IisPool)
                              && decisions[product] != LicenceCapability.Supported)
            .Select(product => new LicenceSkippedTarget(
                ResolveLicenceProduct(product.ProdutoIXTEREN),
                product.IisPool!.Trim(),
                decisions[product]))
            .ToArray();
        
        var targets = ambiente.Produtos
            .Where(product => decisions[product] == LicenceCapability.Supported)
            .Where(product => !string.IsNullOrWhiteSpace(product.IisPool))
            .Select(product => new
            {
                Config = product,
                // ProdutoIXTEREN.FIPW is distributed as WsFgts.
                Product = ResolveLicenceProduct(product.ProdutoIXTEREN),
                Pool = product.IisPool!.Trim()
            })
            .ToArray();

        // Targets hold only Supported products, so this fails only when a non-Supported product of
        // the same environment shares one of their pools. The evaluator runs again for each
        // product inside the call.
        ValidatePoolIsolation([ambiente], targets.Select(item => item.Pool), evaluate);

        // Duplicates are found after trimming and without regard to case. For "Pool1" and "POOL1",
        // the message lists the first spelling, "Pool1".
        var duplicate = targets
            .GroupBy(item => item.Pool, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Count() > 1)
            .Select(group => group.Key)
            .ToArray();
        
        if (duplicate.Length > 0)
            throw new InvalidOperationException("LICENCA_V2_POOL_DUPLICADO: " + string.Join(", ", duplicate) + ".");
        
        foreach (var target in targets)
        {
            // The delegate receives the trimmed pool name. The first missing pool stops the loop.
            if (!poolExists(target.Pool))
                throw new InvalidOperationException(
                    $"LICENCA_V2_POOL_AUSENTE: produto {target.Product}, pool {target.Pool}.");
            
            // The directory is checked only when a delegate was supplied and DiretorioApp is
            // non-blank. The path is passed untrimmed.
            if (directoryExists is not null && !string.IsNullOrWhiteSpace(target.Config.DiretorioApp)
                && !directoryExists(target.Config.DiretorioApp))
                throw new InvalidOperationException($"LICENCA_V2_DIRETORIO_AUSENTE: produto {target.Product}.");
        }
        
        // Every enum value except Nenhum is mapped to its licence name. Names that repeat
        // case-insensitively are kept once.
        var knownProducts = Enum.GetValues<ProdutoIXTEREN>()
            .Where(product => product != ProdutoIXTEREN.Nenhum)
            .Select(ResolveLicenceProduct)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();

        // The sigla must parse as a known client. This check runs after the pool checks, so pool
        // errors are reported first.
        if (!SiglaExtensions.TryParseCliente(client, out _))
        {
            throw new InvalidOperationException($"LICENCA_V2_CLIENTE_DESCONHECIDO: {client}.");
        }

        EnvironmentLicenceInfo? parsed = null;
        // The same licence string is validated against each target's product. Legacy-contract
        // results are rejected, and the first parsed licence is kept.
        foreach (var target in targets)
        {
            var result = IXTEREN.Token.Infraestrutura.TokenService.ValidateLicence(new LicenceValidationRequest
            {
                Licence = ambiente.Licença,
                ExpectedClient = client,
                ExpectedProduct = target.Product,
                KnownProducts = knownProducts
            });

            if (!result.IsValid || result.LegacyContract || result.Licence is null)
            {
                throw new InvalidOperationException(
                    $"LICENCA_V2_INVALIDA: produto {target.Product}, motivo {result.Status}.");
            }

            parsed ??= result.Licence;
        }

        // With no targets, the licence is still validated by probing known products in enum order.
        // UnknownProduct moves on to the next product, while any other failure status aborts. If
        // every product returns UnknownProduct, the final error is thrown.
        if (parsed is null)
        {
            foreach (var product in knownProducts)
            {
                var result = IXTEREN.Token.Infraestrutura.TokenService.ValidateLicence(new LicenceValidationRequest
                {
                    Licence = ambiente.Licença,
                    ExpectedClient = client,
                    ExpectedProduct = product,
                    KnownProducts = knownProducts
                });

                if (result.IsValid && !result.LegacyContract && result.Licence is not null)
                {
                    parsed = result.Licence;
                    break;
                }

                if (result.Status != LicenceValidationStatus.UnknownProduct)
                {
                    throw new InvalidOperationException($"LICENCA_V2_INVALIDA: motivo {result.Status}.");
                }
            }

            if (parsed is null)
            {
                throw new InvalidOperationException("LICENCA_V2_INVALIDA: nenhum produto reconhecido.");
            }
        }

        // Targets keep their resolved product name and trimmed pool. Skipped entries carry the
        // capability that excluded them.
        return new LicencePropagationPlan(
            parsed,
            targets.Select(item => new LicencePoolTarget(item.Product, item.Pool)).ToArray())
        {
            Skipped = skipped
        };
    }

    /// <summary>
    /// Only these three products have explicit licence names. Every other value, Nenhum included,
    /// goes through ToDefaultValue.
    /// </summary>
    public static string ResolveLicenceProduct(ProdutoIXTEREN product) => product switch
    {
        // ProdutoIXTEREN.FIPW is distributed as WsFgts.
        ProdutoIXTEREN.WsCartao => "WsCartao",
        ProdutoIXTEREN.WsConsig => "WsConsig",
        ProdutoIXTEREN.FIPW => "WsFgts",
        _ => product.ToDefaultValue()
    };
}
