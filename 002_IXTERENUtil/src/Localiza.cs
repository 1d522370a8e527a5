using System.Collections;

namespace IXTEREN.Util
{
    /// <summary> 
    /// Classe para conter métodos Localiza para coleções de objetos.
    /// </summary>
    public class Localiza
    {
        /// <summary>
        /// Search mode for L_AcharReg over a list sorted in ascending order.
        /// </summary>
        public enum TpAcha
        {
            /// <summary>Apenas a posição onde o registro está armazenado.</summary>
            Exato = 0,
            /// <summary>Se não localizado, retorna o próximo registro da coleção.</summary>
            ExatoOuProximo = 1,
            /// <summary>Se não localizado, retorna o registro anterior da coleção.</summary>
            ExatoOuAnterior = 2
        }
        /// <summary>
        /// Método sobrecarregado para localizar o registro solicitado 
        /// em uma lista (ou d) de objetos.
        /// Ela trabalha a partir da comparação do CntCamp solicitado 
        /// (ordenado em ordem crescente) com CntCamp armazenado na lista 
        /// de objetos. Verifica CntCamp solicitado com o CntCamp armazenado 
        /// utilizando exatamente o método CompareTo do objeto armazenado, 
        /// pois o CntCamp a ser localizado é sempre o primeiro 
        /// parâmetro para o método.
        /// </summary>
        public static bool L_AcharReg(IList Ar_Lista,           // localizacao
                                      object Ar_CntCamp,        // campo a localizar
                                      TpAcha Ar_TpAcha,         // tipo de localizacao
                                      out int Ar_NrReg)        // numero do registro solicitado no objeto ao fim da localizacao
        {
            // Comparer.Default requires elements comparable with the key; mixed types throw.
            return L_AcharReg(Ar_Lista, Ar_CntCamp, Ar_TpAcha, out Ar_NrReg, Comparer.Default);
        }
        /// <summary>
        /// Método sobrecarregado para localizar o registro solicitado em uma lista 
        /// (ou d) de objetos.
        /// Ela trabalha a partir da comparação do CntCamp solicitado (ordenado em 
        /// ordem crescente) com CntCamp armazenado na lista de objetos. 
        /// Ele recebe um objeto IComparer que poderá ser utilizado para comparar 
        /// os objetos, útil para cada vez que se é necessário utilizar comparação 
        /// em objetos mais complexos, que podem ser ordenados por critérios 
        /// diferentes, devendo ser utilizados diferentes comparadores.
        /// </summary>
        /// <param name="Ar_Lista">Referência a lista com os objetos</param>
        /// <param name="Ar_CntCamp">Chave de procura</param>
        /// <param name="Ar_TpAcha">Tipo de retorno</param>
        /// <param name="Ar_NrReg">Posiçao encontrada</param>
        /// <param name="pCompare">Função que compara as chaves</param>
        /// <returns></returns>
        public static bool L_AcharReg(IList Ar_Lista,           // localizacao
                                      object Ar_CntCamp,        // campo a localizar
                                      TpAcha Ar_TpAcha,         // tipo de localizacao
                                      out int Ar_NrReg,         // numero do registro solicitado no objeto ao fim da localizacao
                                      IComparer pCompare)       // instancia do comparador        
        {
            // Binary search; the list must already be sorted ascending under pCompare, otherwise
            // results are meaningless.
            int Ar_CntReg0 = 0;                     // primeiro registro do objeto
            int Ar_CntReg1 = Ar_Lista.Count - 1;    // ultimo registro do objeto
            int Ar_CntReg2;                         // registro atual

            // se o objeto nao possui nenhum registro, a procura foi infrutifera
            if (Ar_CntReg1 == -1)
            {
                // An empty list returns false with -1 in every mode.
                Ar_NrReg = -1;
                return false;
            }
            // enquanto registro atual for maior que o primeiro e menor que o ultimo registro
            while (Ar_CntReg1 - Ar_CntReg0 > 1)
            {
                // obtem o registro a ser comparado com o solicitado
                Ar_CntReg2 = (Ar_CntReg0 + Ar_CntReg1) / 2;
                // se o campo a ser comparado for menor que o registro atual
                if (pCompare.Compare(Ar_Lista[Ar_CntReg2], Ar_CntCamp) < 0)
                    // atribui esse registro atual como registro inicial de comparacao
                    Ar_CntReg0 = Ar_CntReg2;
                else
                    // caso contrario, atribui como final de comparacao, pois obtemos
                    // assim a menor casa de comparacao com o campo a ser localizado
                    Ar_CntReg1 = Ar_CntReg2;
            }
            // registro atual é obtido pela media entre o registro inicial e o final
            Ar_NrReg = (Ar_CntReg0 + Ar_CntReg1) / 2;
            // para que Ar_CntReg0 pode obter seu valor real, referente ao objeto localizado
            if ((pCompare.Compare(Ar_Lista[Ar_NrReg], Ar_CntCamp) < 0) && (Ar_NrReg < Ar_Lista.Count - 1))
                Ar_NrReg = Ar_NrReg + 1; // tentatica de obter o valor exato do registro atual

            // se for exatamente igual, retorn verdadeiro e a posicao exata obtida.
            if (pCompare.Compare(Ar_Lista[Ar_NrReg], Ar_CntCamp) == 0)
                return true;
            else
            {
                // caso contrario, verifica se o tipo de procura sera apenas exata
                // e se nao foi, anula a variavel de retorno e esgota a procura
                if (Ar_TpAcha == TpAcha.Exato)
                    return false;
            }

            // caso seja exata ou proxima, valor da variavel de retorno sera o registro
            // posterior ao registro posicionado (lasso) pelo algoritmo.
            if (Ar_TpAcha == TpAcha.ExatoOuProximo)
                return (pCompare.Compare(Ar_Lista[Ar_NrReg], Ar_CntCamp) > 0);

            // caso contrario, o registro atual sera o registro anterior ao registro atual
            // encontrado pelo algoritmo.
            if ((pCompare.Compare(Ar_Lista[Ar_NrReg], Ar_CntCamp) > 0) && (Ar_NrReg > 0))
                Ar_NrReg = Ar_NrReg - 1;                // diminui em 1 o registro atual
            return (pCompare.Compare(Ar_Lista[Ar_NrReg], Ar_CntCamp) < 0);
        }
    }
}
