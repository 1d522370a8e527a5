/*
 * Both methods return the runtime type name of obj, a dot, and the calling member's name taken
 * from CallerMemberName; a null obj throws.
 */
using System.Runtime.CompilerServices;

namespace IXTEREN.Util.Tipos
{
    public static class ObjectExtensions
    {
        public static string GetCallerInfo(this object obj, [CallerMemberName] string methodName = "")
        {
            return obj.GetType().Name + "." + methodName;
        }

        public static string GetNomeRegraLogApi(this object obj, [CallerMemberName] string methodName = "")
        {
            return obj.GetType().Name + "." + methodName;
        }
    }
}
