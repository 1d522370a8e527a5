/*
 * Defines the data-access layer: running stored procedures or raw SQL into DataSets, executing
 * commands and scalars, checking whether a named object exists, reading the SQL Server version and
 * controlling a transaction. Because it extends IDadosParaLogin, every implementation must also
 * provide StringConexao.
 */
using System.Data;

namespace IXTEREN.Dados
{
    public interface IDALDados: IDadosParaLogin
    {
        VersaoSql ObterVersaoSQL();
        /// <summary>
        /// Parameter names, values, types and directions are passed as separate arrays, and the ref
        /// overloads let the implementation give the caller back a replaced value array.
        /// </summary>
        DataSet GetDataSet(string pProcName, string[] pParamName, object[] pValor, DbType[] pTipo);
        bool ExisteObjetoAlias(string pNameObject, string pXType);
        DataSet GetDataSet(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo,ParameterDirection[] pDirecao);
        DataSet GetDataSet(string pProcName, string pParamName, object pValor, DbType pTipo);
        DataSet GetDataSet(string pProcName, string pParamName, object pValor, DbType pTipo, ParameterDirection pDirecao);
        DataSet GetDataSet(string pProcName);
        DataSet GetDataSet(string pChave, string pSql);
        /// <summary>
        /// The only difference from the two-argument overload is the extra int argument.
        /// </summary>
        DataSet GetDataSet(string pChave, string pSql, int pTimeOut);
        DataSet GetDataSet(string pProcName, object[] pValor);
        DataSet GetDataSet(string pProcName, ref object[] pValor);
        DataSet GetDataSet(string pProcName, ref object[] pValor, int pTimeOut);
        DataSet GetDataSet(string pProcName, object pValor);
        DataSet GetDataSet2(string pChave, string pSql);
        DataSet GetDataSet2(string pChave, string pSql, int pTimeOut);
        /// <summary>
        /// The int is the return value and the scalar comes back through pResultado, which C#
        /// requires the implementation to assign before it returns normally.
        /// </summary>
        int ExecuteScalar(string pProcName, ref object[] pValor,out object pResultado);
        int ExecuteScalar(string pProcName, string[] pParamName, ref object[] pValor,DbType[] pTipo, ParameterDirection[] pDirecao,out object pResultado);
        int ExecuteCmd(string pProcName,  string[] pParamName,ref object[] pValor,DbType[] pTipo, ParameterDirection[] pDirecao);
        int ExecuteCmd(string pProcName, string[] pParamName,ref object[]pValor,DbType[] pTipo,ParameterDirection[] pDirecao, int timeOut);
        int ExecuteCmd(string pProcName, ref object[] pValor);
        int ExecuteCmd(string pProcName, ref object[] pValor, int timeOut);
        void ExecuteCmd2(string pChave, string pSql);
        void ExecuteCmdSemValidacao(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao);
        void ExecuteCmdSemValidacao2(string pSQL);
        DataSet GetDataSetSemValidacao(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao);
        void BeginTrans();
        void Commit();
        void Rollback();
    }
}
