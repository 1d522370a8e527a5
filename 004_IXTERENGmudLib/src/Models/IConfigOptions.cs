/*
 * Read-only switches that select configuration actions such as setup, pool creation,
 * prerequisites, environment variables, key renewal and SSL, plus target environment and products.
 */
using System.Collections.Generic;

namespace IXTEREN.Gmud.Lib.Models
{
    public interface IConfigOptions
    {
        bool Setup { get; }

        bool CriarPool { get; }

        bool InstalarPreRequisitos { get; }

        string Ambiente { get; }

        IEnumerable<string> Produtos { get; }

        bool SetEnvVars { get; }

        bool ListEnvVars { get; }

        bool RemoveEnvVars { get; }

        bool RenewKeys { get; }

        /// <summary>
        /// Nullable, so an unset dry-run choice differs from an explicit false.
        /// </summary>
        bool? DryRun { get; }

        // SSL Options
        bool SecureServer { get; }

        string IisSite { get; }

        int HstsMaxAgeSeconds { get; }

        bool SecureStatus { get; }
    }
}
