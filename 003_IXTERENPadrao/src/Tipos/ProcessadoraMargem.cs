/*
 * Lists the margin processors, each with a display label in Description and a text code in
 * DefaultValue. Values 1 to 27 are consecutive, so the next free consecutive value is 28.
 * NaoDefinido, Arquivo and Externa sit apart at 99, 98 and 97.
 */
using System.ComponentModel;

namespace IXTEREN.Padrao.Tipos
{
    public enum ProcessadoraMargem
    {
        /// <summary>
        /// NaoDefinido is 99 rather than 0, so default(ProcessadoraMargem) is 0, which names no
        /// member.
        /// </summary>
        [Description("Não definido")]
        [DefaultValue("NaoDefinido")]
        NaoDefinido = 99,

        [Description("Arquivo")]
        [DefaultValue("Arquivo")]
        Arquivo = 98,

        [Description("Externa")]
        [DefaultValue("Externa")]
        Externa = 97,

        /// <summary>
        /// Label and code differ here: the label reads CIP - Nuclea while the code is just Nuclea.
        /// </summary>
        [Description("CIP - Nuclea")]
        [DefaultValue("Nuclea")]
        Nuclea = 1,

        /// <summary>
        /// The label ZetraSoft differs from the code Zetra, which matches the member name.
        /// </summary>
        [Description("ZetraSoft")]
        [DefaultValue("Zetra")]
        Zetra = 2,

        [Description("Consignet")]
        [DefaultValue("Consignet")]
        Consignet = 3,

        [Description("NeoConsig")]
        [DefaultValue("NeoConsig")]
        NeoConsig = 4,

        [Description("SafeConsig")]
        [DefaultValue("SafeConsig")]
        SafeConsig = 5,

        [Description("RF1Consig")]
        [DefaultValue("RF1Consig")]
        RF1Consig = 6,

        [Description("ConsigUP")]
        [DefaultValue("ConsigUP")]
        ConsigUP = 7,

        [Description("ConsigLog")]
        [DefaultValue("ConsigLog")]
        ConsigLog = 8,

        [Description("ConsigFacil")]
        [DefaultValue("ConsigFacil")]
        ConsigFacil = 9,

        [Description("BankTools")]
        [DefaultValue("BankTools")]
        BankTools = 10,

        [Description("Serpro")]
        [DefaultValue("Serpro")]
        Serpro = 11,

        [Description("DataPrev")]
        [DefaultValue("DataPrev")]
        DataPrev = 12,

        [Description("DigitalConsig")]
        [DefaultValue("DigitalConsig")]
        DigitalConsig = 13,

        [Description("InfoConsig")]
        [DefaultValue("InfoConsig")]
        InfoConsig = 14,

        [Description("Smartconsig")]
        [DefaultValue("Smartconsig")]
        Smartconsig = 15,

        [Description("CotarSistemas")]
        [DefaultValue("CotarSistemas")]
        CotarSistemas = 16,

        [Description("ConsigAmprev")]
        [DefaultValue("ConsigAmprev")]
        ConsigAmprev = 17,

        [Description("ConsigWeb")]
        [DefaultValue("ConsigWeb")]
        ConsigWeb = 18,

        [Description("Asban")]
        [DefaultValue("Asban")]
        Asban = 19,

        /// <summary>
        /// Member name, label and code all differ (PeakSerpro, Siape - PEAK and SiapePEAK), so a
        /// lookup of the name against the code does not match.
        /// </summary>
        [Description("Siape - PEAK")]
        [DefaultValue("SiapePEAK")]
        PeakSerpro = 20,

        [Description("QuantumWeb")]
        [DefaultValue("QuantumWeb")]
        QuantumWeb = 21,

        [Description("BMS")]
        [DefaultValue("BMS")]
        BMS = 22,

        /// <summary>
        /// Label and code are upper case DOFER while the member is Dofer, so a case-sensitive
        /// comparison against the name fails.
        /// </summary>
        [Description("DOFER")]
        [DefaultValue("DOFER")]
        Dofer = 23,

        [Description("LineConsigit")]
        [DefaultValue("LineConsigit")]
        LineConsigit = 24,

        [Description("Codiub")]
        [DefaultValue("Codiub")]
        Codiub = 25,
        [Description("EasyConsig")]
        [DefaultValue("EasyConsig")]
        EasyConsig = 26,

        [Description("BancoGenial")]
        [DefaultValue("BancoGenial")]
        BancoGenial = 27
    }
}
