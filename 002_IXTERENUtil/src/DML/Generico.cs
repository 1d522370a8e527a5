/*
 * Converts two code fields between one-letter strings and enums: "S" and "C" for
 * TipoSimplesComposto, and eight letters for TiposTAC. Each pair of overloads is an inverse for
 * its known letters. Any unknown or null letter becomes NaoDefinido, and NaoDefinido goes back to
 * an empty string, so a round trip never restores an unknown code.
 */
namespace IXTEREN.Util.DML
{
    public class Generico
    {
        /// <summary>
        /// Matching is case-sensitive, so "s" gives NaoDefinido.
        /// </summary>
        public static TipoSimplesComposto ConverterTipoSimplesComposto(string tipo)
        {
            switch (tipo)
            {
                case "C":
                    return TipoSimplesComposto.Composto;

                case "S":
                    return TipoSimplesComposto.Simples;

                default:
                    return TipoSimplesComposto.NaoDefinido;
            }
        }

        public static string ConverterTipoSimplesComposto(TipoSimplesComposto tipo)
        {
            switch (tipo)
            {
                case TipoSimplesComposto.Simples:
                    return "S";

                case TipoSimplesComposto.Composto:
                    return "C";

                default:
                    return "";
            }
        }

        /// <summary>
        /// The letters do not always follow the member names; for example "X" is
        /// PorTabelaFinanciamento and "A" is FaixaValores. Both switches must list the same pairs
        /// for conversions to round-trip.
        /// </summary>
        public static TiposTAC ConverterTipoTAC(string tipo)
        {
            switch (tipo)
            {
                case "P":
                    return TiposTAC.Percentual;

                case "V":
                    return TiposTAC.Valor;

                case "T":
                    return TiposTAC.PorTabelaRelacionamento;

                case "D":
                    return TiposTAC.DigitadaNoCadastro;

                case "F":
                    return TiposTAC.Fator;

                case "X":
                    return TiposTAC.PorTabelaFinanciamento;

                case "A":
                    return TiposTAC.FaixaValores;

                case "M":
                    return TiposTAC.FaixaValoresSimples;

                default:
                    return TiposTAC.NaoDefinido;
            }
        }

        /// <summary>
        /// Every letter returned here is parsed back by the string overload, so
        /// ConverterTipoTAC(ConverterTipoTAC("M")) gives FaixaValoresSimples again.
        /// </summary>
        public static string ConverterTipoTAC(TiposTAC tipo)
        {
            switch (tipo)
            {
                case TiposTAC.Percentual:
                    return "P";

                case TiposTAC.Valor:
                    return "V";

                case TiposTAC.PorTabelaRelacionamento:
                    return "T";

                case TiposTAC.DigitadaNoCadastro:
                    return "D";

                case TiposTAC.Fator:
                    return "F";

                case TiposTAC.PorTabelaFinanciamento:
                    return "X";

                case TiposTAC.FaixaValores:
                    return "A";

                case TiposTAC.FaixaValoresSimples:
                    return "M";

                default:
                    return string.Empty;
            }
        }
    }
}
