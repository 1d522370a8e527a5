/*
 * Two more DML enums: a person type (not defined, Física or Jurídica) with display descriptions,
 * and EnumSigla, whose three members carry their own names as both DefaultValue and Description.
 */
using System.ComponentModel;

namespace IXTEREN.Util.DML {
#pragma warning disable CA1712 // Não prefixe enumerações com "Tipos?"
	#region Enumerations
	public enum TipoPessoa {
		[Description("Não Definido")]
		NaoDefinido = 0,
		[Description("Física")]
		Fisica = 1,
		[Description("Jurídica")]
		Juridica = 2
	};
	public enum EnumSigla
	{
		[DefaultValue("BP")]
		[Description("BP")]
		BP = 0,
		[DefaultValue("TB")]
		[Description("TB")]
		TB = 1,
		[DefaultValue("BT")]
		[Description("BT")]
		BT = 2
	}
#endregion
#pragma warning restore CA1712 // Não prefixe enumerações com "Tipos?"
}
