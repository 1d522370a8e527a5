/*
 * Formats values for composite format strings through a custom formatter whose format text is
 * split on colons into type, mask, parse culture and output culture. GetFormat hands the object
 * back to string.Format, which then calls Format for each item. Format converts the argument with
 * RetornaTipo, then applies one named mask or falls back to the value's own IFormattable
 * formatting. For "f:N2:pt-BR:en-US", "1,5" is read as 1.5 with pt-BR and written as "1.50" with
 * en-US.
 */
using System;
using System.Globalization;

namespace IXTEREN.Util
{
    public class FormatoLanlaLor : IFormatProvider, ICustomFormatter
    {
        #region IFormatProvider Members

        /// <summary>
        /// Returning this only for ICustomFormatter makes string.Format route each placeholder to
        /// Format; any other service gets null, so default formatting applies.
        /// </summary>
        public object GetFormat(Type service)
        {
            if (service == typeof(ICustomFormatter))
                return this;
            else
                return null;
        }

        #endregion

        /// <summary>
        /// "d", "f" and "i" parse the value as a date, double or int with the given culture, which
        /// is the current culture when it is null. "a" and any other code, including a number used
        /// as a count, return the value unchanged.
        /// </summary>
        public object RetornaTipo(string pTipo, object pValor, CultureInfo pCultura)
        {
            if (pTipo == "d")
                return Convert.ToDateTime(pValor, pCultura);
            else if (pTipo == "a")
                return pValor;
            else if (pTipo == "f")
                return Convert.ToDouble(pValor, pCultura);
            else if (pTipo == "i")
                return Convert.ToInt32(pValor, pCultura);
            else
                return pValor;
        }

        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider provider)
        {
            // A null argument formats as an empty string before any mask is considered.
            if (arg == null)
                return string.Empty;
            CultureInfo info = null;
            // A null format is split as an empty string, so it still reaches the null check below.
            string[] p1 = (format ?? string.Empty).Split(':');
            // A third segment sets the culture used to parse the value, and a fourth replaces the
            // output provider.
            if (p1.Length > 2)
                info = new CultureInfo(p1[2]);
            if (p1.Length > 3)
                provider = new CultureInfo(p1[3]);
            object valor = RetornaTipo(p1[0], arg, info);
            // With a single segment the whole string stays the mask, so "Maiuscula" works without
            // a type prefix.
            if (p1.Length > 1)
                format = p1[1];
            if (format == null)
                return string.Format("{0}", arg);
            //oferceco as diversas transformações para valores, observando que caso seja indicado mais de uma formatação na mascara
            //somente a ultima sera usada. Outra forma seria combinar as varias possibilidades e criar um un codigo em função de varias mascaras
            if (format.Equals("mult_100_2casas"))
                return Convert.ToString(Convert.ToInt64(Matemati.L_Round(Convert.ToDouble(valor) * 100, 0)), provider);
            else if (format.Contains("mult_100_") && (format.Contains("casas")))
            {
                // The number of places follows the prefix: "mult_100_3casas" on 1.2 scales by 1000
                // and rounds away from zero to 1200.
                int casas = Convert.ToInt32(Caracter.OnlyNr(format.Remove(0, "mult_100_".Length)));
                return Convert.ToString(Matemati.L_Round((Convert.ToDouble(valor) * Math.Pow(10.0, casas)), 0), provider);
            }
            else if (format.Equals("mult_100"))
                return Convert.ToString(Convert.ToDouble(valor) * 100, provider);
            else if (format.Equals("div_100"))
                return Convert.ToString(Convert.ToDouble(valor) / 100, provider);
            else if (format.Equals("only_nr"))
                return Caracter.OnlyNr(Convert.ToString(valor));
            else if (format.Equals("only_nr_left_n"))
            {
                string valor_nr = Caracter.OnlyNr(Convert.ToString(valor));
                // The length comes from the first segment, as in "5:only_nr_left_n"; it must parse
                // as a 16-bit integer or Convert throws.
                int p_ate = Convert.ToInt16(p1[0].ToString().Trim());
                if (valor_nr.Length > p_ate)
                    return valor_nr.Substring(0, p_ate);
                else
                    return valor_nr;
            }
            else if (format.Equals("only_nr_alf"))
                return Caracter.OnlyNrAlf(Convert.ToString(valor));
            else if (format.Equals("Maiuscula"))
                return Convert.ToString(valor).ToUpper();
            else if (format.Equals("Minuscula"))
                return Convert.ToString(valor).ToLower();
            else if (format.Equals("MaiusculaMinuscula"))
                return Caracter.Upper_Lower(Convert.ToString(valor));
            else if (format.Equals("CPF"))
                return CpfCNPJ.FormataCpfCNPJ(Convert.ToString(valor), CpfCNPJ.TipoCPFCNPJ.CPF);
            else if (format.Equals("CNPJ"))
                return CpfCNPJ.FormataCpfCNPJ(Convert.ToString(valor), CpfCNPJ.TipoCPFCNPJ.CNPJ);
            else if (format.Equals("CPFCNPJ"))
            {
                // More than 11 digits is treated as CNPJ, anything shorter as CPF.
                if (Caracter.OnlyNr(Convert.ToString(valor)).Length > 11)
                    return CpfCNPJ.FormataCpfCNPJ(Convert.ToString(valor), CpfCNPJ.TipoCPFCNPJ.CNPJ);
                else
                    return CpfCNPJ.FormataCpfCNPJ(Convert.ToString(valor), CpfCNPJ.TipoCPFCNPJ.CPF);
            }
            else if (format.Equals("FONE"))
            {
                // FONE works on the raw argument, not the converted value. More than 8 digits
                // takes the area-code form, so "1134567890" becomes "(11)3456-7890", while
                // "12345678" becomes "1234-5678".
                string nr_fone = Caracter.OnlyNr(arg.ToString());
                if (nr_fone.Length > 8)
                    return nr_fone.PadLeft(10, '0').Insert(0, "(").Insert(3, ")").Insert(8, "-");
                else
                    return nr_fone.PadLeft(8, '0').Insert(4, "-");
            }
            else if (format.Equals("CEP"))
                return arg.ToString().Trim().PadRight(8, '0').Insert(2, ".").Insert(6, "-");
            else if (format.Equals("only_int"))
            {
                string texto = arg.ToString().Trim();
                // Only a comma after the first character cuts the text: "12,50" gives "12", but
                // ",5" is returned whole.
                int p_virgula = texto.IndexOf(',');
                if (p_virgula > 0)
                    return texto.Substring(0, p_virgula);
                else
                    return texto;
            }
            else if (format.Equals("only_left_n"))
            {
                // "3:only_left_n" on "ABCDE" gives "ABC"; a count beyond the length returns the
                // whole text.
                int p_ate = Convert.ToInt16(p1[0].ToString().Trim());
                return arg.ToString().Substring(0, Math.Min(p_ate, arg.ToString().Length));
            }
            else if (format.Equals("only_right_n"))
            {
                int p_ate = Convert.ToInt16(p1[0].ToString().Trim());
                // "3:only_right_n" on "ABCDE" gives "CDE"; Math.Max keeps the start at 0 for short
                // text.
                return arg.ToString().Substring(Math.Max(0, arg.ToString().Length - p_ate));
            }
            else if (format.Equals("RetiraZeroEsquerda"))
            {
                string texto = arg.ToString();
                // Strips every leading zero, so "00120" gives "120" and "000" gives an empty
                // string.
                while (texto.Length > 0 && texto.StartsWith("0"))
                {
                    texto = texto.Substring(1, texto.Length - 1);
                }
                return texto;
            }
            else if (format.Equals("strz"))
            {
                // The count again comes from the first segment of the format.
                int p_ate = Convert.ToInt16(p1[0].ToString().Trim());
                return Caracter.StrZ(arg.ToString(), p_ate);
            }
            else
            {
                // Any other mask goes to the value's own ToString(format, provider), for example
                // "N2", or "dd/MM/yyyy" after a "d" conversion.
                if (valor is IFormattable)
                    return ((IFormattable)valor).ToString(format, provider);
                else if (valor != null)
                    return valor.ToString();
            }
            return null;
        }

        #endregion
    }
}
