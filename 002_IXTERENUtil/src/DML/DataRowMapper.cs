namespace IXTEREN.Util.DML
{
    using System;
    using System.Data;
    using System.Reflection;

    /// <summary>
    /// Classe base granérica para mapeamento de uma DataRow para uma classe de objeto.
    /// </summary>
    public abstract class DataRowMapper
    {
        /// <summary>
        /// Maps public properties marked with DataRowField; columns missing from the row and DBNull
        /// values leave the property as it was.
        /// </summary>
        public void MapFromDataRow(DataRow row)
        {
            foreach (PropertyInfo prop in this.GetType().GetProperties())
            {
                DataRowFieldAttribute attr = prop.GetCustomAttribute<DataRowFieldAttribute>();
                if (attr != null && row.Table.Columns.Contains(attr.FieldName))
                {
                    object valor = row[attr.FieldName];

                    // Verifica se é DBNull
                    if (valor != DBNull.Value)
                    {
                        // Only the bool type itself takes this path, not bool?; any text other
                        // than "S" in any case, including "N", becomes false.
                        if (prop.PropertyType == typeof(bool))
                        {
                            // Converte valor "S" / "N" para booleano
                            string valorStr = valor.ToString();
                            prop.SetValue(this, valorStr.Equals("S", StringComparison.OrdinalIgnoreCase));
                        }
                        else if (prop.PropertyType.IsEnum)
                        {
                            // Converte o valor inteiro para o tipo enum
                            var enumValue = Enum.ToObject(prop.PropertyType, Convert.ToInt32(valor));
                            prop.SetValue(this, enumValue);
                        }
                        else
                        {
                            // Nullable or enum-mismatched FieldType values make SetValue throw
                            // ArgumentException; the conversion uses the current culture.
                            prop.SetValue(this, Convert.ChangeType(valor, attr.FieldType));
                        }
                    }
                }
            }
        }
    }
}
