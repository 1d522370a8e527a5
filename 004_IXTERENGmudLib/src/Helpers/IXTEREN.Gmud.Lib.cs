/*
 * Validates a license token and, when it is accepted and names a recognized client, registers that
 * client as the active one; an invalid, expired or unrecognized license raises an exception
 * instead.
 */
using System;
using IXTEREN.Gmud.Lib;
using IXTEREN.Gmud.Lib.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using IXTEREN.Clientes;
using IXTEREN.Util;

#pragma warning disable
namespace IXTEREN.Gmud.Lib.Helpers
{
    public static class ClientesExtensions
    {
        /// <summary>
        /// Define o cliente responsável a partir da licença fornecida.
        /// </summary>
        /// <param name="licenca">A licença fornecida.</param>
        /// <exception cref="System.Exception">Lançada quando a licença é inválida.</exception>
        public static void DefineCliente(System.String licenca)
        {
            // Declared outside the try so the value written by the validator is still usable for
            // the client lookup below.
            System.String cliente;
            try
            {
                if (!(new IXTEREN.Token.Infraestrutura.TokenService().ValidarLicenca(licenca, out cliente, out var _msg, "IXTEREN.Gmud", false)))
                    throw new System.Exception(System.String.Format("Licença inválida: {0}", _msg));
            }
            catch (Microsoft.IdentityModel.Tokens.SecurityTokenExpiredException ex)
            {
                // Only expiry is rewrapped, keeping the original as inner exception; other
                // validation exceptions propagate unchanged.
                throw new Microsoft.IdentityModel.Tokens.SecurityTokenExpiredException("Licença expirada.", ex);
            }
            if (!cliente.TryParseCliente(out var result))
                throw new System.Collections.Generic.KeyNotFoundException("Impossível de encontrar cliente valido com a licença informada.");

            // Reached only after both checks pass, so a rejected license never changes the
            // registered client.
            IXTEREN.Clientes.Sigla.DefineCliente(result.Value);
        }
    }
}
#pragma warning restore
