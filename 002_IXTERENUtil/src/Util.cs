/*
 * Generates seven-character codes from a text, computes SHA-256 hex digests, and recognises
 * request paths for resources and web services.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace IXTEREN.Util
{
    public class Util
    {
        #region Enums

        public enum Tipo
        {
            Autorizacao = 'N',
            Solicitacao = 'P'
        }

        public enum Versao
        {
            vPadrao = 0,
            v2002 = 200,
            v2009 = 209
        }

        #endregion Enums

        /// <summary>
        /// Sums the character codes of the uppercased text, each weighted by its 1-based position
        /// plus one. It then takes a scaled square root offset by the version and keeps the last
        /// seven digits; for Solicitacao it turns the first two digits into letters. For "A" with
        /// vPadrao: 65×2 = 130, √130 × 1,000,000 ≈ 11,401,754.25, rounded to 11401754, kept as
        /// "1401754". As Solicitacao, "14" maps to 'r' and "40" to 'R', giving "rR1754".
        /// </summary>
        public static string L_Algor(string Pa_String, Tipo Pa_Tipo, Versao Pa_Versao)
        {
            double temp = 0;
            string Pa_Temp = Pa_String.ToUpper();

            int Pa_Pad;
            switch (Pa_Versao)
            {
                case Versao.vPadrao:
                    Pa_Pad = 0;
                    break;

                case Versao.v2002:
                    Pa_Pad = 200;
                    break;

                case Versao.v2009:
                    Pa_Pad = 209;
                    break;
                
                default:
                    Pa_Pad = 0;
                    break;
            }

            switch (Pa_Tipo)
            {
                case Tipo.Autorizacao:
                    break;

                case Tipo.Solicitacao:
                    break;

                // Undefined Tipo values fall back to Autorizacao.
                default:
                    Pa_Tipo = Tipo.Autorizacao;
                    break;
            }

            for (int i = Pa_Temp.Length; i >= 1; i--)
            {
                char c = Convert.ToChar(Pa_Temp[i - 1].ToString());
                temp += Convert.ToInt32(c) * (i + 1);
            }

            //'**Calculo alterado para não ficar com overflow

            double Senha = Matemati.L_Round(Math.Sqrt(temp) * 1000000 + Pa_Pad * 1000000, 2);

            // Divides by ten until the value fits in eight digits, so large pads or long texts
            // still yield an eight-digit number.
            while (Senha > 99999999)
            {
                Senha = Senha * 0.1;
            }

            string Pa_Result = Convert.ToString(Matemati.L_Round(Senha, 0)).PadLeft(8, '0');

            // Keeps only the last seven characters.
            if (Pa_Result.Length > 7)
            {
                Pa_Result = Pa_Result.Substring(Pa_Result.Length - 7, Pa_Result.Length - (Pa_Result.Length - 7));
            }

            if (Pa_Tipo == Tipo.Solicitacao)
            {
                int Pa_Pos1 = Convert.ToInt32(Pa_Result.Substring(0, 2));
                // The two pairs overlap: the first uses digits one and two, the second digits two
                // and three.
                int Pa_Pos2 = Convert.ToInt32(Pa_Result.Substring(1, 2));

                // Shifts ranges into letter codes: under 23 moves to 100–122 ('d'–'z'), 23–47 to
                // 'A'–'Y', 48–64 to 'J'–'Z', and 91–96 down to 81–86. Values 65–90 and 97–99 stay
                // as they are.
                if (Pa_Pos1 < 23)
                    Pa_Pos1 += 100;
                else
                    if (Pa_Pos1 > 22 && Pa_Pos1 < 48)
                    Pa_Pos1 += 42;
                else
                        if (Pa_Pos1 > 47 && Pa_Pos1 < 65)
                    Pa_Pos1 += 26;
                else
                            if (Pa_Pos1 > 90 && Pa_Pos1 < 97)
                    Pa_Pos1 -= 10;

                if (Pa_Pos2 < 23)
                    Pa_Pos2 += 100;
                else
                    if (Pa_Pos2 > 22 && Pa_Pos2 < 48)
                    Pa_Pos2 += 42;
                else
                        if (Pa_Pos2 > 47 && Pa_Pos2 < 65)
                    Pa_Pos2 += 26;
                else
                            if (Pa_Pos2 > 90 && Pa_Pos2 < 97)
                    Pa_Pos2 -= 10;

                Pa_Result = Convert.ToString((char)Pa_Pos1) + Convert.ToString((char)Pa_Pos2) + Pa_Result.Substring(Pa_Result.Length - 4, 4);
            }

            return Pa_Result;
        }

        static byte[] keyHashMACT3 = new byte[]
                                     {
                                             0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
                                     };

        public static string GerarHashSHA256(string pDados)
        {
            // Hashes the ISO-8859-1 bytes of the text, so the digest depends on that encoding
            // rather than UTF-8.
            return GerarHashSHA256(Encoding.GetEncoding("iso-8859-1").GetBytes(pDados));
        }

        public static string GerarHashSHA256(byte[] pDados)
        {
            SHA256Managed sha = new SHA256Managed();
            byte[] byte_dados = sha.ComputeHash(pDados);
            StringBuilder hash = new StringBuilder();
            for (int i = 0; i < byte_dados.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, 64 characters in all.
                hash.Append(byte_dados[i].ToString("x2"));
            }

            return hash.ToString();
        }

        public static bool IsUrlResourceOrWs(string requestPath)
        {
            // Case is ignored. The result is true for .axd handlers, .asmx and .svc services,
            // paths under /ws/, WSDL requests and the webhook handler, so "/Service.svc/Get"
            // matches.
            requestPath = requestPath.ToLower();
            return requestPath.EndsWith(".axd")
                        || requestPath.Contains(".axd?")
                        || requestPath.Contains(".asmx")
                        || requestPath.Contains(".svc")
                        || requestPath.StartsWith("/ws/")
                        || requestPath.EndsWith("?wsdl")
                        || requestPath.ToLower().EndsWith("/api/webhook.ashx");
        }
    }
}
