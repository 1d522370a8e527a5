/*
 * Produces a one-way lowercase-hex SHA-1 digest of UTF-8 text and checks input against a stored
 * digest; decryption returns the value unchanged.
 */
using System.Text;

namespace IXTEREN.Util
{
    public class CripSHA1JD : ICriptografia
    {
        public bool Validate(string inputData, string storedHashData)
        {
            // The comparison is case-sensitive, so a stored digest in uppercase hex never matches.
            return (string.Compare(Criptografar(inputData), storedHashData) == 0);
        }

        public string? Descriptografar(string pValue)
        {
            return (pValue);
        }

        public string? Criptografar(string pValue)
        {
            // Null input throws at GetBytes; the 20-byte digest becomes 40 hex characters through
            // the "x2" format.
            byte[] cripData = new System.Security.Cryptography.SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes(pValue));
            StringBuilder sbCriptData = new StringBuilder();
            foreach (byte item in cripData)
            {
                sbCriptData.Append(item.ToString("x2"));
            }
            return (sbCriptData.ToString());
        }
    }
}
