using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Concatenates scripts in the current list order, so call Sort first when order matters.
    /// </summary>
    public class ArrayProcedures : List<Procedure>
    {
        /// <summary>
        /// Obtém o script de criação ajustado de g_sp à db, udl ou a um owner.
        /// </summary>
        /// <param name="pSomenteDiferenca">Somente diferenças</param>
        /// <param name="pUdl">Udl Destino</param>
        /// <param name="pInstalacao">Instalação</param>
        public StringBuilder Scripts(bool pSomenteDiferenca, string pUdl, string pInstalacao)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Procedure p in this)
            {
                sb.Append(p.ScriptAjustado(pSomenteDiferenca, pUdl, pInstalacao));
            }

            return sb;
        }

        public StringBuilder ScriptsOriginais()
        {
            StringBuilder sb = new StringBuilder();

            foreach (Procedure p in this)
            {
                sb.Append(p.ScriptOriginal);
            }

            return sb;
        }

        /// <summary>
        /// Hides List.Sort() and orders the list with ProcedureComparer.
        /// </summary>
        public void Sort()
        {
            this.Sort(new ProcedureComparer());
        }
    }
}
