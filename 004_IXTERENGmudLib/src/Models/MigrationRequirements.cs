/*
 * Three plain classes describe a migration feature: a minimum version for each product artifact, a
 * health path, and named per-product health checks. The lists have no initializer, so they stay
 * null when the source omits them.
 */
namespace IXTEREN.Gmud.Lib.Models;

/// <summary>
/// Matriz homologada de uma feature de migração, lida pelo MigrationDoctor.
/// </summary>
public class MigrationRequirements
{
    public string Feature { get; set; }
    public List<MigrationArtifactRequirement> Artifacts { get; set; }
    public string HealthPath { get; set; }
    public List<MigrationHealthCheck> HealthChecks { get; set; }
}

public class MigrationArtifactRequirement
{
    public string Product { get; set; }
    public string Artifact { get; set; }
    public string MinimumVersion { get; set; }
}

public class MigrationHealthCheck
{
    public string Name { get; set; }
    public string Product { get; set; }
    public string Path { get; set; }
}
