/*
 * Lists user profiles with display labels; values run 1 to 15 and then 97 to 99, with nothing at
 * 0.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum PerfilUsuario
    {
        /// <summary>
        /// Parametrizacao_Email also has 99, so the two names are equal values and converting 99
        /// back yields one name for both.
        /// </summary>
        [Description("Não Definido")]
        NaoDefinido = 99,

        [Description("Parametrização")]
        Parametrizacao = 1,

        [Description("Crédito")]
        Credito = 2,

        [Description("Formalização")]
        Formalizacao = 3,

        [Description("Averbação")]
        Averbacao = 4,

        [Description("Pagamento")]
        Pagamento = 5,

        [Description("Integração")]
        Integracao = 6,

        [Description("Master")]
        Master = 7,

        /// <summary>
        /// The label Retenção is shared with Loja_Retencao, and the Operação labels repeat too, so
        /// a label alone cannot identify the member.
        /// </summary>
        [Description("Retenção")]
        Promotora_Retencao = 8,

        [Description("Operação + Retenção")]
        Promotora_Retencao_Mais_Operacao = 9,

        [Description("Operação")]
        Promotora_Operacao = 10,

        [Description("CallCenter")]
        CallCenter = 11,

        [Description("BackOffice")]
        BackOffice = 12,

        [Description("Retenção")]
        Loja_Retencao = 13,

        [Description("Operação + Retenção")]
        Loja_Retencao_Mais_Operacao = 14,

        [Description("Operação")]
        Loja_Operacao = 15,

        [Description("Consulta")]
        Consulta = 97,

        [Description("Admin TI")]
        AdminTI = 98,

        [Description("Parametrização Email")]
        Parametrizacao_Email = 99
    }
}
