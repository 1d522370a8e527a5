/*
 * Declares one asynchronous install operation taking IGmudOptions and yielding a bool result.
 */
using System.Threading.Tasks;
using IXTEREN.Gmud.Lib.Models;

namespace IXTEREN.Gmud.Lib.Services
{
    public interface IInstallService
    {
        Task<bool> InstallAsync(IGmudOptions installOptions);
    }
}
