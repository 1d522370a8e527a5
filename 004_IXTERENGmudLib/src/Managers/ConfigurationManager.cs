/*
 * Holds the inputs and observed results for the HTTP security headers and tracing settings of an
 * IIS site. IisSecurityOptions carries the input and checks it through Validate. IisSecurityStatus
 * and TraceStatus hold read values and print them as one line through ToString.
 */
using System;
using System.Xml.Serialization;

namespace IXTEREN.Gmud.Lib.Managers;

public sealed class IisSecurityOptions
{
    public string SiteName { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to 300 seconds, which is five minutes and well inside the range Validate accepts.
    /// </summary>
    public int HstsMaxAgeSeconds { get; set; } = 300;
    public bool DryRun { get; set; }
    public bool StatusOnly { get; set; }

    /// <summary>
    /// Call this before using the options. It throws ArgumentException when SiteName is null, empty
    /// or whitespace. It throws ArgumentOutOfRangeException when the max-age is outside 0 to
    /// 31,536,000 seconds (365 days); both bounds are allowed.
    /// </summary>
    public void Validate()
    {
        if (string.IsNullOrWhiteSpace(SiteName))
        {
            throw new ArgumentException("O nome do site IIS é obrigatório.", nameof(SiteName));
        }

        if (HstsMaxAgeSeconds < 0 || HstsMaxAgeSeconds > 31_536_000)
        {
            throw new ArgumentOutOfRangeException(nameof(HstsMaxAgeSeconds), "O max-age do HSTS deve ficar entre 0 e 31536000 segundos.");
        }
    }
}

public sealed class IisSecurityStatus
{
    public string SiteName { get; set; } = string.Empty;
    public string? XFrameOptions { get; set; }
    public string? ContentSecurityPolicy { get; set; }
    public bool TraceMethodDenied { get; set; }
    public bool AspNetTraceEnabled { get; set; }
    public bool HstsEnabled { get; set; }
    public TimeSpan HstsMaxAge { get; set; }
    public bool IncludeSubDomains { get; set; }
    public bool Preload { get; set; }
    public bool RedirectHttpToHttps { get; set; }

    /// <summary>
    /// Null header values print as empty text, and HstsMaxAge uses TimeSpan form, so 300 seconds
    /// shows as 00:05:00.
    /// </summary>
    public override string ToString()
    {
        return
            $"Site: {SiteName}; HSTS: {HstsEnabled}; MaxAge: {HstsMaxAge}; " +
            $"IncludeSubDomains: {IncludeSubDomains}; Preload: {Preload}; " +
            $"RedirectHttpToHttps: {RedirectHttpToHttps}; X-Frame-Options: {XFrameOptions}; " +
            $"CSP: {ContentSecurityPolicy}; TRACE bloqueado: {TraceMethodDenied}; " +
            $"ASP.NET trace habilitado: {AspNetTraceEnabled}";
    }
}

public class TraceStatus
{
    public bool Enabled { get; set; }
    public bool LocalOnly { get; set; }
    public bool PageOutput { get; set; }
    public int RequestLimit { get; set; }

    public override string ToString()
    {
        return $"Trace Status - Enabled: {Enabled}, LocalOnly: {LocalOnly}, PageOutput: {PageOutput}, RequestLimit: {RequestLimit}";
    }
}
