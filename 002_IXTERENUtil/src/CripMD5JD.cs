using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IXTEREN.Util
{
    /// <summary>
    /// Rijndael with a 32-byte key (256-bit) and a 16-byte IV matching the default 128-bit block;
    /// both methods must share them.
    /// </summary>
    public class CripMD5JD : ICriptografia
    {
        /// <summary>
        /// Override to use another key; the IV stays fixed, and text only decrypts with the key
        /// that encrypted it.
        /// </summary>
        protected virtual byte[] KeyCript
        {
            get { return keycript; }
        }

        /// <summary>
        /// a chave de criptografia que deve ter 32 caracteres
        /// </summary>
        private static byte[] keycript = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_0000000");

        /// <summary>
        /// Dados de inicializaçã para a criptografia
        /// </summary>
        private static byte[] IV = new byte[] { 10, 11, 11, 91, 81, 41, 18, 19, 18, 15, 12, 16, 65, 85, 15, 12 };

        /// <summary>
        /// Descriptografa uma string encriptada usando a chave de encriptação
        ///  E com a string IV preenchida com caracteres aleatórios
        /// </summary>
        /// <param name="DataCrip">String encriptada</param>
        /// <returns>String "limpa" descriptografada</returns>
        private static string DecripKey(string DataCrip, byte[] Key, byte[] IV)
        {
            RijndaelManaged Cryptor = new RijndaelManaged();

            try
            {
                ICryptoTransform ct = Cryptor.CreateDecryptor(Key, IV);

                // Null throws ArgumentNullException and non-Base64 text FormatException; there is
                // no blank-input shortcut here.
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(DataCrip)))
                using (CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read))
                using (StreamReader sr = new StreamReader(cs, Encoding.UTF8))
                    return sr.ReadToEnd();
            }

            finally
            {
                //Fecha os objetos restantes usados na criptografia
                Cryptor?.Clear();
            }
        }

        /// <summary>
        /// Criptografa uma string usando a chave padrão
        /// </summary>
        /// <param name="StrCrip">String para criptografar</param>
        /// <returns>String criptografada</returns>
        private static string CriptKey(string StrCrip, byte[] Key, byte[] IV)
        {
            RijndaelManaged Cryptor = new RijndaelManaged();

            try
            {
                using (ICryptoTransform ct = Cryptor.CreateEncryptor(Key, IV))
                using (MemoryStream ms = new MemoryStream())
                using (CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write))
                using (StreamWriter sw = new StreamWriter(cs, Encoding.UTF8))
                {
                    // Close must precede ToArray: closing the writer closes the CryptoStream,
                    // which writes the final padded block. ToArray still works on the closed
                    // MemoryStream.
                    sw.Write(StrCrip);
                    sw.Flush();
                    sw.Close();
                    // Example: 5 text bytes pad to one 16-byte block, giving 24 Base64 characters.
                    return Convert.ToBase64String(ms.ToArray());
                }
            }

            finally
            {
                //Fecha os objetos restantes usados na criptografia
                Cryptor?.Clear();
            }
        }

        /// <summary>
        /// Descriptografar
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public string? Descriptografar(string pValue)
        {
            return DecripKey(pValue, KeyCript, IV);
        }

        /// <summary>
        /// Criptografar
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public string? Criptografar(string pValue)
        {
            return CriptKey(pValue, KeyCript, IV);
        }
    }
}
