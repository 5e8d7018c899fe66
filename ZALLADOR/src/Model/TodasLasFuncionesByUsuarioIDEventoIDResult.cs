/*
 * Type named TodasLasFuncionesByUsuarioIDEventoIDResult with no mapped columns and only a public
 * parameterless constructor that does nothing.
 */
namespace ZALLADOR.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public partial class TodasLasFuncionesByUsuarioIDEventoIDResult
	{
		
		public TodasLasFuncionesByUsuarioIDEventoIDResult()
		{
		}
	}
}
