/*
 * Converts between the single-letter codes the application stores and its enums or booleans: S/N
 * flags, F/J person types, state abbreviations and phone area codes. Every converter is a
 * stateless static method. Unrecognised input never throws; it maps to a NaoDefinido member, an
 * empty string or a blank character, and the reverse conversions map those back. The S and N
 * constants are shared by the boolean and TipoSimNao converters, so changing them changes both
 * encodings.
 */
using System;

namespace IXTEREN.Util.DML
{
    public class UtilModulos
    {
        public const string C_SIM_ABREV = "S";
        public const string C_NAO_ABREV = "N";
        public static bool ConverterSimNao(string tipo)
        {
            // The comparison is exact and case-sensitive: "S" gives true, while "s", "N", an empty
            // string and null all give false. ConverterTipoSimNao(string) differs because it
            // upper-cases first.
            return (tipo == C_SIM_ABREV);
        }

        public static string ConverterSimNao(bool tipo)
        {
            if (tipo)
            {
                return C_SIM_ABREV;
            }
            return C_NAO_ABREV;
        }

        public static char ConverterSimNaoChar(bool tipo)
        {
            if (tipo)
            {
                // Indexing the one-character constants keeps this char form in step with the
                // string codes, giving 'S' or 'N'.
                return C_SIM_ABREV[0];
            }
            return C_NAO_ABREV[0];
        }

        public static TipoPessoa ConverterTipoPessoa(char pTipo)
        {            
            // Only upper-case 'F' and 'J' are recognised; 'f', 'j' or any other character becomes
            // NaoDefinido.
            switch (pTipo)
            {
                case ('F'):
                    return TipoPessoa.Fisica;

                case ('J'):
                    return TipoPessoa.Juridica;

                default:
                    return TipoPessoa.NaoDefinido;
            }            
        }

        public static char ConverterTipoPessoa(TipoPessoa pTipo)
        {
            switch (pTipo)
            {
                case TipoPessoa.Fisica:
                    return 'F';

                case TipoPessoa.Juridica:
                    return 'J';

                default:
                    // NaoDefinido and any other member map to a space, and a space read back
                    // through the char overload gives NaoDefinido.
                    return ' ';
            }
        }

        public static string RetornarDescricaoEnum(Enum pValor)
        {            
            return EnumUtil.RetornarEnumItemDescricaoFormatada(pValor);
        }

        public static TipoUF ConverterTipoUF(string pTipo)
        {
            // The name lookup guards Enum.Parse. Array.IndexOf matches only an exact,
            // case-sensitive member name, so "SP" parses to TipoUF.SP. Input such as "sp", "5", an
            // empty string or null returns NaoDefinido instead of throwing or being parsed as a
            // number.
            if (Array.IndexOf(Enum.GetNames(typeof(TipoUF)), pTipo) > -1)                       
            {
                return (TipoUF)Enum.Parse(typeof(TipoUF), pTipo);
            }
            return TipoUF.NaoDefinido;            
        }

        public static string ConverterTipoUF(TipoUF pTipo)
        {
            // NaoDefinido becomes an empty string rather than its member name, so it is never
            // written out as a state code. Other members return their name, which
            // ConverterTipoUF(string) reads back to the same value.
            if (pTipo  == TipoUF.NaoDefinido)
            {
                return string.Empty;
            }

            return pTipo.ToString();
        }

        public static TipoUF ConverterDDDToUF(TipoDDD pTipo)
        {
            // Maps each listed area code to its state, and several states own scattered codes. For
            // example, DDD81 and DDD87 both give PE, DDD92 and DDD97 give AM, and DDD61 gives DF
            // while DDD62 and DDD64 give GO.
            switch (pTipo)
            {
                //SP
                case TipoDDD.DDD11:
                    return TipoUF.SP;

                case TipoDDD.DDD12:
                    return TipoUF.SP;

                case TipoDDD.DDD13:
                    return TipoUF.SP;

                case TipoDDD.DDD14:
                    return TipoUF.SP;

                case TipoDDD.DDD15:
                    return TipoUF.SP;

                case TipoDDD.DDD16:
                    return TipoUF.SP;

                case TipoDDD.DDD17:
                    return TipoUF.SP;

                case TipoDDD.DDD18:
                    return TipoUF.SP;

                case TipoDDD.DDD19:
                    return TipoUF.SP;

                //RJ

                case TipoDDD.DDD21:
                    return TipoUF.RJ;

                case TipoDDD.DDD22:
                    return TipoUF.RJ;

                case TipoDDD.DDD24:
                    return TipoUF.RJ;

                //ES
                case TipoDDD.DDD27:
                    return TipoUF.ES;

                case TipoDDD.DDD28:
                    return TipoUF.ES;

                //MG
                case TipoDDD.DDD31:
                    return TipoUF.MG;

                case TipoDDD.DDD32:
                    return TipoUF.MG;

                case TipoDDD.DDD33:
                    return TipoUF.MG;

                case TipoDDD.DDD34:
                    return TipoUF.MG;

                case TipoDDD.DDD35:
                    return TipoUF.MG;

                case TipoDDD.DDD37:
                    return TipoUF.MG;

                case TipoDDD.DDD38:
                    return TipoUF.MG;

                //PR
                case TipoDDD.DDD41:
                    return TipoUF.PR;

                case TipoDDD.DDD42:
                    return TipoUF.PR;

                case TipoDDD.DDD43:
                    return TipoUF.PR;

                case TipoDDD.DDD44:
                    return TipoUF.PR;

                case TipoDDD.DDD45:
                    return TipoUF.PR;

                case TipoDDD.DDD46:
                    return TipoUF.PR;

                //SC
                case TipoDDD.DDD47:
                    return TipoUF.SC;

                case TipoDDD.DDD48:
                    return TipoUF.SC;

                case TipoDDD.DDD49:
                    return TipoUF.SC;

                //RS

                case TipoDDD.DDD51:
                    return TipoUF.RS;

                case TipoDDD.DDD53:
                    return TipoUF.RS;

                case TipoDDD.DDD54:
                    return TipoUF.RS;

                case TipoDDD.DDD55:
                    return TipoUF.RS;

                //GO TO MT MS AC RO
                case TipoDDD.DDD61:
                    return TipoUF.DF;

                case TipoDDD.DDD62:
                    return TipoUF.GO;

                case TipoDDD.DDD63:
                    return TipoUF.TO;

                case TipoDDD.DDD64:
                    return TipoUF.GO;

                case TipoDDD.DDD65:
                    return TipoUF.MT;

                case TipoDDD.DDD66:
                    return TipoUF.MT;

                case TipoDDD.DDD67:
                    return TipoUF.MS;

                case TipoDDD.DDD68:
                    return TipoUF.AC;

                case TipoDDD.DDD69:
                    return TipoUF.RO;

                //BA
                case TipoDDD.DDD71:
                    return TipoUF.BA;

                case TipoDDD.DDD73:
                    return TipoUF.BA;

                case TipoDDD.DDD74:
                    return TipoUF.BA;

                case TipoDDD.DDD75:
                    return TipoUF.BA;

                case TipoDDD.DDD77:
                    return TipoUF.BA;

                //SE
                case TipoDDD.DDD79:
                    return TipoUF.SE;

                //PE, AL PB RN CE PI
                case TipoDDD.DDD81:
                    return TipoUF.PE;

                case TipoDDD.DDD82:
                    return TipoUF.AL;

                case TipoDDD.DDD83:
                    return TipoUF.PB;

                case TipoDDD.DDD84:
                    return TipoUF.RN;

                case TipoDDD.DDD85:
                    return TipoUF.CE;

                case TipoDDD.DDD86:
                    return TipoUF.PI;

                case TipoDDD.DDD87:
                    return TipoUF.PE;

                case TipoDDD.DDD88:
                    return TipoUF.CE;

                case TipoDDD.DDD89:
                    return TipoUF.PI;

                //PA AM RR, AP MA

                case TipoDDD.DDD91:
                    return TipoUF.PA;

                case TipoDDD.DDD92:
                    return TipoUF.AM;

                case TipoDDD.DDD93:
                    return TipoUF.PA;

                case TipoDDD.DDD94:
                    return TipoUF.PA;

                case TipoDDD.DDD95:
                    return TipoUF.RR;

                case TipoDDD.DDD96:
                    return TipoUF.AP;

                case TipoDDD.DDD97:
                    return TipoUF.AM;

                case TipoDDD.DDD98:
                    return TipoUF.MA;

                case TipoDDD.DDD99:
                    return TipoUF.MA;

                // Every TipoDDD value without its own case lands here, so an unmapped code yields
                // NaoDefinido rather than an exception.
                default:
                    return TipoUF.NaoDefinido;
            }
        }

        public static string ConverterTipoSimNao(TipoSimNao pTipo)
        {
            // Reuses the shared S and N constants. NaoDefinido or any unlisted value returns an
            // empty string, which the string overload reads back as NaoDefinido.
            switch (pTipo)
            {
                case TipoSimNao.Nao:
                    return UtilModulos.C_NAO_ABREV;

                case TipoSimNao.Sim:
                    return UtilModulos.C_SIM_ABREV;

                default:
                    return string.Empty;
            }
        }

        public static TipoSimNao ConverterTipoSimNao(string pTipo)
        {
            // The null check must come before ToUpper, which would otherwise throw a
            // NullReferenceException.
            if (pTipo == null)
            {
                return TipoSimNao.NaoDefinido;
            }

            else
            {
                // Upper-casing makes the match case-insensitive, so "s" gives Sim and "n" gives
                // Nao. An empty string, "SIM" or any other text gives NaoDefinido.
                switch (pTipo.ToUpper())
                {
                    case "S":
                        return TipoSimNao.Sim;

                    case "N":
                        return TipoSimNao.Nao;

                    default:
                        return TipoSimNao.NaoDefinido;

                }
            }

        }
    }
}
