using System;

namespace IXTEREN.Padrao.Tipos
{
    /// <summary>
    /// Enum com os métodos de acesso para as APIs
    /// </summary>
    public enum MetodosAPI
    {
        /// <summary>
        /// Default member, value 0, so an unset MetodosAPI field reads as NaoDefinido rather than a
        /// real verb.
        /// </summary>
        NaoDefinido,
        // POST
        Post,
        // PUT
        Put,
        // PATCH
        Patch,
        // DELETE
        Delete,
        // GET
        Get
    }
}
