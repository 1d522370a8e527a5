/*
 * Event arguments that carry a single page number to handlers.
 */
using System;

namespace IXTEREN.Util.DML
{
    public class EventArgsPaginacao : EventArgs
    {
        private int numeroPagina;

        public int NumeroPagina
        {
            get { return numeroPagina; }
            set { numeroPagina = value; }
        }
    }
}
