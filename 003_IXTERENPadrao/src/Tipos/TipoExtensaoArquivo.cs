/*
 * Lists file extensions with uppercase DefaultValue text. Outros is 0 although declared last, so
 * an unset value reads as Outros.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum TipoExtensaoArquivo
    {
        [DefaultValue("PDF")]
        PDF = 1,
        [DefaultValue("PNG")]
        PNG = 2,
        [DefaultValue("JPG")]
        JPG = 3,
        [DefaultValue("JPEG")]
        JPEG = 4,
        [DefaultValue("GIF")]
        GIF = 5,
        [DefaultValue("MP3")]
        MP3 = 6,
        [DefaultValue("MP4")]
        MP4 = 7,
        [DefaultValue("OGG")]
        OGG = 8,
        [DefaultValue("Outros")]
        Outros = 0,
    }
}
