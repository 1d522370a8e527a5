/*
 * Groups the registration enums, whose members carry a Description text and often a DefaultValue
 * code, with static Converter methods that map them to and from ints, codes and texts. String
 * inputs go through the GetEnumValueFromDefaultValue extension, and enum outputs go through
 * ToDefaultValue or ToDescription. Int inputs are plain casts. Most string and int converters wrap
 * the call in try/catch and return a fixed member when it throws, and that fallback member differs
 * from method to method.
 */
using IXTEREN.Util.Tipos;
using System;
using System.ComponentModel;

namespace IXTEREN.Padrao.DML
{
    public class Tipos
    {
        /// <summary>
        /// NaoDefinido is 0, so an unset EstadoCivil reads as NaoDefinido even though
        /// ConverterEstadoCivil falls back to Solteiro.
        /// </summary>
        public enum EstadoCivil
        {
            [Description("Não definido")]
            NaoDefinido = 0,
            [Description("Casado")]
            Casado = 1,
            [Description("Solteiro")]
            Solteiro = 2,
            [Description("Divorciado")]
            Divorciado = 3,
            [Description("Viúvo")]
            Viuvo = 4,
            [Description("Desquitado")]
            Desquitado = 5,
            [Description("Companheiro")]
            Companheiro = 6
        }

        /// <summary>
        /// NaoDefinido is -1, so the zero value, default(Sexo), is Masculino; an unset Sexo field
        /// therefore reads as Masculino, not NaoDefinido.
        /// </summary>
        public enum Sexo
        {
            [Description("Não definido")]
            [DefaultValue("N")]
            NaoDefinido = -1,

            [Description("Masculino")]
            [DefaultValue("M")]
            Masculino = 0,

            [Description("Feminino")]
            [DefaultValue("F")]
            Feminino = 1
        }

        /// <summary>
        /// Only ever converted by int cast in ConverterTipoConta; NaoDefinido is 0 and carries an
        /// empty Description.
        /// </summary>
        public enum TipoConta
        {
            [Description("")]
            [DefaultValue("0")]
            NaoDefinido = 0,

            [Description("CC Individual")]
            [DefaultValue("1")]
            CCIndividual = 1,

            [Description("CP Individual")]
            [DefaultValue("2")]
            CPIndividual = 2,

            [Description("Conta Salário")]
            [DefaultValue("3")]
            ContaSalario = 3,

            [Description("Conta Conjunta")]
            [DefaultValue("4")]
            CCConjunta = 4,

            [Description("CP Conjunta")]
            [DefaultValue("5")]
            CPConjunta = 5,

            [Description("Conta Investimento")]
            [DefaultValue("5")]
            ContaInvestimento = 6
        }

        /// <summary>
        /// No member has value 0, so default(TipoEndereco) is an unnamed value rather than
        /// Residencial.
        /// </summary>
        public enum TipoEndereco
        {
            [Description("Residencial")]
            Residencial = 1,
            [Description("Comercial")]
            Comercial = 2,
            [Description("Cobranca")]
            Cobranca = 3
        }

        /// <summary>
        /// No member has value 0, so default(TipoInstalacao) is an unnamed value rather than
        /// Outros.
        /// </summary>
        public enum TipoInstalacao
        {
            [Description("Industrial")]
            Industrial = 1,
            [Description("Comercial")]
            Comercial = 2,
            [Description("Residencial")]
            Residencial = 3,
            [Description("Outros")]
            Outros = 4
        }

        /// <summary>
        /// NaoDefinido has an empty DefaultValue code and is also what ConverterTipoPessoa(string)
        /// returns when the lookup throws.
        /// </summary>
        public enum TipoPessoa
        {
            [Description("Não Definido")]
            [DefaultValue("")]
            NaoDefinido = 0,

            [Description("Física")]
            [DefaultValue("F")]
            Fisica = 1,

            [Description("Jurídica")]
            [DefaultValue("J")]
            Juridica = 2
        }

        /// <summary>
        /// Outros is declared last but holds 0, so it is default(TipoResidencia) and the fallback
        /// of ConverterTipoResidencia(int).
        /// </summary>
        public enum TipoResidencia
        {
            [Description("Própria")]
            Propria = 1,
            [Description("Alugada")]
            Alugada = 2,
            [Description("De Familiares")]
            De_Familiares = 3,
            [Description("Da Empresa")]
            Da_Empresa = 4,
            [Description("Financiada")]
            Financiada = 5,
            [Description("Hotel")]
            Hotel = 6,
            [Description("")]
            Outros = 0
        }

        /// <summary>
        /// Descreve a ação quando um processo finaliza na esteira
        /// </summary>
        public enum TipoAcaoProcessoEsteira
        {
            /// <summary>
            /// FinalizarEsteira is 0, so an unset action means finishing the pipeline, not
            /// following it.
            /// </summary>
            [Description("FinalizarEsteira")]
            [DefaultValue("F")]
            FinalizarEsteira = 0,

            /// <summary>
            /// O processo irá seguir normalmente na proxima atividade
            /// </summary>
            [Description("SeguirEsteira")]
            [DefaultValue("A")]
            SeguirEsteira = 1,

            [Description("PararEsteira")]
            [DefaultValue("P")]
            PararEsteira = 2
        }

        /// <summary>
        /// Loja is 0, so it is both default(TipoBeneficiarioProposta) and the fallback of
        /// ConverterTipoBeneficiarioProposta(string); NaoDefinido sits at 5 instead of 0.
        /// </summary>
        public enum TipoBeneficiarioProposta
        {
            [Description("Loja")]
            [DefaultValue("L")]
            Loja = 0,

            [Description("Terceiro")]
            [DefaultValue("T")]
            Terceiro = 1,

            [Description("Cliente")]
            [DefaultValue("C")]
            Cliente = 2,

            [Description("Refin")]
            [DefaultValue("R")]
            Refin = 3,

            [Description("Representante Legal")]
            [DefaultValue("L")]
            RepresentanteLegal = 4,

            [Description("Não Definido")]
            [DefaultValue("X")]
            NaoDefinido = 5
        }

        /// <summary>
        /// Any exception from the code lookup is swallowed and yields NaoDefinido, so callers never
        /// see a parse failure from this method.
        /// </summary>
        public static TipoPessoa ConverterTipoPessoa(string pTipo)
        {
            try { return pTipo.GetEnumValueFromDefaultValue<TipoPessoa>(); }
            catch { return TipoPessoa.NaoDefinido; }
        }

        /// <summary>
        /// Reverse direction of the string overload: returns the member's code through
        /// ToDefaultValue.
        /// </summary>
        public static string ConverterTipoPessoa(TipoPessoa pTipo)
        {
            return pTipo.ToDefaultValue();
        }

        /// <summary>
        /// Plain cast with no range check: 3 gives Cobranca, while 9 gives an unnamed TipoEndereco
        /// holding 9 rather than an error.
        /// </summary>
        public static TipoEndereco ConverterTipoEndereco(int pTipoEndereco)
        {
            return (TipoEndereco)pTipoEndereco;
        }

        public static int ConverterTipoEndereco(TipoEndereco pTipoEndereco)
        {
            return (int)pTipoEndereco;
        }

        public static string ConverterTextoTipoEndereco(TipoEndereco pTipoEndereco)
        {
            return pTipoEndereco.ToDescription();
        }

        /// <summary>
        /// Any exception raised by the code lookup returns Residencial.
        /// </summary>
        public static TipoEndereco ConverterTextoTipoEndereco(string pTipoEndereco)
        {
            try { return pTipoEndereco.GetEnumValueFromDefaultValue<TipoEndereco>(); }
            catch { return TipoEndereco.Residencial; }
        }

        /// <summary>
        /// Padrao.Tipos is spelled out because inside this class a bare Tipos would resolve to the
        /// class itself, not to the IXTEREN.Padrao.Tipos namespace that declares TipoTelefone and
        /// TipoOperadora.
        /// </summary>
        public static Padrao.Tipos.TipoTelefone ConverterTipoTelefone(int pTipoTelefone)
        {
            try { return (Padrao.Tipos.TipoTelefone)pTipoTelefone; }
            catch { return Padrao.Tipos.TipoTelefone.Residencial; }
        }

        public static int ConverterTipoTelefone(Padrao.Tipos.TipoTelefone pTipoTelefone)
        {
            return (int)pTipoTelefone;
        }

        public static string ConverterTextoTipoTelefone(Padrao.Tipos.TipoTelefone pTipoTelefone)
        {
            return pTipoTelefone.ToDescription();
        }

        /// <summary>
        /// Any lookup exception returns Residencial, the same member the int overload uses as its
        /// fallback.
        /// </summary>
        public static Padrao.Tipos.TipoTelefone ConverterTextoTipoTelefone(string pTipoTelefone)
        {
            try { return pTipoTelefone.GetEnumValueFromDefaultValue<Padrao.Tipos.TipoTelefone>(); }
            catch { return Padrao.Tipos.TipoTelefone.Residencial; }
        }

        public static Padrao.Tipos.TipoOperadora ConverterTipoOperadora(int pTipoOperadora)
        {
            try { return (Padrao.Tipos.TipoOperadora)pTipoOperadora; }
            catch { return Padrao.Tipos.TipoOperadora.Outros; }
        }

        public static int ConverterTipoOperadora(Padrao.Tipos.TipoOperadora pTipoOperadora)
        {
            return (int)pTipoOperadora;
        }

        public static string ConverterTextoTipoOperadora(Padrao.Tipos.TipoOperadora pTipoOperadora)
        {
            return pTipoOperadora.ToDescription();
        }

        /// <summary>
        /// Any lookup exception returns Outros, matching the int overload.
        /// </summary>
        public static Padrao.Tipos.TipoOperadora ConverterTextoTipoOperadora(string pTipoOperadora)
        {
            try { return pTipoOperadora.GetEnumValueFromDefaultValue<Padrao.Tipos.TipoOperadora>(); }
            catch { return Padrao.Tipos.TipoOperadora.Outros; }
        }

        /// <summary>
        /// The catch fallback is Solteiro, while 0 casts to NaoDefinido.
        /// </summary>
        public static EstadoCivil ConverterEstadoCivil(int pEstadoCivil)
        {
            try { return (EstadoCivil)pEstadoCivil; }
            catch { return EstadoCivil.Solteiro; }
        }

        public static int ConverterEstadoCivil(EstadoCivil pEstadoCivil)
        {
            return (int)pEstadoCivil;
        }

        public static TipoResidencia ConverterTipoResidencia(int pTipoResidencia)
        {
            try { return (TipoResidencia)pTipoResidencia; }
            catch { return TipoResidencia.Outros; }
        }

        public static int ConverterTipoResidencia(TipoResidencia pTipoResidencia)
        {
            try { return (int)pTipoResidencia; }
            catch { return 0; }
        }

        public static string ConverterDescricaoTipoResidencia(TipoResidencia pTipoResidencia)
        {
            return pTipoResidencia.ToDescription();
        }

        public static TipoInstalacao ConverterTipoInstalacao(int pTipoInstalacao)
        {
            try { return (TipoInstalacao)pTipoInstalacao; }
            catch { return TipoInstalacao.Outros; }
        }

        public static int ConverterTipoInstalacao(TipoInstalacao pTipoInstalacao)
        {
            return (int)pTipoInstalacao;
        }

        /// <summary>
        /// Any lookup exception yields Masculino, the same member default(Sexo) gives, not
        /// NaoDefinido.
        /// </summary>
        public static Sexo ConverterSexo(string pSexo)
        {
            try { return pSexo.GetEnumValueFromDefaultValue<Sexo>(); }
            catch { return Sexo.Masculino; }
        }

        public static string ConverterSexo(Sexo pSexo)
        {
            return pSexo.ToDefaultValue();
        }

        /// <summary>
        /// The catch fallback is CCIndividual, whereas an input of 0 casts to NaoDefinido.
        /// </summary>
        public static TipoConta ConverterTipoConta(int pTipoConta)
        {
            try { return (TipoConta)pTipoConta; }
            catch { return TipoConta.CCIndividual; }
        }

        public static int ConverterTipoConta(TipoConta pTipoConta)
        {
            return (int)pTipoConta;
        }

        /// <summary>
        /// Marked Obsolete, so each call gets a compiler warning pointing to ToDescription; calling
        /// ToDescription directly gives the same result.
        /// </summary>
        [Obsolete("Utilizar .ToDescription(); => TiposCartao.TipoConta.CCIndividual.ToDescription();")]
        public static string ConverterDescricaoTipoConta(TipoConta pTipoConta)
        {
            return pTipoConta.ToDescription();
        }

        /// <summary>
        /// Any lookup exception yields Loja, which is also the enum's zero value.
        /// </summary>
        public static TipoBeneficiarioProposta ConverterTipoBeneficiarioProposta(string pTipoBeneficiario)
        {
            try { return pTipoBeneficiario.GetEnumValueFromDefaultValue<TipoBeneficiarioProposta>(); }
            catch { return TipoBeneficiarioProposta.Loja; }
        }

        public static string ConverterTipoBeneficiarioProposta(TipoBeneficiarioProposta pTipoBeneficiario)
        {
            return pTipoBeneficiario.ToDefaultValue();
        }
    }
}
