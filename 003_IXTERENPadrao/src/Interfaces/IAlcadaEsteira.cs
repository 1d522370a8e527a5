/*
 * Read-only contract for an esteira alçada: codes, name, calculation type and value, registration
 * date and user, a Fases array, and a TipoAcessoUsuario access type.
 */
using System;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IAlcadaEsteira
    {
        int CodigoAlcada { get; }
        int Sequencial { get; }
        string NomeAlcada { get; }
        string CodigoEDescricao { get; }
        Tipos.TipoCalculoAlcada TipoDeCalculo { get; }
        double ValorAlcada { get; }
        DateTime DataDeCadastro { get; }
        int CodigoUsuarioInclusao { get; }
        string[] Fases { get; }
        Tipos.TipoAcessoUsuario TipoAcessoAlcada { get; }
    }
}
