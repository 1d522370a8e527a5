namespace IXTEREN.Dados.ServiceDados {


	/// <summary>
	/// This wire enum numbers members differently from IXTEREN.Dados.VersaoSql, with Desconhecida
	/// at 6 rather than 0 and no entries past Sql2008, so convert by name, not by integer cast.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Name="VersaoSql", Namespace="http://schemas.datacontract.org/2004/07/IXTEREN.Dados.WCF")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	public enum VersaoSql : int {
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Sql60 = 0,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Sql65 = 1,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Sql70 = 2,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Sql2000 = 3,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Sql2005 = 4,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Sql2008 = 5,
		
		[System.Runtime.Serialization.EnumMemberAttribute()]
		Desconhecida = 6,
	}
}
