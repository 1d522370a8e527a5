/*
 * Reflection helpers for enum members. They read Description and DefaultValue attributes for
 * display text and stored codes, and read RotaRotina for routing data. They also test for two
 * marker attributes and build description-to-code dictionaries. Each one finds the member through
 * GetFieldInfo, which looks up the field by the value's ToString name.
 */
using IXTEREN.Util.App_GlobalResources;
using IXTEREN.Util.Atributos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace IXTEREN.Util.Tipos
{
    public static class EnumExtensions
    {
        public static T Parse<T>(string value) where T : struct, System.Enum
        {
            // Enum.TryParse accepts member names and numeric strings, case-sensitively; a number
            // with no named member still parses, while null or unknown names throw
            // ArgumentException.
            if (!Enum.TryParse(value, out T result))
                throw new ArgumentException($"Invalid value {value} for enum {typeof(T).Name}");
            return result;
        }

        public static string ToDescription(this Enum item)
        {
            return item.ToDescription(Array.Empty<object>());
        }

        public static string ToDescription(this Enum pEnumerator, params string[] args)
        {
            return pEnumerator.ToDescription(args.ToArray<object>());
        }

        public static string ToDescription(this Enum pEnumerator, params object[] args)
        {
            // For a value with no single named member, such as an undefined number, GetFieldInfo
            // returns null and this call throws NullReferenceException.
            DescriptionAttribute[]? customAttributes = pEnumerator.GetFieldInfo().GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            string str = pEnumerator.ToString();
            if (customAttributes!.Length != 0)
                str = Convert.ToString(customAttributes[0].Description)!;
            // Falls back to the member name when there is no Description. With args the text is a
            // composite format, so "Item {0}" with 3 gives "Item 3", and a stray brace throws
            // FormatException.
            if (args != null && args.Length != 0 && !string.IsNullOrWhiteSpace(str))
                str = string.Format(str, args);
            return str;
        }

        public static string ToDefaultValue(this Enum enumerator)
        {
            return enumerator.ToDefaultValue(Array.Empty<object>());
        }

        public static string ToDefaultValue(this Enum pEnumerator, params string[] args)
        {
            // A null array is routed to the empty-args overload, so no formatting is done.
            if (args == null)
                return pEnumerator.ToDefaultValue(Array.Empty<object>());
            return pEnumerator.ToDefaultValue(args.ToArray<object>());
        }

        public static string ToDefaultValue(this Enum enumerator, params object[] args)
        {
            DefaultValueAttribute[]? customAttributes = enumerator.GetFieldInfo().GetCustomAttributes(typeof(DefaultValueAttribute), false) as DefaultValueAttribute[];
            string? str = enumerator.ToString();
            // DefaultValue holds an object, converted with Convert.ToString, so DefaultValue(1)
            // yields "1".
            if (customAttributes!.Length != 0)
                str = Convert.ToString(customAttributes[0].Value)!;
            if (args != null && args.Length != 0 && !string.IsNullOrWhiteSpace(str))
                str = string.Format(str, args);
            return str!;
        }

        public static int ToIndex(this Enum enumerator)
        {
            // Convert.ToInt32 throws OverflowException for long-backed values outside the int
            // range.
            return Convert.ToInt32((object)enumerator);
        }

        private static FieldInfo GetFieldInfo(this Enum enumerator)
        {
            return enumerator.GetType().GetField(enumerator.ToString())!;
        }

        public static string? GetNomeRotinaAcesso(this Enum enumerator)
        {
            // Indexing [0] throws IndexOutOfRangeException when the member has no RotaRotina; the
            // null-conditionals only guard a missing field.
            return (enumerator.GetFieldInfo()?.GetCustomAttributes(typeof(RotaRotina), false)[0] as RotaRotina)?.NomeRotinaAcesso;
        }

        public static string? GetRotaRaiz(this Enum enumerator)
        {
            return (enumerator.GetFieldInfo()?.GetCustomAttributes(typeof(RotaRotina), false)[0] as RotaRotina)?.Root;
        }

        public static string[]? GetRotasConectadas(this Enum enumerator)
        {
            return (enumerator.GetFieldInfo()?.GetCustomAttributes(typeof(RotaRotina), false)[0] as RotaRotina)?.Linked;
        }

        public static bool GetPermiteAlterarRetornoDeFluxo(this Enum enumerator)
        {
            FieldInfo fieldInfo = enumerator.GetFieldInfo();
            // A null field, from a value with no named member, gives false instead of throwing.
            if (fieldInfo == null)
                return false;
            return fieldInfo.IsDefined(typeof(PermiteAlterarRetornoDeFluxo));
        }

        public static bool GetPermiteAlterarProcessamentoEmLote(this Enum enumerator)
        {
            FieldInfo fieldInfo = enumerator.GetFieldInfo();
            if (fieldInfo == null)
                return false;
            return fieldInfo.IsDefined(typeof(PermiteAlterarProcessamentoEmLote));
        }

        public static KeyValuePair<string, string> ToDescriptionValuePair(this Enum enumerator)
        {
            return new KeyValuePair<string, string>(enumerator.ToDescription(), enumerator.ToDefaultValue());
        }

        public static Dictionary<string, string> GetEnumDictionary<T>() where T : Enum
        {
            var enumValues = Enum.GetValues(typeof(T));
            var dict = new Dictionary<string, string>();

            foreach (var item in enumValues)
            {
                // Keys are descriptions, so two members with the same description make Add throw
                // ArgumentException.
                dict.Add(((Enum)item).ToDescription(), ((Enum)item).ToDefaultValue());
            }

            return dict;
        }
    }
}
