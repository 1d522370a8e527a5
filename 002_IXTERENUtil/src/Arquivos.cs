using System;
using System.IO;
using System.Reflection;

namespace IXTEREN.Util
{
    /// <summary>
    /// Pastas do processo e dos assemblies.
    /// </summary>
    public static class Arquivos
    {
        /// <summary>
        /// Diretório corrente do processo.
        /// </summary>
        public static string GetCorrenteDirectory()
        {
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Pasta onde está o arquivo do assembly.
        /// </summary>
        public static string GetDirectory(Assembly pAsm)
        {
            return Path.GetDirectoryName(pAsm.Location);
        }

        /// <summary>
        /// Lê por reflexão a versão do assembly (Major.Minor.Release.ChangeSet): o ChangeSet é a
        /// revisão e o release é o build, nulo quando a versão não o traz.
        /// </summary>
        public static void ObterChangeSetReleaseModoReflection(Assembly pAsm, out int pChangeSetId, out int? pRelease)
        {
            Version versao = pAsm.GetName().Version;
            pChangeSetId = versao == null ? 0 : Math.Max(versao.Revision, 0);
            pRelease = versao == null || versao.Build < 0 ? (int?)null : versao.Build;
        }
    }
}
