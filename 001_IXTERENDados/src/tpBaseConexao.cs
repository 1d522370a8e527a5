/*
 * Kinds of connection base; Acesso is the only member and therefore the default value.
 */
namespace IXTEREN.Dados
{
    public enum tpBaseConexao
    {
        Acesso
    }
}
