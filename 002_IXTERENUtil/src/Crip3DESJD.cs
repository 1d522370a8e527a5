/*
 * Encrypts and decrypts strings with TripleDES, using one static 24-byte key shared by every
 * instance, ECB mode and PKCS7 padding, and carries the ciphertext as Base64. Both directions must
 * use the same key, mode and padding to round-trip. Each call builds its own provider and clears
 * it afterwards.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IXTEREN.Util
{
    public class Crip3DESJD : ICriptografia
    {
        /// <summary>
        /// a chave de criptografia que deve ter 24 caracteres
        /// </summary>
        private static byte[] keycript = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_24_BYTES");
        /// <summary>
        /// Dados de inicializaçã para a criptografia
        /// </summary>
        private static byte[] IV = new byte[] { 10, 11, 11, 91, 81, 41, 18, 19 };

        /// <summary>
        /// descriptografar
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public string? Descriptografar(string pValue)
        {
            // Null, empty or whitespace-only input returns an empty string without decoding
            // anything.
            if (!string.IsNullOrWhiteSpace(pValue))
            {
                // Throws FormatException when the text is not valid Base64.
                var fDadosCriptografados = Convert.FromBase64String(pValue);
                var fTdesProvider = new TripleDESCryptoServiceProvider
                {
                    Key = keycript,
                    IV = IV,
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };

                var fDescriptorTransform = fTdesProvider.CreateDecryptor();

                // A different key or damaged ciphertext fails the PKCS7 padding check here and
                // throws CryptographicException.
                var fResultArray = fDescriptorTransform.TransformFinalBlock(fDadosCriptografados, 0, fDadosCriptografados.Length);
                fTdesProvider.Clear();

                return Encoding.UTF8.GetString(fResultArray);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Criptografar
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public string? Criptografar(string pValue)
        {
            // Whitespace-only text such as "  " also returns empty, so it does not survive a round
            // trip.
            if (!string.IsNullOrWhiteSpace(pValue))
            {
                var fArrayDados = Encoding.UTF8.GetBytes(pValue);

                //Cria o objeto de criptografia
                var fTdesProvider = new TripleDESCryptoServiceProvider
                {
                    Key = keycript,
                    IV = IV,
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
                //Criptografa os dados
                var fEncryptTransform = fTdesProvider.CreateEncryptor();
                // PKCS7 pads to 8-byte blocks: "hello" (5 bytes) gets 3 pad bytes, giving 8 cipher
                // bytes and 12 Base64 characters, while an 8-byte input gains a full extra block
                // and becomes 16 bytes.
                var fBufferValor = fEncryptTransform.TransformFinalBlock(fArrayDados, 0, fArrayDados.Length);
                //Limpa os recursos utilizados pelo algoritmo
                fTdesProvider.Clear();
                //Retorna o resultado
                return Convert.ToBase64String(fBufferValor, 0, fBufferValor.Length);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
