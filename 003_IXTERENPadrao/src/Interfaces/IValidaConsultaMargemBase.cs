namespace IXTEREN.Padrao.Interfaces
{
    /// <summary>
    /// Resultado da consulta base a ser utilizada para validar os dados informados
    /// na consulta de dados do cliente no processo de originação.
    /// </summary>
    public interface IValidaConsultaMargemBase
    {
        /// <summary>
        /// Valor obtido em base, referente a margem consultada de acordo com os critérios em base.
        /// </summary>
        double Margem { get; }

        /// <summary>
        /// Tipo da margem consultada, este item serve como parametro para realizar a busca do cliente em base, as opções aceitas são
        /// CP- CARTAO PERSONALITE
        /// CN - CARTAO CONVENCIONAL POR EMPRESA PARCEIRA OU OUTRA EMPRESA
        /// CZ - CARTAO CONVENCIONAL POR NÃO EXISTIR NA EMPRESA PARCEIRA
        /// SP - SAQUE PARCELADO PERSONALITE
        /// SC - SAQUE PARCELADO CONVENCIONAL POR EMPRESA PARCEIRA OU OUTRA EMPRESA
        /// SZ- SAQUE PARCELADO CONVENCIONAL POR NÃO EXISTIR NA EMPRESA PARCEIRA
        /// </summary>
        string TipoMargem { get; }

        /// <summary>
        /// Propriedade não obrigatória, caso seja incluida, será utilizada para validar a resposta obtida
        /// na consulta em base, caso o clinete não possua a margem necessária, 
        /// este item será necessário somente se for necessário a validação do valor da margem.
        /// </summary>
        bool IsValid { get; }
    }
}
