/*
 * Holds the audit stamps of a record (creation date and user, change date and user) in private
 * fields exposed through plain get/set properties with no checks.
 */
using System;

namespace IXTEREN.Padrao.Modelos
{
    [Serializable]
    public class BaseCadastro : IBaseCadastro
    {
        /// <summary>
        /// Both DateTime fields stay at DateTime.MinValue until a caller sets them.
        /// </summary>
        private DateTime _dataCadastro;
        private string _usuarioInclusao;
        private DateTime _dataAlteracao;
        private string _usuarioAlteracao;

        public DateTime DataDeCadastro
        {
            get { return _dataCadastro; }
            set { _dataCadastro = value; }
        }

        public string UsuarioInclusao
        {
            get { return _usuarioInclusao; }
            set { _usuarioInclusao = value; }
        }

        public DateTime DataDeAlteracao
        {
            get { return _dataAlteracao; }
            set { _dataAlteracao = value; }
        }

        public string UsuarioAlteracao
        {
            get { return _usuarioAlteracao; }
            set { _usuarioAlteracao = value; }
        }
    }
}
