/// <summary>
/// Auxiliar para classe genérica
/// 
/// obs.: sempre a explicação está no Texto e o valor está no Valor
/// </summary>
public class GenericaString
{
    private string texto;

    public string Texto
    {
        get { return texto; }
        set { texto = value; }
    }

    private string valor;

    public string Valor
    {
        get { return valor; }
        set { valor = value; }
    }


    public GenericaString()
    {
    }

    /// <summary>
    /// Arguments are texto then valor; both strings, so swapping them compiles unnoticed. The
    /// default constructor leaves both null.
    /// </summary>
    public GenericaString(string texto, string valor)
    {
        this.valor = valor;
        this.texto = texto;
    }
}
