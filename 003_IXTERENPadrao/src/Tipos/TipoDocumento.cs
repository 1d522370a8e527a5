/*
 * Lists document kinds with display labels. Numbers do not follow declaration order, so RG is 1
 * and its back side 20, while CNH is 3 and its back side 21.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoDocumento
    {
        [Description("Não Definido")]
        Nao_Definido = 0,
        [Description("RG")]
        RG = 1,
        /// <summary>
        /// Declared beside RG but valued 20, right after Comprovante_Averbacao at 19.
        /// </summary>
        [Description("RG - Verso")]
        RGVerso = 20,
        [Description("CPF")]
        CPF = 2,
        [Description("CNH")]
        CNH = 3,
        [Description("CNH - Verso")]
        CNHVerso = 21,
        [Description("Comprovante de Endereço")]
        Comprovante_Endereco = 4,
        [Description("Comprovante de Renda")]
        Comprovante_Renda = 5,
        /// <summary>
        /// No member has 6, so a stored 6 converts to a TipoDocumento that matches no name and
        /// prints as 6.
        /// </summary>
        [Description("Extrato Bancário")]
        Extrato_Bancario = 7,
        [Description("Termo de Adesão")]
        TermoDeAdesao = 8,
        /// <summary>
        /// The label is ADF, not a form of the member name FichaCadastral.
        /// </summary>
        [Description("ADF")]
        FichaCadastral = 9,
        [Description("Autorização de Desconto em Folha")]
        AutorizacaoDescontoFolha = 10,
        [Description("Autorização de Saque via Cartão")]
        AutorizacaoSaqueViaCartao = 11,
        [Description("Audio/Gravação")]
        Audio_Gravacao = 12,
        [Description("Selfie")]
        Selfie = 13,
        [Description("Vídeo do Cliente")]
        VideoCliente = 14,
        /// <summary>
        /// CCB_Negociavel 15 and CCB_NaoNegociavel 16 are distinct values, with labels telling the
        /// two copies apart.
        /// </summary>
        [Description("CCB - Via Negociável")]
        CCB_Negociavel = 15,
        [Description("CCB - Via Não Negociável")]
        CCB_NaoNegociavel = 16,
        [Description("Boleto Bancário")]
        BoletoBancario = 17,
        [Description("Comprovante Pagamento")]
        Comprovante_Pagamento = 18,
        [Description("Comprovante Averbação")]
        Comprovante_Averbacao = 19,
        [Description("Termo de Uso e Identificação")]
        TermoDeUso = 22,
        [Description("Certificado Cédulas Crédito Bancário")]
        CCCB = 23,
        [Description("Evidência de Integridade - Único")]
        IntegridadeUnico = 24,
        [Description("Assinatura Digital")]
        AssinaturaDigital = 25,
        [Description("Requerimento de Averbação")]
        RequerimentoAverbacao = 26,
        [Description("Termo de Autorização")]
        TermoDeAutorizacao = 27,
        [Description("Comprovante de Quitação do Saldo")]
        ComprovanteQuitacaoSaldo = 28,
        [Description("Saldo Devedor - Boleto - Carta TED")]
        SaldoDevedor = 29,
        [Description("Termo de Confissão da Dívida")]
        TermoConfissaoDivida = 30,
        [Description("Condições Gerais")]
        CondicoesGerais = 31,
        /// <summary>
        /// Outros is 99, leaving 32 to 98 free; 0 is Nao_Definido, the default.
        /// </summary>
        [Description("Outros")]
        Outros = 99
    }
}
