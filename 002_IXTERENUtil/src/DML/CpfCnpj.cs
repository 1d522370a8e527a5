/*
 * Holds a document number with its kind, and converts that kind to and from a one-letter code: "F"
 * for Cpf, "J" for Cnpj, "I" for Isento. The two ConverterTipoCPFCNPJ overloads are inverses for
 * those three letters only. Any other letter, including null, maps to NaoDefinido, and NaoDefinido
 * or any other value maps back to an empty string.
 */
using System;

namespace IXTEREN.Util.DML
{
    [Serializable]
    public class CpfCnpj
    {
        private string numero;

        private TipoCpfCnpj tipo;

        public TipoCpfCnpj Tipo
        {
            get
            {
                return this.tipo;
            }

            set
            {
                this.tipo = value;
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

        /// <summary>
        /// Matching is exact and case-sensitive, so "f" yields NaoDefinido.
        /// </summary>
        public TipoCpfCnpj ConverterTipoCPFCNPJ(string pTipo)
        {
            switch (pTipo)
            {
                case "F":
                    return TipoCpfCnpj.Cpf;

                case "J":
                    return TipoCpfCnpj.Cnpj;

                case "I":
                    return TipoCpfCnpj.Isento;

                default:
                    return TipoCpfCnpj.NaoDefinido;
            }
        }

        public string ConverterTipoCPFCNPJ(TipoCpfCnpj pTipo)
        {
            switch (pTipo)
            {
                case TipoCpfCnpj.Cpf:
                    return "F";

                case TipoCpfCnpj.Cnpj:
                    return "J";

                case TipoCpfCnpj.Isento:
                    return "I";

                default:
                    return string.Empty;
            }
        }
    }
}
