/*
 * Contract pairing Criptografar with Descriptografar, each taking and returning a string.
 */
namespace IXTEREN.Util
{
    public interface ICriptografia
    {
        string Criptografar(string pValue);
        string Descriptografar(string pValue);
    }
}
