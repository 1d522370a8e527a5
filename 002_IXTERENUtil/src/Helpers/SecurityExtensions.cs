using System;
using System.Security;
using System.Runtime.InteropServices;

namespace IXTEREN.Util.Helpers
{
    /// <summary>
    /// Extensions para trabalhar com SecureString
    /// </summary>
    public static class SecurityExtensions
    {
        /// <summary>
        /// Converte SecureString para string normal de forma segura
        /// </summary>
        /// <remarks>
        /// Este método é útil quando você precisa da string para integração com APIs
        /// que não suportam SecureString nativamente. Use com cuidado e minimize o tempo
        /// que a string normal fica em memória.
        /// </remarks>
        public static string ToPlainString(this SecureString value)
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                // The BSTR is an unmanaged plain-text copy that the finally block zeroes and
                // frees. The returned managed string cannot be wiped.
                ptr = Marshal.SecureStringToBSTR(value);
                return Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                // Sempre limpa a memória mesmo se houver exception
                if (ptr != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(ptr);
            }
        }
    }
}
