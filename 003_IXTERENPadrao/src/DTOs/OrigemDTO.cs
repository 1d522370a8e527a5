/*
 * Serializable Codigo/Descricao pair; the parameterless constructor starts both as empty strings,
 * while the other stores its arguments unchecked, nulls included.
 */
using System;

namespace IXTEREN.Padrao.DTOs
{
    [Serializable]
    public sealed class OrigemDTO
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }

        public OrigemDTO()
        {
            Codigo = string.Empty;
            Descricao = string.Empty;
        }

        public OrigemDTO(string codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }
    }
}
