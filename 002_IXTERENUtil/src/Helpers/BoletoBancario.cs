/*
 * Formats a 47-digit boleto payment line into dotted, spaced groups and leaves any other input
 * unchanged.
 */
namespace IXTEREN.Util.Helpers
{
    /// <summary>
    /// Classe utilizada para formatar a linha digitável de boletos bancários
    /// </summary>
  public class BoletoBancario
    {
        public static string FormataLinhaDigitavel(string pLinhaDigitavel)
        {
            string resultado = pLinhaDigitavel;

            if (string.IsNullOrWhiteSpace(resultado) == false)
            {
                string Linha = Caracter.OnlyNr(resultado);

                // Only a result of exactly 47 characters is regrouped, in blocks of 5.5 5.6 5.6 1
                // 14. That is 47 digits plus seven separators, 54 characters in all. Null, blank
                // input or any other length returns the input as given, not the stripped text.
                if (Linha.Length == 47)
                {
                    resultado = Linha.Substring(0, 5) + "." +
                                Linha.Substring(5, 5) + " " +
                                Linha.Substring(10, 5) + "." +
                                Linha.Substring(15, 6) + " " +
                                Linha.Substring(21, 5) + "." +
                                Linha.Substring(26, 6) + " " +
                                Linha.Substring(32, 1) + " " +
                                Linha.Substring(33, 14);
                }
            }

            return resultado;
        }
    }
}
