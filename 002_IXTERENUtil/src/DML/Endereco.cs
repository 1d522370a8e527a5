/*
 * Plain address record with a getter and setter for street, number, complement, district, city,
 * state and postal code. Only the Uf setter checks its input. It stores a value only when that
 * value names a member of TipoUF. Any other string clears the field to empty, and null leaves the
 * previous value untouched.
 */
using System;

namespace IXTEREN.Util.DML
{
    [Serializable]
    public class Endereco
    {
        private string logradouro;

        private string numero;

        private string complemento;

        private string bairro;

        private string cidade;

        private string uf;

        private string cep;

        public string Logradouro
        {
            get
            {
                return this.logradouro;
            }

            set
            {
                this.logradouro = value;
            }
        }

        public string Numero
        {
            get
            {
                return this.numero;
            }

            set
            {
                this.numero = value;
            }
        }

        public string Complemento
        {
            get
            {
                return this.complemento;
            }

            set
            {
                this.complemento = value;
            }
        }

        public string Bairro
        {
            get
            {
                return this.bairro;
            }

            set
            {
                this.bairro = value;
            }
        }

        public string Cidade
        {
            get
            {
                return this.cidade;
            }

            set
            {
                this.cidade = value;
            }
        }

        public string Uf
        {
            get
            {
                return this.uf;
            }

            set
            {
                // A null value is ignored, so assigning null never clears a state that is already
                // set.
                if (value == null) return;
                // Enum.IsDefined with a string compares against member names case-sensitively, so
                // a state code passes only when spelled exactly like the TipoUF member; an empty
                // string matches no name and stores empty.
                if (Enum.IsDefined(typeof(TipoUF), value))
                    this.uf = value;
                else
                    this.uf = string.Empty;
            }
        }

        public string Cep
        {
            get
            {
                return this.cep;
            }

            set
            {
                this.cep = value;
            }
        }
    }
}
