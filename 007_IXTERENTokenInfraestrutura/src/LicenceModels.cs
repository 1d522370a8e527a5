/*
 * Carries a licence validation request in and its outcome out. By default, a request expects an
 * encrypted licence and accepts the legacy V1 format only when AllowLegacyV1 is set. Results can
 * only be built through the two factories inside the assembly.
 */
using System.Collections.Generic;

namespace IXTEREN.Token.Infraestrutura;

/// <summary>Solicitação de validação de um licenciamento.</summary>
public sealed class LicenceValidationRequest
{
    public string Licence { get; set; } = string.Empty;
    public string ExpectedClient { get; set; } = string.Empty;
    public string ExpectedProduct { get; set; } = string.Empty;
    public bool Encrypted { get; set; } = true;
    public IEnumerable<string>? KnownProducts { get; set; }
    public bool AllowLegacyV1 { get; set; }
}

public sealed class LicenceValidationResult
{
    private LicenceValidationResult(LicenceValidationStatus status, EnvironmentLicenceInfo? licence, bool legacyContract)
    { Status = status; Licence = licence; LegacyContract = legacyContract; }

    public bool IsValid => Status == LicenceValidationStatus.Valid;
    public LicenceValidationStatus Status { get; }
    public EnvironmentLicenceInfo? Licence { get; }
    public bool LegacyContract { get; }

    internal static LicenceValidationResult Valid(EnvironmentLicenceInfo licence, bool legacyContract = false)
        => new(LicenceValidationStatus.Valid, licence, legacyContract);
    /// <summary>
    /// Invalid always leaves Licence null, so a non-null Licence means Status is Valid.
    /// </summary>
    internal static LicenceValidationResult Invalid(LicenceValidationStatus status, bool legacyContract = false)
        => new(status, null, legacyContract);
}

/// <summary>
/// Every value except Valid names a failure reason, and IsValid is true only for Valid.
/// </summary>
public enum LicenceValidationStatus
{
    Valid, Missing, Malformed, UnsupportedVersion, InvalidSignature, InvalidAudience,
    NotYetValid, Expired, ClientMismatch, ProductNotLicensed, UnknownProduct,
    EnvironmentVariableMissing, InvalidClient
}

/// <summary>Informações não validadas lidas da licença.</summary>
public sealed class LicenceInfo
{
    public enum Environment { DEV, STAGING, PROD }
    /// <summary>
    /// Defaults to DEV, the first enum member, when it is not set.
    /// </summary>
    public Environment DeploymentEnvironment { get; set; }
}
