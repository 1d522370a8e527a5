/*
 * A plain record of one SQL execution: its text, user, time, thread, routine, duration,
 * application, database name and error message.
 */
using System;

namespace IXTEREN.Dados
{
	public class TraceHostAplicacao
	{
	    public string Sql { get; set; }
		public string UsuarioExecucao { get; set; }
		public DateTime DataHoraExecucao { get; set; }
		public int IdThread { get; set; }
		public string Rotina { get; set; }
		public double TempoExecucao { get; set; }
		public string NomeAplicacao { get; set; }
		public string NomeBase { get; set; }
		public string MsgErro { get; set; }
	}
}
