using System;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Arquivo de log encontrado pelo NLogHelper.
/// </summary>
public class LogFileInfoModel
{
    public string FullPath { get; set; }

    public string FileName { get; set; }

    public DateTime LastModified { get; set; }

    public long Length { get; set; }
}
