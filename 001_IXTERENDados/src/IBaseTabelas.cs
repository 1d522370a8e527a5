/*
 * Defines record-level table access: each operation takes a request name plus a key array, and
 * most pass that array by ref, so the caller sees any array the implementation puts in its place.
 */
using System.Data;

namespace IXTEREN.Dados
{
    public interface IBaseTabelas
    {
        bool GravarRegistro(string pRequisicao, ref object[] pChave);
        DataSet ObterRegistros(string pRequisicao, ref object[] pChave);
        DataSet ObterRegistros2(string pChave, string pSql);
        DataSet ObterRegistros2(string pRequisicao, string[] pParamName, ref object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection);
        int ExecutarRequisicao(string pRequisicao, ref object[] pChave);
        void ExecutarRequisicao(string pRequisicao, string[] pParamName,ref object[]pValor, DbType[] pTipos, ParameterDirection[] pDirection);
        bool VerificarExistenciaDeRegistro(string pRequisicao, ref object[] pChave);
        /// <summary>
        /// ExcluirRegistro takes its key array by value, so a replaced array never reaches the
        /// caller.
        /// </summary>
        bool ExcluirRegistro(string pRequisicao, object[] pChave);
        int AlterarRegistro(string pRequisicao, ref object[] pChave);
    }
}
