/*
 * A serializable list of phone numbers held as plain strings.
 */
using System.Collections.Generic;

namespace IXTEREN.Util.DML
{
    [System.Serializable()]
    public class Telefones : List<string>
    {
    }
}
