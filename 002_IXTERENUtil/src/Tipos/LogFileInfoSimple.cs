using System;

namespace IXTEREN.Util.Tipos
{
    /// <summary>
    /// DTO simplificado para uso na API.
    /// </summary>
    public sealed class LogFileInfoSimple
    {
        /// <summary>
        /// Plain API DTO; no validation is done on any field.
        /// </summary>
        public string FullPath { get; set; }
        public string FileName { get; set; }
        public DateTime LastWriteTime { get; set; }
        public long LengthBytes { get; set; }
    }
}
