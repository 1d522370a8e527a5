/*
 * Loads the access-rule settings as one ConfiguracaoRegrasAcesso object.
 */
namespace IXTEREN.Dados
{
    public interface IConfiguracaoRegrasAcesso
    {
        ConfiguracaoRegrasAcesso CarregarConfiguracaoRegrasAcesso();
    }
}
