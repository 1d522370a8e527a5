/*
 * Decides whether a client and an installed product may use the V2 licence by comparing the
 * product's release against per-product minimum releases. DiagnosticarLicencaV2 checks the client,
 * then the product, then reads the installed artifacts and hands the chosen version string to
 * DiagnosticarRelease, which parses it with TryRelease and compares it against each cutoff. The
 * Avaliar methods are shortcuts that keep only the capability. All state is read-only static
 * tables, so the checks depend only on their arguments and the artifact reader.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using IXTEREN.Clientes;
using Cliente = IXTEREN.Clientes.Sigla.Clientes;
using IXTEREN.Gmud.Lib.Models;

namespace IXTEREN.Gmud.Lib.Services
{
    public static class Funcionalidades
    {
        /// <summary>
        /// Clients for which HabilitaLicencaV2 can return true.
        /// </summary>
        private static readonly HashSet<Cliente> LicenceClients = new()
        {
            Cliente.CLIENTE1, Cliente.CLIENTE2, Cliente.CLIENTE6, Cliente.CLIENTE3_1,
            Cliente.CLIENTE4, Cliente.CLIENTE5, Cliente.CLIENTE7,
            Cliente.CLIENTE8, Cliente.CLIENTE9, Cliente.CLIENTE10, Cliente.CLIENTE11
        };

        /// <summary>
        /// Minimum release per product. A product absent from this table is reported as
        /// PRODUTO_NAO_MIGRADO. Every cutoff here parses as a daily release, for example
        /// "2026.10.02.01" becomes Version(2026, 10, 2, 1).
        /// </summary>
        private static readonly Dictionary<ProdutoIXTEREN, string[]> LicenceReleases = new()
        {
            [ProdutoIXTEREN.SikTotvsRpo] = ["2026.10.02.01"],
            [ProdutoIXTEREN.SikTotvsRelease] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorRpo] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorWebAgencia] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorWebScp] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorWebVisao] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorWebBkp] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorDashboard] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorCheckin] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorRelease] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorCheckinSatelite] = ["2026.10.02.01"],
            [ProdutoIXTEREN.LanlalorHub] = ["2026.10.02.01"]
        };

        /// <summary>
        /// Products that receive the extra sprint cutoff for LANLALOR. LanlalorDashboard is in
        /// LicenceReleases but not here, so it only ever has its daily cutoff.
        /// </summary>
        private static readonly HashSet<ProdutoIXTEREN> LanlalorSprintProducts = new()
        {
            ProdutoIXTEREN.SikTotvsRpo, ProdutoIXTEREN.SikTotvsRelease, ProdutoIXTEREN.LanlalorRpo,
            ProdutoIXTEREN.LanlalorWebAgencia, ProdutoIXTEREN.LanlalorWebScp, ProdutoIXTEREN.LanlalorWebVisao,
            ProdutoIXTEREN.LanlalorWebBkp, ProdutoIXTEREN.LanlalorCheckin, ProdutoIXTEREN.LanlalorRelease,
            ProdutoIXTEREN.LanlalorCheckinSatelite, ProdutoIXTEREN.LanlalorHub
        };

        public static bool HabilitaLicencaV2(string client)
        {
            // Null becomes an empty string before parsing. The parsed member must also spell the
            // input ignoring case, so text that parses to a member under another spelling is
            // refused.
            if (SiglaExtensions.TryParseCliente(client?.ToUpperInvariant() ?? string.Empty, out var parsed) &&
                parsed.HasValue)
            {
                return string.Equals(client, parsed.Value.ToString(), StringComparison.OrdinalIgnoreCase) && LicenceClients.Contains(parsed.Value);
            }

            return false;
        }

        public static LicenceCapability AvaliarLicencaV2(string client, ProdutoConfig product) =>
            DiagnosticarLicencaV2(client, product).Capability;

        /// <summary>
        /// Checks run in order: client, product validity, migration, artifact count, then release.
        /// The first failure decides the result. readArtifacts lets callers replace
        /// ProductInventory.Read with their own reader.
        /// </summary>
        public static LicenceCompatibility DiagnosticarLicencaV2(string client, ProdutoConfig product,
            Func<ProdutoConfig, IReadOnlyList<InstalledArtifact>>? readArtifacts = null)
        {
            if (!HabilitaLicencaV2(client)) return new(LicenceCapability.ClientDisabled, "CLIENTE_NAO_HABILITADO");
            // Enum.IsDefined rejects integers cast to ProdutoIXTEREN that match no declared
            // member.
            if (product.ProdutoIXTEREN == ProdutoIXTEREN.Nenhum || !Enum.IsDefined(typeof(ProdutoIXTEREN), product.ProdutoIXTEREN))
                return new(LicenceCapability.Unknown, "PRODUTO_INVALIDO");
            if (!LicenceReleases.ContainsKey(product.ProdutoIXTEREN)) return new(LicenceCapability.Unsupported, "PRODUTO_NAO_MIGRADO");

            var artifacts = (readArtifacts ?? ProductInventory.Read)(product);
            // Zero or several artifacts make the version ambiguous, so the result is Unknown. The
            // Artifact field lists every found path joined by "; ".
            if (artifacts.Count != 1)
            {
                return new(
                    LicenceCapability.Unknown,
                    artifacts.Count == 0 ? "ARTEFATO_NAO_ENCONTRADO" : "MULTIPLOS_ARTEFATOS",
                    string.Join("; ", artifacts.Select(artifact => artifact.Path)));
            }

            // ProductVersion is preferred, and FileVersion is used only when ProductVersion is
            // null or whitespace.
            var effectiveVersion = string.IsNullOrWhiteSpace(artifacts[0].ProductVersion)
                ? artifacts[0].FileVersion
                : artifacts[0].ProductVersion;
            // The with expression copies the release diagnosis and adds the artifact fields, which
            // DiagnosticarRelease leaves null.
            return DiagnosticarRelease(product.ProdutoIXTEREN, effectiveVersion, client) with
            {
                Artifact = artifacts[0].Path,
                FileVersion = artifacts[0].FileVersion,
                ProductVersion = artifacts[0].ProductVersion
            };
        }

        /// <summary>
        /// No client is passed, so the LANLALOR sprint cutoff is never added here.
        /// </summary>
        public static LicenceCapability AvaliarRelease(ProdutoIXTEREN product, string release) =>
            DiagnosticarRelease(product, release).Capability;

        public static LicenceCompatibility DiagnosticarRelease(ProdutoIXTEREN product, string release, string? client = null)
        {
            if (!LicenceReleases.TryGetValue(product, out var cutoffs))
                return new(LicenceCapability.Unsupported, "PRODUTO_NAO_MIGRADO");
            if (!TryRelease(release, out var family, out var version))
                return new(LicenceCapability.Unknown, "FORMATO_RELEASE_INVALIDO", MinimumRelease: string.Join(" / ", cutoffs));

            // Rebuilds the release from its parsed parts with two-digit padding. For example,
            // "v2026.10.2.1" becomes "2026.10.02.01", and sprint "2026.3940.01" becomes
            // "2026.S3940.01".
            var normalized = family == "sprint"
                ? $"{version.Major}.S{version.Minor:D2}{version.Build:D2}.{version.Revision:D2}"
                : $"{version.Major}.{version.Minor:D2}.{version.Build:D2}.{version.Revision:D2}";
            // Sprint releases written without the letter S, such as "2026.1012.01", are labelled
            // "sprint-numerica".
            var displayFamily = family == "sprint" && !release.Contains('S')
                ? "sprint-numerica" : family;

            // Only LANLALOR on these products gains a sprint cutoff, so other clients' sprint
            // releases end as SEM_CORTE_PARA_FAMILIA.
            if (string.Equals(client, "LANLALOR", StringComparison.OrdinalIgnoreCase) &&
                LanlalorSprintProducts.Contains(product))
                cutoffs = [.. cutoffs, "2026.S3940.01"];

            // The first cutoff whose family matches the release decides the result. A cutoff that
            // fails to parse leaves its family empty, so it matches nothing and is skipped.
            foreach (var cutoff in cutoffs)
            {
                TryRelease(cutoff, out var cutoffFamily, out var cutoffVersion);
                // For the two listed products, a daily release older than the daily cutoff gives
                // Unknown instead of Unsupported.
                if (family == "daily" && family == cutoffFamily && version < cutoffVersion &&
                    product is (ProdutoIXTEREN.LanlalorCheckinSatelite or ProdutoIXTEREN.LanlalorHub))
                    return new(LicenceCapability.Unknown, "RELEASE_DIARIA_ANTERIOR_NAO_VERIFICADA",
                        null, null, null, displayFamily, normalized, cutoff);

                // Version compares Major, Minor, Build and Revision in turn. For example,
                // 2026.9.30.5 is older than 2026.10.2.1 because 9 < 10.
                if (family == cutoffFamily)
                    return new(version >= cutoffVersion ? LicenceCapability.Supported : LicenceCapability.Unsupported,
                        version >= cutoffVersion ? "RELEASE_COMPATIVEL" : "RELEASE_ANTERIOR_AO_CORTE",
                        null, null, null, displayFamily, normalized, cutoff);
            }

            return new(LicenceCapability.Unknown, "SEM_CORTE_PARA_FAMILIA",
                null, null, null, displayFamily, normalized, string.Join(" / ", cutoffs));
        }

        private static bool TryRelease(string? text, out string family, out Version version)
        {
            family = string.Empty;
            version = null!;
            // Accepts an optional leading v and an optional +hex suffix. A daily release uses
            // year.month.day.build. A sprint release uses year.[S]NNMM.build with two two-digit
            // numbers. The daily form is tried first, so "2026.10.02.01" is daily, while
            // "2026.1012.01" can only match as sprint.
            var match = Regex.Match(text ?? "", @"^v?(\d{4})\.(?:(\d{1,2})\.(\d{1,2})|S?(\d{2})(\d{2}))\.(\d{1,4})(?:\+[0-9a-fA-F]+)?$");
            if (!match.Success) return false;

            var year = int.Parse(match.Groups[1].Value);
            var build = int.Parse(match.Groups[6].Value);
            var isSprint = match.Groups[4].Success;
            var month = int.Parse(match.Groups[isSprint ? 4 : 2].Value);
            var day = int.Parse(match.Groups[isSprint ? 5 : 3].Value);
            // A sprint's first number must be at least 1 and no greater than its second, and the
            // second must be at most 53, so 39/40 passes and 40/39 fails. A daily release must be
            // a real calendar date, so month 2, day 30 fails.
            if (year < 1 || (isSprint
                ? month < 1 || day > 53 || month > day
                : !DateTime.TryParseExact($"{year:D4}-{month:D2}-{day:D2}", "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)))
                return false;

            family = isSprint ? "sprint" : "daily";
            // A sprint's two numbers take the month and day slots, so sprint and daily versions
            // compare the same way within their own family.
            version = new Version(year, month, day, build);
            return true;
        }
    }
}
