/*
 * Holds a process-wide description in one static field, which stays empty until a caller sets it.
 */
namespace IXTEREN.Dados
{
    public static class Aplicacao
    {
        private static string descricao = string.Empty;

        public static string Descricao
        {
            get
            {
                return descricao;
            }

            set
            {
                descricao = value;
            }
        }
    }
}
