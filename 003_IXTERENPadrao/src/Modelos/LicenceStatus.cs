using System;

namespace IXTEREN.Padrao.Modelos;

/// <summary>
/// Status da licença do sistema.
/// </summary>
public class LicenceStatus
{
    /// <summary>
    /// Licença válida?
    /// </summary>
    public bool IsValid => string.IsNullOrWhiteSpace(LicenceError);

    /// <summary>
    /// Motivo da inválidade (caso a licença seja incorreta).
    /// </summary>
    public string LicenceError { get; set; }

    /// <summary>
    /// Nome a que a licença pertence.
    /// </summary>
    public string NomeCliente { get; set; }

    /// <summary>
    /// Data até quando a licença é válida.
    /// </summary>
    public DateTime ValidUntil { get; set; }

    /// <summary>
    /// Ambiente da licença.
    /// </summary>
    public string Ambiente { get; set; }
}
