using System;
using System.ComponentModel;
using System.Reflection;

namespace IXTEREN.Util.DML
{
    public static class EnumUtil
    {
        /// <summary>
        /// Format Version
        /// </summary>
        public static string RetornarEnumItemDescricaoFormatada(Enum pEnum)
        {
            // Null or values with no named member give an empty string; otherwise the Description
            // or the member name.
            if (pEnum == null)
                return string.Empty;
            //Desinspetando o item para trazer os descritores
            FieldInfo fieldInfo = pEnum.GetType().GetField(pEnum.ToString());
            if (fieldInfo == null)
                return string.Empty;

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;

            return pEnum.ToString();
        }

        /// <summary>
        /// Format Version
        /// </summary>
        public static string RetornarEnumItemDescricaoFormatada(string pEnumDescricao, Type pEnumTipo)
        {
            return RetornarEnumItemDescricaoFormatada(RetornarEnumItem(pEnumDescricao, pEnumTipo));
        }

        public static Enum RetornarEnumItem(string pEnumDescricao, Type pEnumTipo)
        {
            return RetornarEnumItem(pEnumDescricao, pEnumTipo, null);
        }

        /// <summary>
        /// Matches the member name exactly and case-sensitively, not the Description, despite the
        /// parameter name.
        /// </summary>
        public static Enum RetornarEnumItem(string pEnumDescricao, Type pEnumTipo, Enum pReturnIfNotFound)
        {
                foreach (string name in Enum.GetNames(pEnumTipo))
                    if (name.Equals(pEnumDescricao))
                        return (Enum)Enum.Parse(pEnumTipo, name);
                return pReturnIfNotFound;
        }

        /// <summary>
        /// Pesquisa o item de um Enum que contem na propriedade DefaultValue ID do item na DB.
        /// </summary>
        /// <param name="pDefaultValue">ID do item</param>
        /// <param name="pEnumTipo">tipo da enum que vai ser pesquisado.</param>
        /// <returns>Enum referente ao DefaultValue encontrato.</returns>
        public static Enum GetEnumByDefaultValue(string pDefaultValue, Type pEnumTipo)
        {
            return GetEnumByDefaultValue(pDefaultValue, pEnumTipo, null);
        }

        /// <summary>
        /// Pesquisa o item de um Enum que contem na propriedade DefaultValue ID do item na DB.
        /// </summary>
        /// <param name="pDefaultValue">ID do item</param>
        /// <param name="pEnumTipo">tipo da enum que vai ser pesquisado.</param>
        /// <param name="pReturnIfNotFound">Valor a ser retornado caso não seja encontrada a a DefaultValue informada</param>
        /// <returns>Enum referente ao DefaultValue encontrato.</returns>
        public static Enum GetEnumByDefaultValue(string pDefaultValue, Type pEnumTipo, Enum pReturnIfNotFound)
        {
            foreach (Enum enumItem in Enum.GetValues(pEnumTipo))
            {
                // Enum.GetValues also returns aliases; ToString then resolves to one name, so
                // aliased members share a lookup.
                FieldInfo fieldInfo = pEnumTipo.GetField(enumItem.ToString());

                DefaultValueAttribute[] attributes = (DefaultValueAttribute[])fieldInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false);

                if (attributes.Length > 0)
                {
                    if (attributes[0].Value.ToString().Equals(pDefaultValue))
                    {
                        return enumItem;
                    }
                }
            }

            // With no fallback, returns the enum's zero value even if zero is not a defined
            // member.
            if (pReturnIfNotFound != null)
                return pReturnIfNotFound;
            else
                return (Enum)Activator.CreateInstance(pEnumTipo);
        }

        /// <summary>
        /// Format Verion
        /// </summary>
        public static Enum RetornarEnumItemPorDescricaoFormatada(string pEnumDescricaoFormatada, Type pEnumTipo)
        {
            // Compares the Description, or the name when it has none, and returns null when
            // nothing matches.
            foreach (string name in Enum.GetNames(pEnumTipo))
                if (RetornarEnumItemDescricaoFormatada((Enum)Enum.Parse(pEnumTipo, name)).Equals(pEnumDescricaoFormatada))
                    return (Enum)Enum.Parse(pEnumTipo, name);
            return null;
        }

        /// <summary>
        /// Via EnumStringValor
        /// </summary>
        public static Enum RetornarEnumItemPorStringValor(string pEnumStringValor, Type pEnumTipo, Enum pValorPadrao)
        {
            //Desinspetando o item para trazer os descritores
            foreach (Enum suspectItem in Enum.GetValues(pEnumTipo))
                if (RetornarEnumStringValor(suspectItem).ToUpper().Equals(pEnumStringValor.ToUpper()))
                    return suspectItem;
            return pValorPadrao;
        }

        /// <summary>
        /// Members without EnumStringValor give an empty string; a value with no named member makes
        /// fieldInfo null and throws.
        /// </summary>
        public static string RetornarEnumStringValor(Enum pEnum)
        {
            string buscaValor = string.Empty;

            //Desinspetando o item para trazer os descritores
            Type type = pEnum.GetType();
            FieldInfo fieldInfo = type.GetField(pEnum.ToString());

            EnumStringValor[] attributes = fieldInfo.GetCustomAttributes(typeof(EnumStringValor), false) as EnumStringValor[];
            if (attributes.Length != 0)
                buscaValor = attributes[0].Valor;

            return buscaValor;
        }
    }
}
