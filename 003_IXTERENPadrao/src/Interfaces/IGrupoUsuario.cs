/*
 * Mutable user group: code, name, access type, routine rights, member users, audit flag, allowed
 * hour window and user access level.
 */
using IXTEREN.Padrao.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IGrupoUsuario
    {
        int CodigoGrupo { get; set; }
        string NomeGrupo { get; set; }
        TipoAcessoUsuario TipoAcesso { get; set; }
        IEnumerable<IRotina> DireitosRotina { get; set; }
        IEnumerable<IUsuario> Usuarios { get; set; }
        bool Auditoria { get; set; }
        /// <summary>
        /// The access window's start and end are plain strings, so any parsing or format check is
        /// up to the consumer.
        /// </summary>
        string HoraInicio { get; set; }
        string HoraFim { get; set; }
        TipoUsuario NivelAcessoUsuario { get; set; }
    }
}
