/// <summary>
/// Auxiliar para classe genérica
/// 
/// obs.: sempre a explicação está no Texto e o valor está no Valor
/// </summary>
public class GenericaInt
{
    private int texto;

    public int Texto
    {
        get { return texto; }
        set { texto = value; }
    }

    private int valor;

    public int Valor
    {
        get { return valor; }
        set { valor = value; }
    }


    public GenericaInt()
    {
    }

    /// <summary>
    /// Parameter order is texto, then valor; both are ints, so swapped arguments compile silently.
    /// </summary>
    public GenericaInt(int texto, int valor)
    {
        this.valor = valor;
        this.texto = texto;
    }
}
