using System;

namespace IXTEREN.Padrao.Modelos
{
    /// <summary>
    ///  Representa os dados comuns de entrada do sistema.
    /// </summary>
    [Serializable]
    public sealed class InputProcessaEsteira
    {
        /// <summary>
        /// Número da proposta em processamento.
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        /// Código do Usuario que está excutando a requisição.
        /// </summary>
        public int CodigoUsuario { get; set; }

        public string? DescricaoAtividadeEsteira { get; set; }

        public int CodigoAtividadeEsteira { get; set; }
    }

    /// <summary>
    /// Guard to call before processing a workflow input.
    /// </summary>
    public static class InputProcessaEsteiraExtensions
    {
        public static void ThrowsIfInvalid(this InputProcessaEsteira input)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            // Zero counts as "not filled", so default-constructed input is always rejected;
            // negative values pass.
            if (input.NumeroProposta == 0 || input.CodigoUsuario == 0)
                throw new ArgumentException("Número da proposta e código do usuário são de preenchimento obrigatório.");
        }
    }
}
