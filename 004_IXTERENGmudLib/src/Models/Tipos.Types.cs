using System;

namespace IXTEREN.Gmud.Lib.Models
{
    public static class Tipos
    {
        /// <summary>
        /// Levels rise with severity from Trace 0 to Fatal 5; NotDefined is -1, below every real
        /// level.
        /// </summary>
        [Flags]
        public enum ELogLevel
        {
            /// <summary>
            /// NotDefined
            /// </summary>
            NotDefined = -1,

            /// <summary>
            /// Rastreamento
            /// </summary>
            Trace = 0,

            /// <summary>
            /// Debug
            /// </summary>
            Debug = 1,

            /// <summary>
            /// Info
            /// </summary>
            Info = 2,

            /// <summary>
            /// Warn
            /// </summary>
            Warn = 3,

            /// <summary>
            /// Error
            /// </summary>
            Error = 4,

            /// <summary>
            /// Fatal
            /// </summary>
            Fatal = 5
        }
    }
}
