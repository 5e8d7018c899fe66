/*
 * Sales totals for a date range, both overall and for mix-and-match sales, plus an empty MyMixes
 * type.
 */
using System;

namespace ZALLADOR.Objetos
{
	public class MixAndMatchStats
	{
		public DateTime fechaInicio { get; set; }
		public DateTime fechaFin { get; set; }
		public Ventas[] totalVentas { get; set; }
		public Ventas[] mixAndMatchVentas { get; set; }
	}

	public class MyMixes
	{
	}
}
