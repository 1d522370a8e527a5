/*
 * Holds Usuario, Senha and UrlApi settings as plain mutable strings.
 */
namespace IXTEREN.Padrao.Modelos;

public class ParametrosApiZetra
{
    public string Usuario { get; set; }
    public string Senha { get; set; }
    public string UrlApi { get; set; }
}
