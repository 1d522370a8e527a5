/*
 * Serializable pipeline model with a nullable origin code, a name and an ordered activity list,
 * where Nome and Atividades start non-null.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Modelos.Esteira
{
    [Serializable]
    public sealed class EsteiraModelo
    {
        public int? CodigoOrigem { get; set; }
        public string Nome { get; set; } = string.Empty;
        public List<EsteiraAtividadeArquivo> Atividades { get; set; } = new List<EsteiraAtividadeArquivo>();
    }
}
