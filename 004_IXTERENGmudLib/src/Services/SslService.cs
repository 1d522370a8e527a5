using Microsoft.Web.Administration;

namespace IXTEREN.Gmud.Lib.Services
{
}
