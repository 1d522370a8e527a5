/*
 * Holds the non-sensitive fields of a licence after validation. The object is immutable and can
 * only be constructed inside the assembly; callers read its fields and ask whether it covers a
 * product.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Token.Infraestrutura;

/// <summary>Resultado não sensível da validação de uma licença.</summary>
public sealed class EnvironmentLicenceInfo
{
    internal EnvironmentLicenceInfo(string licenceId, string client, IEnumerable<string> products, DateTimeOffset issuedAt, DateTimeOffset notBefore, DateTimeOffset expiresAt)
    {
        // Products is copied into an array here, so later changes to the caller's sequence do not
        // alter this object.
        LicenceId = licenceId; Client = client; Products = products.ToArray(); IssuedAt = issuedAt; NotBefore = notBefore; ExpiresAt = expiresAt;
    }
    public int Version => 2;
    public string LicenceId { get; }
    public string Client { get; }
    public IReadOnlyCollection<string> Products { get; }
    public DateTimeOffset IssuedAt { get; }
    public DateTimeOffset NotBefore { get; }
    public DateTimeOffset ExpiresAt { get; }
    /// <summary>
    /// A null or blank name returns false, and matching ignores case, so "erp" matches a stored
    /// "ERP".
    /// </summary>
    public bool HasProduct(string product) => !string.IsNullOrWhiteSpace(product) && Products.Contains(product, StringComparer.OrdinalIgnoreCase);
}
