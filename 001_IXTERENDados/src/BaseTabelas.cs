using System;
using System.Data;
using IXTEREN.Util;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Manipulação do objeto DAL das tabelas dos ambientes
    /// </summary>
    internal class BaseTabelas
    {
        private IDALDados dados;

        #region Construtores

        /// <summary>
        /// Construtor público para acesso a base de dados.
        /// </summary>
        public BaseTabelas()
        {
            this.dados = FactoryDados.CreateDALDados(Ambiente.SistemaPadrao);
        }

        /// <summary>
        /// Construtor público para passagem de conexão para base de dados.
        /// </summary>
        /// <param name="pDados">Passagem de acesso ao dados.</param>
        public BaseTabelas(IDALDados pDados)
        {
            this.dados = pDados ?? FactoryDados.CreateDALDados(Ambiente.SistemaPadrao);
        }

        #endregion

        #region Métodos
        /// <summary>
        /// Método para atualizar tabela pelas procedures do sistema.
        /// </summary>
        /// <param name="pRequisicao">Procedure que será executada.</param>
        /// <param name="pChave">Campos do registro atualizado.</param>
        /// <param name="pUsuario">Login do usuário.</param>
        /// <returns>True caso seja efetuado corretamente a atualização.</returns>
        public bool GravarRegistro(string pRequisicao, ref Object[] pChave, Object pUsuario)
        {
            // 0 means success; any other code is handed to JDErro.GerarErro before false is
            // returned.
            int rtnCode = dados.ExecuteCmd(pRequisicao, ref pChave);

            if (rtnCode == 0)
            {
                return true;
            }
            JDErro.GerarErro(rtnCode);
            return false;
        }

        /// <summary>
        /// Método para Criticar um Registro para Alteração
        /// </summary>
        /// <param name="pRegistro"></param>
        public bool CriticarRegistroAlteracao(DataSet pRegistro)
        {
            // This always returns false and never inspects the DataSet.
            return false;

        }

        /// <summary>
        /// Método para retornar um DataSet das procedures do sistema.
        /// </summary>
        /// <param name="pRequisicao">Procedure que será executada.</param>
        /// <param name="pChave">Campos do registro atualizado.</param>
        /// <param name="pUsuario">Login do usuário.</param>
        /// <returns>DataSet com o retorno da procedure.</returns>
        public DataSet ObterRegistros(string pRequisicao, ref Object[] pChave, Object pUsuario)
        {
            return dados.GetDataSet(pRequisicao, ref pChave);
        }

        /// <summary>
        /// Método para retornar um DataSet de consulta SQL digitado na aplicação.
        /// </summary>
        /// <param name="pSql">SELECT a ser executado.</param>
        /// <returns>DataSet com os dados solicitados.</returns>
        public DataSet ObterRegistros(string pSql)
        {
            // Runs the caller's SQL text through the JD_Consulta procedure.
            return dados.GetDataSet2("JD_Consulta", pSql);
        }

        /// <summary>
        /// Método para executar as procedures do sistema.
        /// </summary>
        /// <param name="pRequisicao">Procedure a ser executada.</param>
        /// <param name="pChave">Campos do registro atualizado.</param>
        /// <returns>Retorno 0 caso sucesso, e retorno maior que 0 para erro.</returns>
        public int ExecutarRequisicao(string pRequisicao, ref Object[] pChave, int pTimeOut = 600)
        {
            // The timeout defaults to 600, in the unit ExecuteCmd expects; the overload without a
            // timeout keeps ExecuteCmd's own default.
            return dados.ExecuteCmd(pRequisicao, ref pChave, pTimeOut);

        }
        public int ExecutarRequisicao(string pRequisicao, ref Object[] pChave)
        {
            return dados.ExecuteCmd(pRequisicao, ref pChave);
        }

        /// <summary>
        /// Método para executar as procedures do sistema com passagem de consulta pela aplicação(usuário digitou SQL).
        /// </summary>
        /// <param name="pSql">SQL a ser executado.</param>
        /// <param name="pUsuario">Login do usuário.</param>
        public void ExecutarRequisicao(string pSql, Object pUsuario)
        {
            // The result of the call is discarded, so the caller gets no status code.
            dados.ExecuteCmd2("JD_CONSULTA", pSql);

        }

        /// <summary>
        /// Método para verificar se existe o registro atualizado na tabela.
        /// </summary>
        /// <param name="pRequisicao">Procedure a ser executada.</param>
        /// <param name="pChave">Campos do registro atualizado.</param>
        /// <returns></returns>
        public bool VerificarExistenciaDeRegistro(string pRequisicao, ref Object[] pChave)
        {
            return dados.ExecuteCmd(pRequisicao, ref pChave) == 0 ? true : false;
        }

        /// <summary>
        /// Método para retornar a situação do registro atualizado.
        /// </summary>
        /// <param name="pRequisicao">Procedure a ser executada.</param>
        /// <param name="pChave">Campos do registro atualizado.</param>
        /// <returns></returns>
        public string SituacaoDoRegistro(string pRequisicao, ref Object[] pChave)
        {
            // On success the procedure's third parameter (index 2) holds the status, so pChave
            // must have at least three entries; any failure code returns an empty string.
            return dados.ExecuteCmd(pRequisicao, ref pChave) == 0 ? pChave[2].ToString() : string.Empty;
        }

        /// <summary>
        /// Método para excluir do registro atualizado.
        /// </summary>
        /// <param name="pRequisicao">Procedure a ser executada.</param>
        /// <param name="pChave">Campos do registro atualizado.</param>
        /// <param name="pUsuario"></param>
        /// <returns></returns>
        public bool ExcluirRegistro(string pRequisicao, Object[] pChave, Object pUsuario)
        {
            // pChave is passed by value here, so output parameters written by the procedure do not
            // reach the caller's variable.
            return dados.ExecuteCmd(pRequisicao, ref pChave) == 0 ? true : false;
        }
        #endregion
    }
}
