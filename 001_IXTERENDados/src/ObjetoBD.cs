/*
 * Describes one database object and the columns found for it, collecting each column's
 * two-character prefix as columns are added.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Dados
{
    public class ObjetoBD
    {
        public String Tabela { get; set; }
        public List<String> Prefixo { get; set; }
        public List<String> Colunas { get; set; }
        public String Instalacao { get; set; }
        public String TipoObjeto { get; set; }

        public void AdicionarColuna(String pColuna)
        {
            // Null, empty and already listed columns are ignored. Prefixo and Colunas must be set
            // before this is called. Only names longer than two characters add a prefix: "CDCLIE"
            // adds "CD", while "AB" adds none.
            if (String.IsNullOrEmpty(pColuna) || Colunas.Contains(pColuna))
                return;

            if (pColuna.Length > 2)
            {
                String sPrefixo = pColuna.Substring(0, 2);

                if (!Prefixo.Contains(sPrefixo))
                    Prefixo.Add(sPrefixo);
            }

            Colunas.Add(pColuna);
        }
    }

    public class ObjetosBD : List<ObjetoBD>
    {
    }
}
