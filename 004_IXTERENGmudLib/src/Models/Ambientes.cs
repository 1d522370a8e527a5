/*
 * Lists the configured environments and tracks the current one, chosen by name; until a name is
 * set, reading Atual selects the first entry.
 */
using System.Text.Json.Serialization;

namespace IXTEREN.Gmud.Lib.Models;

public sealed class Ambientes : List<Ambiente>
{
    private string _ambienteAtual = "";
    private Ambiente _atual;

    [JsonIgnore]
    public Ambiente Atual
    {
        get
        {
            if (string.IsNullOrWhiteSpace(_ambienteAtual))
            {
                SetAmbienteAtual();
            }

            return _atual;
        }
    }

    public Ambientes()
    {
        this._atual = new Ambiente();
    }

    public void SetAmbienteAtual()
    {
        SetAmbienteAtual(this[0].Nome);
    }

    public void SetAmbienteAtual(string nomeAmbiente)
    {
        // A blank name leaves the previous selection unchanged.
        if (string.IsNullOrWhiteSpace(nomeAmbiente))
        {
            return;
        }

        this._ambienteAtual = nomeAmbiente;
        // A name that matches no entry falls back to the first, so this needs a non-empty list, as
        // the lazy path in Atual does.
        this._atual = this.Find(a => a.Nome == _ambienteAtual) ?? this[0];
    }
}
