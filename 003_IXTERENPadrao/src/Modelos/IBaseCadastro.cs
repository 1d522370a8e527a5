/*
 * Mutable audit stamp: creation date and user, then last change date and user.
 */
using System;

namespace IXTEREN.Padrao.Modelos
{
    public interface IBaseCadastro
    {
        DateTime DataDeCadastro { get; set; }

        string UsuarioInclusao { get; set; }

        DateTime DataDeAlteracao { get; set; }

        string UsuarioAlteracao { get; set; }
    }
}
