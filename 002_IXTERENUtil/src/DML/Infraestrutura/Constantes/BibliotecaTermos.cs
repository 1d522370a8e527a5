/*
 * Exposes three fixed Portuguese labels for financial amounts as read-only static properties. Each
 * getter returns a literal from a private method, so every call yields the same text.
 */
namespace IXTEREN.Util.DML.Infraestrutura.Constantes
{
    public static class BibliotecaTermos
    {
        public static string ValorFinanciado
        {
            get { return C_VALOR_FINANCIADO(); }
        }

        public static string ValorPrincipal
        {
            get { return C_VALOR_PRINCIPAL(); }
        }

        public static string ValorLiberado
        {
            get { return C_VALOR_LIBERADO(); }
        }

        #region Métodos

        private static string C_VALOR_FINANCIADO()
        {
            return "Valor Financiado";
        }
        private static string C_VALOR_PRINCIPAL()
        {
            return "Valor Principal";
        }
        private static string C_VALOR_LIBERADO()
        {
            return "Valor Liberado";
        }
        #endregion
    }
}
