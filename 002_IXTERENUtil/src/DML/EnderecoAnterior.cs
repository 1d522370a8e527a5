/*
 * Adds the date-time and the user of an alteration to a typed address; EnderecosAnteriores holds
 * lists of these.
 */
namespace IXTEREN.Util.DML
{
    using System;

    [Serializable]
    public class EnderecoAnterior : EnderecoTipo
    {
        private DateTime dataHoraAlteracao;
        private string usuarioAlteracao;

        public DateTime DataHoraAlteracao
        {
            get
            {
                return this.dataHoraAlteracao;
            }
            set
            {
                this.dataHoraAlteracao = value;
            }
        }

        public string UsuarioAlteracao
        {
            get
            {
                return this.usuarioAlteracao;
            }
            set
            {
                this.usuarioAlteracao = value;
            }
        }
    }
}
