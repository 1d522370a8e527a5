using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Modelos
{
    public class BaseDadosConsignacao : IDadosConsignacao
    {
        #region Properties

        /// <summary>
        /// Codigo da Margem consultada, se retornado na margem.
        /// </summary>
        public int CodMargem { get; set; }

        /// <summary>
        /// Código da verba, caso o sistema não consiga encontra-la pelo produto padrão da promotora.
        /// </summary>
        public string CodVerba { get; set; } = string.Empty;

        /// <summary>
        /// Código do serviço consignado.
        /// </summary>
        public string CodServico { get; set; } = string.Empty;

        /// <summary>
        /// Código de convenio secundário.
        /// </summary>
        public string CodConvenio { get; set; } = string.Empty;

        /// <summary>
        /// <para>1 - Digital</para>
        /// <para>2 - Convenio</para>
        /// </summary>
        public int IDTipoProduto { get; set; }

        /// <summary>
        /// Código do cliente do sistema (empregador).
        /// </summary>
        public int CodEmpregador { get; set; }

        /// <summary>
        /// Codigo para o acesso a API consignado - Não enviar caso processar Margem seja true
        /// </summary>
        public string CodCliente { get; set; } = string.Empty;

        /// <summary>
        /// Código de usuário para acesso a API consignado - Sem senha
        /// </summary>
        public string UsuarioConvenio { get; set; } = string.Empty;

        /// <summary>
        /// Usuário para autenticação na API - Com senha
        /// </summary>
        public string SenhaConvenio { get; set; } = string.Empty;

        #region Campos Gerais

        /// <summary>
        /// Campo auxiliar para promotoras, opcional.
        /// </summary>
        public string CodExtra { get; set; } = string.Empty;

        /// <summary>
        /// Parâmetro adicional para o gestor, para promotoras que desejam enviar parâmetros extras de acordo com sua configuração.
        /// </summary>
        public string ParamExtra { get; set; } = string.Empty;

        /// <summary>
        /// Valor adicional para o gestor, para promotoras que desejam enviar parâmetros extras de acordo com sua configuração.
        /// </summary>
        public string ValorExtra { get; set; } = string.Empty;

        #endregion Campos Gerais

        #endregion Properties
    }
}
