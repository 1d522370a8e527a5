/*
 * Contract for a service whose single method returns a CmssPromotoras result.
 */
using IXTEREN.Util.DML;

namespace IXTEREN.Util.BLL
{
    public interface IBoCmssPromotora
    {
        CmssPromotoras ConsultarListaPromotoras();
    }
}
