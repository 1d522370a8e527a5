using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace IXTEREN.Util
{
    /// <summary>
    /// Rotinas de texto: filtros de caracteres, zeros à esquerda e dígitos verificadores.
    /// </summary>
    public static class Caracter
    {
        /// <summary>
        /// Pesos do módulo 11 de 2 a 9, aplicados da direita para a esquerda e repetidos (CNPJ).
        /// </summary>
        public static int[] ModeloDv9
        {
            get { return new[] { 2, 3, 4, 5, 6, 7, 8, 9 }; }
        }

        /// <summary>
        /// Pesos do módulo 11 de 2 a 11, aplicados da direita para a esquerda (CPF).
        /// </summary>
        public static int[] ModeloDv11
        {
            get { return new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }; }
        }

        /// <summary>
        /// Retorna somente os dígitos de 0 a 9 do texto.
        /// </summary>
        public static string OnlyNr(string pTexto)
        {
            return new string(pTexto.Where(c => c >= '0' && c <= '9').ToArray());
        }

        /// <summary>
        /// Retorna somente as letras e os dígitos do texto.
        /// </summary>
        public static string OnlyNrAlf(string pTexto)
        {
            return new string(pTexto.Where(char.IsLetterOrDigit).ToArray());
        }

        /// <summary>
        /// Completa o texto com zeros à esquerda até o tamanho informado.
        /// </summary>
        public static string StrZ(string pTexto, int pTamanho)
        {
            return pTexto.Trim().PadLeft(pTamanho, '0');
        }

        /// <summary>
        /// Primeira letra de cada palavra em maiúscula e as demais em minúscula.
        /// </summary>
        public static string Upper_Lower(string pTexto)
        {
            return CultureInfo.GetCultureInfo("pt-BR").TextInfo.ToTitleCase(pTexto.ToLower());
        }

        /// <summary>
        /// Calcula pQtdDv dígitos verificadores de pValores; cada dígito calculado entra no cálculo
        /// do seguinte. Com resto r, o dígito é pModulo - r; 10 vira pDv10 e 11 (resto 0) vira pDv11.
        /// </summary>
        public static string dv(int[] pValores, int pQtdDv, int[] pPesos, int pModulo, char pDv10, char pDv11)
        {
            var valores = pValores.ToList();
            string retorno = string.Empty;

            for (int d = 0; d < pQtdDv; d++)
            {
                int soma = 0;
                for (int i = 0; i < valores.Count; i++)
                    soma += valores[valores.Count - 1 - i] * pPesos[i % pPesos.Length];

                int digito = pModulo - (soma % pModulo);
                if (digito == 10)
                    retorno += pDv10;
                else if (digito == 11)
                    retorno += pDv11;
                else
                    retorno += digito.ToString();

                valores.Add(retorno[retorno.Length - 1] - '0');
            }

            return retorno;
        }

        /// <summary>
        /// Indica se o texto inteiro (sem espaços nas pontas) é um Base64 válido.
        /// </summary>
        public static bool StringEmBase64(string pTexto)
        {
            if (string.IsNullOrWhiteSpace(pTexto))
                return false;

            pTexto = pTexto.Trim();
            return pTexto.Length % 4 == 0
                && Regex.IsMatch(pTexto, "^[A-Za-z0-9+/]*={0,2}$")
                && Convert.TryFromBase64String(pTexto, new byte[pTexto.Length], out _);
        }
    }
}
