using System;
using System.Collections.Generic;

/// <summary>
/// Implementa um comparador para classes para usar no Sort de Lists
/// de classes
/// </summary>
/// <typeparam name="T">Classe</typeparam>
public class Ordenacao<T> : IComparer<T>
{
    private string? propriedadeOrdenadora;

    /// <summary>
    /// Nome da propriedade para ordenar
    /// </summary>
    public string? PropriedadeOrdenadora
    {
        get { return propriedadeOrdenadora; }
        set { propriedadeOrdenadora = value; }
    }

    private OrdemOrdenacao ordem;

    public OrdemOrdenacao Ordem
    {
        get { return ordem; }
        set { ordem = value; }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="ordem">Ascendente / Desendente</param>
    /// <param name="propriedadeOrdenadora">Propriedade da classe para ordenar</param>
    public Ordenacao(OrdemOrdenacao ordem, string propriedadeOrdenadora)
    {
        Ordem = ordem;
        PropriedadeOrdenadora = propriedadeOrdenadora;
    }

    /// <summary>
    /// Compara as duas propriedades das classes
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int Compare(T x, T y)
    {
        //fazer a comparaçao de acordo com ordenaçao
        //as propriedades tem que ser IComparable para poder funcinar;
        var propertyInfo = typeof(T).GetProperty(PropriedadeOrdenadora);
        // The property must be public and its values IComparable, else InvalidCastException; an
        // unknown name leaves propertyInfo null and throws here. Null values sort first when
        // ascending.
        var valor1 = (IComparable)propertyInfo.GetValue(x, null);
        var valor2 = (IComparable)propertyInfo.GetValue(y, null);
        // Any Ordem other than Ascendente sorts descending by swapping the operands, which also
        // moves nulls to the end.
        if (Ordem == OrdemOrdenacao.Ascendente)
            return Comparer<IComparable>.Default.Compare(valor1, valor2);
        else
            return Comparer<IComparable>.Default.Compare(valor2, valor1);
    }
}
