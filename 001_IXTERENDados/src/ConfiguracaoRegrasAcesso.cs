using System.Collections.Generic;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Classe com os objetos de regras de acesso ( all_objects, master, bpi)
    /// </summary>
    public class ConfiguracaoRegrasAcesso
    {
        /// <summary>
        /// Lists start empty, so Somar can append without null checks.
        /// </summary>
        List <string> _NoProcs;
        string _Owner;
        List <ProcDLL> _Procs;

        public ConfiguracaoRegrasAcesso()
        {
            Procs = new List<ProcDLL>();
            NoProcs = new List<string>();
        }

        /// <summary>
        /// Somar as procedures e o owner de outra configuração
        /// </summary>
        /// <param name="config">Configuração de controle de acesso para concatenar.</param>
        public void Somar(ConfiguracaoRegrasAcesso config)
        {
            Procs.AddRange(config.Procs);
            NoProcs.AddRange(config.NoProcs);

            if (!string.IsNullOrWhiteSpace(config.Owner))
            {
                Owner = config.Owner;
            }
        }

        public List<string> NoProcs { get => _NoProcs; set => _NoProcs = value; }

        public string Owner { get => _Owner; set => _Owner = value; }

        public List<ProcDLL> Procs { get => _Procs; set => _Procs = value; }
    }
}
