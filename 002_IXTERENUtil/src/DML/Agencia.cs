namespace IXTEREN.Util.DML
{
    using System;

    [Serializable]
    public class Agencia
    {
        private string numero;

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

        private string digito;

        public string Digito
        {
            get
            {
                return this.digito;
            }

            set
            {
                this.digito = value;
            }
        }

        /// <summary>
        /// Propriedade utilizada quando é realizada alguma operação na interface e precisamos verificar os valores preenchidos dos campos
        /// número e digito.
        /// O campo digito será utilizado pela propriedade que é inserida em branco. Então se digito preenchido numero e digito,
        /// Será retorno número - digito.
        ///
        /// Caso contrário será somente retornado o número. Se nenhum valor for preenchido será retornado vazio.
        /// </summary>
        public string NumeroEDigito
        {
            get
            {
                // Gives "1234-5" when both parts are filled, otherwise just the number, which may
                // be null.
                if (!string.IsNullOrEmpty(this.numero) && !string.IsNullOrEmpty(this.digito))
                {
                    return this.numero + "-" + this.digito;
                }
                else
                {
                    return this.numero;
                }
            }

            // The setter ignores its value on purpose, so serializers can write the property
            // without changing number or digit.
            set
            {
            }
        }

        private string nome;

        public string Nome
        {
            get
            {
                return this.nome;
            }

            set
            {
                this.nome = value;
            }
        }

        private Endereco endereco;

        public Endereco Endereco
        {
            get
            {
                return this.endereco;
            }

            set
            {
                this.endereco = value;
            }
        }

        private string compensacao;

        public string Compensacao
        {
            get
            {
                return this.compensacao;
            }

            set
            {
                this.compensacao = value;
            }
        }

        private bool permiteOP;

        public bool PermiteOP
        {
            get
            {
                return this.permiteOP;
            }

            set
            {
                this.permiteOP = value;
            }
        }

        private bool ativa;

        public bool Ativa
        {
            get
            {
                return this.ativa;
            }

            set
            {
                this.ativa = value;
            }
        }

        private Telefones telefones;

        public Telefones Telefones
        {
            get
            {
                return this.telefones;
            }

            set
            {
                this.telefones = value;
            }
        }

        /// <summary>
        /// Telefones and Endereco start non-null, so callers can set their fields without checking
        /// for null.
        /// </summary>
        public Agencia()
        {
            this.telefones = new Telefones();
            this.endereco = new Endereco();
        }
    }
}
