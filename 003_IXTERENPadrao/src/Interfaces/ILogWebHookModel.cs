/*
 * Read-only view of one stored webhook call: request id, proposal number, endpoint, request date
 * and raw body.
 */
using System;
using System.Net;

namespace IXTEREN.Padrao.Interfaces
{
    public interface ILogWebHookModel
    {
         int IDRequisicao { get; }

         int NumeroProposta { get; }

         string EndPoint { get; }

         DateTime DataRequisicao { get; }
         string Body { get; }
    }
}
