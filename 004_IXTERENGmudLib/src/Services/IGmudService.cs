/*
 * Contract for running an install or update from given options.
 */
using IXTEREN.Gmud.Lib.Models;

namespace IXTEREN.Gmud.Lib.Services;

public interface IGmudService
{
    public Task<bool> InstallOrUpdateAsync(IGmudOptions installOptions);
}
