using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Util
{
    public class CpfCNPJ
    {
        public enum TipoCPFCNPJ
        {
            CPF,
            CNPJ
        }

        public enum TipoPessoaNum
        {
            Indefinido = 0,
            Fisica = 1,
            Juridica = 2,
            CodExterior = 3
        }

        /// <summary>
        /// Only "F" and "J" are recognised. CodExterior is never produced here, so callers must set
        /// it themselves.
        /// </summary>
        public static TipoPessoaNum Parse(string str)
        {
            if (string.IsNullOrEmpty(str)) return TipoPessoaNum.Indefinido;

            switch (str.ToUpper())
            {
                case "F":
                    return TipoPessoaNum.Fisica;
                case "J":
                    return TipoPessoaNum.Juridica;
                default:
                    return TipoPessoaNum.Indefinido;
            }
        }

        /// <summary>
        /// CPFs inválidos (mantidos por compatibilidade legada)
        /// </summary>
        /// <returns>Lista de CPFs inválidos</returns>
        protected static List<long> ObtemListaCpfsInvalidos()
        {
            return new List<long> { 0, 11111111111 };
        }

        /// <summary>
        /// Formata o CPF ou CNPJ para tela
        /// </summary>
        /// <param name="pCpfCNPJ">CPF OU CNPJ</param>
        /// <param name="pTpPessoa">Tipo de CPF/CNPJ</param>
        /// <returns>CPF/CNPJ formatado</returns>
        public static string FormataCpfCNPJ(double pCpfCNPJ, TipoCPFCNPJ pTpPessoa)
        {
            return FormataCpfCNPJ(Convert.ToInt64(pCpfCNPJ), pTpPessoa);
        }

        /// <summary>
        /// Formata o CPF ou CNPJ para tela
        /// </summary>
        /// <param name="pCpfCNPJ">CPF OU CNPJ</param>
        /// <param name="pTpPessoa">Tipo de CPF/CNPJ</param>
        /// <returns>CPF/CNPJ formatado</returns>
        public static string FormataCpfCNPJ(long pCpfCNPJ, TipoCPFCNPJ pTpPessoa)
        {
            return FormataCpfCNPJ(pCpfCNPJ.ToString(), pTpPessoa);
        }

        /// <summary>
        /// Formata o CPF ou CNPJ para tela
        /// </summary>
        /// <param name="pCpfCNPJ">CPF OU CNPJ</param>
        /// <param name="pTpPessoa">Tipo de CPF/CNPJ</param>
        /// <returns>CPF/CNPJ formatado</returns>
        public static string FormataCpfCNPJ(string pCpfCNPJ, TipoCPFCNPJ pTpPessoa)
        {
            if (string.IsNullOrEmpty(pCpfCNPJ))
            {
                return string.Empty;
            }

            if (pTpPessoa == TipoCPFCNPJ.CPF)
            {
                // The inserts run right to left so the earlier positions are not shifted. For
                // example, "12345678901" becomes "123.456.789-01".
                return Caracter.StrZ(Caracter.OnlyNr(pCpfCNPJ), 11)
                    .Insert(9, "-") // Insere o traço depois de 9 dígitos (dois números antes do traço)
                    .Insert(6, ".") // Insere o primeiro ponto depois do sexto dígito
                    .Insert(3, ".");    // Insere o segundo ponto depois do terceiro dígito
            }

            // Letters are kept for alphanumeric CNPJs. For example, "12345678000195" becomes
            // "12.345.678/0001-95".
            return Caracter.StrZ(CleanAlphanumeric(pCpfCNPJ), 14)
                .Insert(12, "-") // Insere o traço depois de 12 dígitos (duas casas alfa-numéricas antes do traço)
                .Insert(8, "/") // Insere a barra depois de 8 dígitos
                .Insert(5, ".") // Insere o primeiro ponto depois de 5 dígitos
                .Insert(2, ".");    // Insere o segundo ponto depois de 2 dígitos
        }
        
        /// <summary>
        /// Valida o CNPJ e/ou CPF
        /// </summary>
        /// <param name="pTipo">Tipo</param>
        /// <param name="pCpfCgc">CNPJ e/ou CPF</param>
        /// <returns>Se o CNPJ e/ou CPF estão válidos (True - Valido, False - Inválido)</returns>
        public static bool ValidaCpfCNPJ(TipoCPFCNPJ pTipo, double pCpfCgc)
        {
            return ValidaCpfCNPJ(pTipo, pCpfCgc, true);
        }

        /// <summary>
        /// Valida o CNPJ e/ou CPF
        /// </summary>
        /// <param name="pTipo">Tipo</param>
        /// <param name="pCpfCgc">CNPJ e/ou CPF</param>
        /// <returns>Se o CNPJ e/ou CPF estão válidos (True - Valido, False - Inválido)</returns>
        public static bool ValidaCpfCNPJ(TipoCPFCNPJ pTipo, string pCpfCgc)
        {
            return ValidaCpfCNPJ(pTipo, pCpfCgc, true);
        }

        /// <summary>
        /// Valida o CNPJ e/ou CPF
        /// </summary>
        /// <param name="pTipo">Tipo</param>
        /// <param name="pCpfCgc">CNPJ e/ou CPF</param>
        /// <returns>Se o CNPJ e/ou CPF estão válidos (True - Valido, False - Inválido)</returns>
        public static bool ValidaCpfCNPJ(TipoCPFCNPJ pTipo, long pCpfCgc)
        {
            return ValidaCpfCNPJ(pTipo, pCpfCgc.ToString(), true);
        }

        /// <summary>
        /// Valida o CNPJ e/ou CPF
        /// </summary>
        /// <param name="pTipo">Tipo</param>
        /// <param name="pCpfCgc">CNPJ e/ou CPF</param>
        /// <param name="pValidaCPF">Valida ou não os CPFs inválidos</param>
        /// <returns>Se o CNPJ e/ou CPF estão válidos (True - Valido, False - Inválido)</returns>
        public static bool ValidaCpfCNPJ(TipoCPFCNPJ pTipo, double pCpfCgc, bool pValidaCPF)
        {
            return ValidaCpfCNPJ(pTipo, pCpfCgc.ToString(), pValidaCPF);
        }

        /// <summary>
        /// Valida o CNPJ e/ou CPF
        /// </summary>
        /// <param name="pTipo">Tipo</param>
        /// <param name="pCpfCgc">CNPJ e/ou CPF</param>
        /// <param name="pValidaCPF">Valida ou não os CPFs inválidos</param>
        /// <returns>Se o CNPJ e/ou CPF estão válidos (True - Valido, False - Inválido)</returns>
        public static bool ValidaCpfCNPJ(TipoCPFCNPJ pTipo, long pCpfCgc, bool pValidaCPF)
        {
            return ValidaCpfCNPJ(pTipo, pCpfCgc.ToString(), pValidaCPF);
        }

        /// <summary>
        /// Valida o CNPJ e/ou CPF
        /// </summary>
        /// <param name="pTipo">Tipo</param>
        /// <param name="pCpfCgc">CNPJ e/ou CPF (string)</param>
        /// <param name="pValidaCPF">Valida ou não os CPFs inválidos</param>
        /// <returns>True - válido, False - inválido</returns>
        public static bool ValidaCpfCNPJ(TipoCPFCNPJ pTipo, string pCpfCgc, bool pValidaCPF)
        {
            if (string.IsNullOrEmpty(pCpfCgc))
                return false;

            // --- CPF (11 dígitos, algoritmo legado) ---
            if (pTipo == TipoCPFCNPJ.CPF)
            {
                // Normalize: take only digits
                var cpfDigits = Caracter.OnlyNr(pCpfCgc);

                // If empty or too long -> invalid
                if (cpfDigits.Length > 11 || !long.TryParse(cpfDigits, out var cpfLong))
                    return false;

                // If caller wants to validate the blacklist, check it (legacy check)
                if (pValidaCPF && ObtemListaCpfsInvalidos().Contains(cpfLong))
                    return false;

                // Convert CPF to array and use legacy algorithm (keeps same semantics as before)
                var arrayValorCPF = Matemati.GetArrayValor(cpfLong);
                var pesoCPF = Caracter.ModeloDv11;

                // legacy method uses right-aligned "length" 9 for the first group and 11 as final modulo
                return CalcularValidadeLegada(arrayValorCPF, 9, pesoCPF, 11);
            }

            // --- CNPJ (alphanumeric support) ---
            // Remove any non-alphanumeric characters and uppercase
            var clean = CleanAlphanumeric(pCpfCgc);

            // For legacy behaviour we generally expect at least digits; we pad to 14 to keep the array logic:
            var paddedForDv = clean.PadLeft(14, '0'); // keep a canonical 14-char representation for DV computation

            // If after cleaning the content is empty or longer than expected -> invalid
            if (clean.Length == 0 || paddedForDv.Length != 14)
                return false;

            // Convert to array of ints using ASCII distance (works for 0-9 and A-Z)
            var arrayCnpj = new int[14];
            for (var i = 0; i < 14; i++)
            {
                // Distance from '0' maps digits to 0–9 and letters upward ('A' becomes 17), so
                // letters take part in the weighted sum.
                arrayCnpj[i] = paddedForDv[i] - '0';
            }

            // Calcula o primeiro DV a partir da sequência de 12 números distintos.
            var arrayCalculaDv = new int[12];
            Array.Copy(arrayCnpj, 0, arrayCalculaDv, 0, 12);
            var modelo = Caracter.ModeloDv9;

            // DV of CNPJ is computed from the first 12 characters (which after cleaning are still mixed alnum)
            var dvStr = paddedForDv.Substring(12, 2);
            // Only the first 12 characters feed the check digit. The last two characters of the
            // input are compared as text, not as numbers.
            var dv = Caracter.dv(arrayCalculaDv, 2, modelo, 11, '0', '0');

            // Legacy code compares only the trailing DV string; keep same semantics:
            return dvStr == dv;
        }

        public static string RetornaFilialCpfCnpjSemFormatacao(string pCnpjFormatado, TipoCPFCNPJ pTipo)
        {
            // CNPJ keeps letters and CPF keeps only digits, matching how each kind is formatted.
            var cleaned = pTipo == TipoCPFCNPJ.CNPJ ? CleanAlphanumeric(pCnpjFormatado) : Caracter.OnlyNr(pCnpjFormatado);

            // garante que pelo menos o tamanho mínimo para extrair a filial exista
            if (string.IsNullOrEmpty(cleaned) || (cleaned.Length < 10 && pTipo == TipoCPFCNPJ.CNPJ))
                return "0001";

            // The branch is the 4 characters before the 2 check characters. In "12345678000195"
            // that is "0001".
            var filialSemPadding = pTipo == TipoCPFCNPJ.CNPJ ? cleaned.Substring(cleaned.Length - 6, 4) : string.Empty;

            // Para CPF retornamos vazio (legacy). Para CNPJ retornamos com zeros a esquerda.
            return filialSemPadding.PadLeft(pTipo == TipoCPFCNPJ.CPF ? 0 : 4, pTipo == TipoCPFCNPJ.CPF ? ' ' : '0');
        }

        public static string RetornaDigitoCpfCnpjSemFormatacao(string pCnpjFormatado, TipoCPFCNPJ pTipo)
        {
            // A null input reaches Caracter.OnlyNr or CleanAlphanumeric. CleanAlphanumeric maps
            // null to empty, which then yields "00".
            var cleaned = pTipo == TipoCPFCNPJ.CNPJ ? CleanAlphanumeric(pCnpjFormatado) : Caracter.OnlyNr(pCnpjFormatado);

            if (cleaned.Length < 2)
                return "00";

            return cleaned.Substring(cleaned.Length - 2);
        }

        public static string RetornaCpfCnpjSemFormatacaoDigitoEFilial(string pCnpjFormatado, TipoCPFCNPJ pTipo)
        {
            var cleaned = pTipo == TipoCPFCNPJ.CNPJ ? CleanAlphanumeric(pCnpjFormatado) : Caracter.OnlyNr(pCnpjFormatado);

            if (string.IsNullOrEmpty(cleaned))
                return string.Empty;

            // CNPJ drops branch and check characters (last 6) and CPF drops the check digits (last
            // 2). The rest is zero-padded to 8 or 9 characters.
            var corpo = pTipo == TipoCPFCNPJ.CNPJ
                ? cleaned.Substring(0, Math.Max(0, cleaned.Length - 6))
                : cleaned.Substring(0, Math.Max(0, cleaned.Length - 2));

            return corpo.PadLeft(pTipo == TipoCPFCNPJ.CPF ? 9 : 8, '0');
        }

        /// <summary>
        /// Splits an ID into body, branch and check parts by person type. Indefinido leaves all
        /// three empty, and a foreign code is returned whole as the body.
        /// </summary>
        public static void RetornaCpfCnpjCorpoFilialDigito(TipoPessoaNum pTipoPessoaNum, string pCpfCnpj, out string pCorpo, out string pFilial, out string pDigito)
        {
            pCorpo = pFilial = pDigito = string.Empty;

            switch (pTipoPessoaNum)
            {
                /* FISICA */
                case TipoPessoaNum.Fisica:
                    pCorpo = RetornaCpfCnpjSemFormatacaoDigitoEFilial(pCpfCnpj, TipoCPFCNPJ.CPF);
                    pDigito = RetornaDigitoCpfCnpjSemFormatacao(pCpfCnpj, TipoCPFCNPJ.CPF);
                    break;
                /* FIM FISICA */

                /* JURIDICA */
                case TipoPessoaNum.Juridica:
                    pCorpo = RetornaCpfCnpjSemFormatacaoDigitoEFilial(pCpfCnpj, TipoCPFCNPJ.CNPJ);
                    pFilial = RetornaFilialCpfCnpjSemFormatacao(pCpfCnpj, TipoCPFCNPJ.CNPJ);
                    pDigito = RetornaDigitoCpfCnpjSemFormatacao(pCpfCnpj, TipoCPFCNPJ.CNPJ);
                    break;
                /* FIM JURIDICA */

                /* CODIGO EXTERIOR */
                case TipoPessoaNum.CodExterior:
                    pCorpo = pCpfCnpj;
                    break;
                    /* FIM CODIGO EXTERIOR */
            }
        }

        /// <summary>
        /// Remove todos os caracteres que não sejam letras ou dígitos e retorna em uppercase.
        /// (Suporta entradas numéricas e alfanuméricas do CNPJ)
        /// </summary>
        private static string CleanAlphanumeric(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            // keep only letters and digits, convert to uppercase to normalize mixed input
            var chars = input.Where(c => char.IsLetterOrDigit(c)).ToArray();
            return new string(chars).ToUpper();
        }

        /// <summary>
        /// Algoritmo legado de validação (mantido para CPF exatamente como original).
        /// Este bloco reproduz o cálculo antigo para compatibilidade (inclusive uso de pesos e modulo).
        /// </summary>
        private static bool CalcularValidadeLegada(int[] arrayValor, int length, int[] peso, int modulo)
        {
            const int qtdDigitosVerificacao = 2;

            // Este if é necessário quando chega um valor para ser calculado
            // cujo formato não acompanha o número de dígitos definidos (aparentemente só ocorre com CPFs)
            var index = Math.Max(arrayValor.Length - qtdDigitosVerificacao, 0);

            // Valor do cálculo
            var pValCalculo = Matemati.ValorArrayAgrupado(arrayValor, index, qtdDigitosVerificacao);

            // Quantidade de dígitos a considerar (todos os dígitos menos os de verificação)
            var cCelula = arrayValor.Length - qtdDigitosVerificacao;

            // Array com a formatação conforme "length" (right-aligned)
            var arrayCalculaDv = new int[length];

            for (var x = 0; x < cCelula; x++)
            {
                var idx = arrayCalculaDv.Length - cCelula + x;
                if (idx >= 0 && idx < arrayCalculaDv.Length)
                    arrayCalculaDv[idx] = arrayValor[x];
            }

            // The check-digit string is compared numerically, so "05" and 5 match. A non-numeric
            // result makes Convert.ToInt16 throw.
            return Convert.ToInt16(Caracter.dv(arrayCalculaDv, qtdDigitosVerificacao, peso, modulo, '0', '0')) == pValCalculo;
        }
    }
}
