/*
 * Declares parameterless configuration commands matching the IConfigOptions switches, plus
 * SetConfigOptions to hand those options to an implementation.
 */
using System.Security.AccessControl;
using IXTEREN.Gmud.Lib.Models;

namespace IXTEREN.Gmud.Lib.Services
{
    public interface IConfigService
    {
        void Setup();
        void SetEnvironmentVariables();
        void ListEnvironmentVariables();
        void RemoveEnvironmentVariables();
        void SetConfigOptions(IConfigOptions configOptions);
        void RenewKeys();
        void SecureServer();
    }
}
