/*
 * Adds a TipoEndereco kind and an invalid-postal-code flag to the base address, and makes the
 * record cloneable.
 */
using System;

namespace IXTEREN.Util.DML
{
    [Serializable]
    public class EnderecoTipo : Endereco, ICloneable
    {
        private TipoEndereco tipo;
        private bool cepInvalido = false;

        public TipoEndereco Tipo
        {
            get
            {
                return tipo;
            }

            set
            {
                tipo = value;
            }
        }

        public bool CepInvalido
        {
            get
            {
                return cepInvalido;
            }

            set
            {
                cepInvalido = value;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy; the fields are strings, enums and bools, so the
        /// copy shares no mutable state.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
