/*
 * Decides whether a stored licence value may be removed for a client, and declares the records
 * used for propagation plans and compatibility results. Classify checks the value step by step,
 * and CanRemove is true only for RemoveV2.
 */
using System;
using IXTEREN.Token.Infraestrutura;

namespace IXTEREN.Gmud.Lib.Services
{
    public static class LicenceCleanup
    {
        public static bool CanRemove(string? value, string client) =>
            Classify(value, client) == LicenceCleanupDecision.RemoveV2;

        /// <summary>
        /// Checks run in order: null gives Absent, blank gives Empty, a value that is not an
        /// environment licence gives NotV2, an unreadable or blank client name gives ClientUnknown,
        /// and a different client, compared ignoring case, gives OtherClient.
        /// </summary>
        public static LicenceCleanupDecision Classify(string? value, string client)
        {
            if (value is null) return LicenceCleanupDecision.Absent;
            if (string.IsNullOrWhiteSpace(value)) return LicenceCleanupDecision.Empty;
            if (!IXTEREN.Token.Infraestrutura.TokenService.IsEnvironmentLicence(value, true)) return LicenceCleanupDecision.NotV2;
            if (!IXTEREN.Token.Infraestrutura.TokenService.TryExtractClientName(value, out var licenceClient) || string.IsNullOrWhiteSpace(licenceClient))
                return LicenceCleanupDecision.ClientUnknown;
            if (!string.Equals(client, licenceClient, StringComparison.OrdinalIgnoreCase)) return LicenceCleanupDecision.OtherClient;
            return LicenceCleanupDecision.RemoveV2;
        }
    }

    public sealed record LicencePoolTarget(string Product, string Pool);
    public sealed record LicenceSkippedTarget(string Product, string Pool, LicenceCapability Reason);

    public sealed record LicencePropagationPlan(
        EnvironmentLicenceInfo Licence,
        IReadOnlyCollection<LicencePoolTarget> Targets)
    {
        /// <summary>
        /// Skipped defaults to an empty array when a plan is built without it.
        /// </summary>
        public IReadOnlyCollection<LicenceSkippedTarget> Skipped { get; init; } = Array.Empty<LicenceSkippedTarget>();
    }

    /// <summary>
    /// DiagnosticarRelease fills Format, NormalizedRelease and MinimumRelease by position and
    /// leaves the three artifact fields null.
    /// </summary>
    public sealed record LicenceCompatibility(
        LicenceCapability Capability,
        string Reason,
        string? Artifact = null,
        string? FileVersion = null,
        string? ProductVersion = null,
        string? Format = null,
        string? NormalizedRelease = null,
        string? MinimumRelease = null);
}
