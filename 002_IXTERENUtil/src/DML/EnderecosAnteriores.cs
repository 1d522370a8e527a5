/*
 * A plain list of EnderecoAnterior entries with no added behavior.
 */
using System.Collections.Generic;

namespace IXTEREN.Util.DML
{
    public class EnderecosAnteriores : List<EnderecoAnterior>
    { }
}
