/*
 * Type codes as used in the type column of SQL Server's sys.objects, such as "U" for a user table
 * and "P" for a stored procedure.
 */
namespace IXTEREN.Dados
{
    public class TpSysObjects
    {
        public const string Check = "C";
        public const string Default = "D";
        public const string ForeignKey = "F";
        public const string Function = "FN";
        public const string Procedure = "P";
        public const string PrimaryKey = "PK";
        public const string SystemTable = "S";
        public const string Table = "U";
        public const string View = "V";
    }
}
