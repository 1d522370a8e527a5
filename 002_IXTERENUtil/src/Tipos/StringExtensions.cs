using IXTEREN.Util.App_GlobalResources;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Web;

namespace IXTEREN.Util.Tipos
{
    public static class StringExtensions
    {
        /// <summary>
        /// Extender serve para alterar classes de terceiros ou Microsoft sem alterar diretamente a classe
        /// Como o String é uma classe fechada mas sujeita a extensões, poderemos chamar este método somente em objeto String por exemplo
        /// </summary>
        /// <remarks>
        /// Tutorial criado em: https://www.c-sharpcorner.com/article/c-sharp-3-0-the-creation-and-use-of-extension-methods/
        /// </remarks>
        /// <param name="str">A variável String deve ser passada pelo parametro "this" para que possamos chamar este método em todas as variáveis do tipo String, por exemplo, string valor; valor.OnlyNumber()</param>
        public static string OnlyNumber(this string str)
        {
            // Blank input gives "0" rather than an empty string, so callers can parse the result
            // as a number.
            if (string.IsNullOrWhiteSpace(str))
                return "0";
            return Caracter.OnlyNr(str);
        }

        /// <summary>
        /// Extender serve para alterar classes de terceiros ou Microsoft sem alterar diretamente a classe
        /// Como o String é uma classe fechada mas sujeita a extensões, poderemos chamar este método somente em objeto String por exemplo
        /// </summary>
        /// <remarks>
        /// Tutorial criado em: https://www.c-sharpcorner.com/article/c-sharp-3-0-the-creation-and-use-of-extension-methods/
        /// </remarks>
        /// <param name="str">A variável String deve ser passada pelo parametro "this" para que possamos chamar este método em todas as variáveis do tipo String, por exemplo, string valor; valor.OnlyNumber()</param>
        public static string OnlyAlphaNumber(this string str)
        {
            // char.IsLetterOrDigit also keeps accented letters and non-ASCII digits, not only A-Z
            // and 0-9.
            if (string.IsNullOrWhiteSpace(str))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if (char.IsLetterOrDigit(c)) // This also checks for numeric characters (0-9)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Throws on a null string, and Substring throws when tamanhoMaximo is negative.
        /// </summary>
        public static String Truncate(this String valor, Int32 tamanhoMaximo)
        {
            if (valor.Length > tamanhoMaximo)
            {
                return valor.Substring(0, tamanhoMaximo);
            }
            return valor;
        }

        /// <summary>
        /// Extender serve para alterar classes de terceiros ou Microsoft sem alterar diretamente a classe
        /// Como o String é uma classe fechada mas sujeita a extensões, poderemos chamar este método somente em objeto String por exemplo
        /// </summary>
        /// <remarks>
        /// Tutorial criado em: https://www.c-sharpcorner.com/article/c-sharp-3-0-the-creation-and-use-of-extension-methods/
        /// </remarks>
        /// <param name="description">A variável String deve ser passada pelo parametro "this" para que possamos chamar este método em todas as variáveis do tipo String, por exemplo, string valor; valor.OnlyNumber()</param>
        /// <typeparam name="T">Modelo de Enumerador que desejamos obter o valor padrão de acordo com a descrição</typeparam>
        public static T GetEnumValueFromDescription<T>(this string description)
        {
            // GetFields includes the enum's instance field value__, which has no Description, so
            // it is never matched.
            foreach (MemberInfo member in typeof(T).GetFields())
            {
                var attributes = (DescriptionAttribute[])member.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // The comparison is ordinal and case-sensitive, and the first match in declaration
                // order wins.
                if (attributes != null && attributes.Length > 0 && attributes[0].Description == description)
                    return (T)Enum.Parse(typeof(T), member.Name);
            }
            // Throws when nothing matches, unlike GetEnumFromDefaultValue, which returns a
            // fallback instead.
            throw new Exception(GlobalUtil.ERRO_EXTENSOES_ITEM_NAO_ENCONTRADO);
        }

        public static T GetEnumValueFromDefaultValue<T>(this string value) where T : struct, System.Enum
        {
            foreach (MemberInfo member in typeof(T).GetFields())
            {
                var attributes = (DefaultValueAttribute[])member.GetCustomAttributes(typeof(DefaultValueAttribute), false);
                // Compares the text form of the DefaultValue, so a default of 1 matches the string
                // "1".
                if (attributes != null && attributes.Length > 0 && attributes[0].Value.ToString() == value)
                    return (T)Enum.Parse(typeof(T), member.Name);
            }
            throw new Exception(GlobalUtil.ERRO_EXTENSOES_DEFAULT_NAO_ENCONTRADO);
        }

        /// <summary>
        /// Searches only the public static fields, which are the enum members, and returns
        /// returnIfNotFound, default 0 of TEnum, when nothing matches.
        /// </summary>
        public static TEnum GetEnumFromDefaultValue<TEnum>(this string defaultValue, TEnum returnIfNotFound = default) where TEnum : struct, Enum
        {
            var fields = typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static);

            foreach (var field in fields)
            {
                var attr = field.GetCustomAttribute<DefaultValueAttribute>(false);
                if (attr?.Value?.ToString() == defaultValue && Enum.TryParse<TEnum>(field.Name, out var result))
                {
                    return result;
                }
            }

            return returnIfNotFound;
        }

        /// <summary>
        /// The result is read-only; a null value throws when the loop runs.
        /// </summary>
        public static SecureString ToSecureString(this string value)
        {
            var secureString = new SecureString();

            foreach (var character in value)
            {
                secureString.AppendChar(character);
            }

            secureString.MakeReadOnly();

            return secureString;
        }

        /// <summary>
        /// Only a FormatException is caught; a null s makes FromBase64String throw
        /// ArgumentNullException.
        /// </summary>
        public static bool TryParseBase64String(this string s, out byte[]? decodedData)
        {
            try
            {
                decodedData = Convert.FromBase64String(s);
                return true;
            }
            catch (FormatException)
            {
                decodedData = null;
                return false;
            }
        }

        public static string ToHtmlBold(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return string.Empty;
            // Input is HTML-encoded, so markup in str shows as text rather than being rendered.
            return $"<strong>{HttpUtility.HtmlEncode(str)}</strong>";
        }

        /// <summary>
        /// Converte a primeira letra da string em maiúscula e o restante em minúsculo.
        /// </summary>
        /// <param name="input">String de entrada.</param>
        /// <returns>String com a primeira letra maiúscula.</returns>
        public static string ToFirstLetterCapital(this string input)
        {
            // Null or blank input comes back unchanged, including null.
            if (string.IsNullOrWhiteSpace(input))
                return input;

            // Uses the current culture for case changes, e.g. "jOSE" gives "Jose".
            return char.ToUpper(input[0]) + input.Substring(1).ToLower();
        }
    }
}
