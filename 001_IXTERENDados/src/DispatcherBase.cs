using System;
using IXTEREN.Util;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Classe que serve como Base para dispatchers.
    /// </summary>
    internal class DispatcherBase : MarshalByRefObject, IDispatcherBase
    {
        #region Propriedades externas a classe
        /// <summary>
        /// Propriedade de acesso aos dados.
        /// </summary>
        public IDALDados DALDados { get; set; }
        #endregion

        BaseTabelas acessotabela;
        internal BaseTabelas AcessoTabelaAmb
        {
            // Created lazily from whatever DALDados holds at first access. Assigning DALDados
            // later does not rebuild it, and a null DALDados makes BaseTabelas open its own
            // default connection.
            get { return acessotabela ?? (acessotabela = new BaseTabelas(this.DALDados)); }
        }

        public DispatcherBase()
        {
            this.DALDados = null;
        }
    }

    /// <summary>
    /// Classe que encapsula o objeto DALDados e fornece os métodos para o controle do transacional.
    /// </summary>
    public class DispatcherTransacional : IDispatcherTransacional
    {
        private IDALDados dalDados;
        #region Propriedades

        /// <summary>
        /// Propriedade para retornar acesso aos dados.
        /// </summary>
        public IDALDados DALDados
        {
            get { return dalDados; }
            set { dalDados = value; }
        }
        #endregion
        #region Construtor
        /// <summary>
        /// Construtor público para dispatcher transacional.
        /// </summary>
        /// <param name="pAmbiente">Nome do ambiente a ser logado.</param>
        public DispatcherTransacional(string pAmbiente) : this(pAmbiente, Ambiente.CodigoAmbienteBD()) { }

        /// <summary>
        /// Construtor público para dispatcher transacional.
        /// </summary>
        /// <param name="pAmbiente">Nome do ambiente a ser logado.</param>
        /// <param name="pCodigoInstalacao">Código atribuído a cada instalação de sistema em um computador cliente</param>
        public DispatcherTransacional(string pAmbiente, string pCodigoInstalacao)
        {
            // The connection is opened during construction, so a failure in FactoryDados is raised
            // from the constructor.
            this.CreateConnection(pAmbiente, pCodigoInstalacao);
        }

        /// <summary>
        /// Adiciona uma referência do objeto DAL no objeto Dispatcher
        /// </summary>
        /// <param name="pDispatcher">Objeto Dispatcher para adicionar o objeto IDALDados.</param>
        public void AddDispatcher(IDispatcherBase pDispatcher)
        {
            // The dispatcher shares this connection object, so work done through it joins the
            // transaction started by BeginTrans here.
            pDispatcher.DALDados = this.DALDados;
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Método para dar inicio ao processo transacional.
        /// </summary>
        public void BeginTrans()
        {
            this.DALDados.BeginTrans();
        }

        /// <summary>
        /// Método para efetivar a transação no banco de dados.
        /// </summary>
        public void Commit()
        {
            this.DALDados.Commit();
        }

        /// <summary>
        /// Método para descartar a transação no banco de dados.
        /// </summary>
        public void Rollback()
        {
            this.DALDados.Rollback();
        }

        /// <summary>
        /// Método para criar uma nova conexão com o banco de dados.
        /// </summary>
        /// <param name="pAmbiente">Nome do ambiente a ser logado.</param>
        /// <param name="pCodigoInstalacao">Código atribuído a cada instalação de sistema em um computador cliente</param>
        public void CreateConnection(string pAmbiente, string pCodigoInstalacao)
        {

            // Replacing the connection does not close the previous one, and any dispatchers linked
            // earlier keep the old reference.
            this.DALDados = FactoryDados.CreateDALDados(pAmbiente, pCodigoInstalacao);

        }

        #endregion
    }
}
