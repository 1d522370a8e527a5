using System;

namespace IXTEREN.Util.DML
{
    /// <summary>
    /// Attribute para a interface DataRowMapper para realizar o De/para dataRow(stor) e Objeto(tabela VBS)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataRowFieldAttribute : Attribute
    {
        /// <summary>
        /// Campo da tabela do banco que usaremos para realizar o mapeamento.
        /// </summary>
        public string FieldName { get; }

        /// <summary>
        /// Este tipo vem do banco e é usado para que possamos converter para o tipo que o campo deve ser usado. Por exemplo:
        /// Decimal para Int32
        /// </summary>
        public Type FieldType { get; }

        /// <param name="fieldName">Campo da tabela do banco que usaremos para realizar o mapeamento.</param>
        /// <param name="fieldType">Este tipo vem do banco e é usado para que possamos converter para o tipo que o campo deve ser usado. Por exemplo:
        /// Decimal para Int32
        /// </param>
        public DataRowFieldAttribute(string fieldName, Type fieldType)
        {
            // The column name must match the DataTable column exactly as
            // DataColumnCollection.Contains resolves it.
            FieldName = fieldName;
            // The raw column value is converted with Convert.ChangeType to this type, so it must
            // be assignable to the property.
            FieldType = fieldType;
        }
    }
}
