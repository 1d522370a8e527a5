/*
 * Pairs display text with a reference-type value; both are set by the constructor and stay
 * mutable.
 */
namespace IXTEREN.Padrao.Modelos
{
    public class ComboBoxItemModel<TValue>
        where TValue : class
    {
        public string Texto { get; set; }

        public TValue Valor { get; set; }

        public ComboBoxItemModel(string texto, TValue valor)
        {
            Texto = texto;
            Valor = valor;
        }
    }
}
