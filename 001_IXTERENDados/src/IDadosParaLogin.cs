/*
 * Supplies the data layer's connection string through a single method.
 */
namespace IXTEREN.Dados
{
    public interface IDadosParaLogin
    {
        string StringConexao();
    }
}
