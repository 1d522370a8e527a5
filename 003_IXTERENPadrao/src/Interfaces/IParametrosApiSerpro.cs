/*
 * Connection parameters: service URL, consignee code and consignee password.
 */
namespace IXTEREN.Padrao.Interfaces
{
    public interface IParametrosApiSerpro
    {
        string URLSerpro { get; }

        string CodigoConsignataria { get; }

        string SenhaConsignataria { get; }
    }
}
