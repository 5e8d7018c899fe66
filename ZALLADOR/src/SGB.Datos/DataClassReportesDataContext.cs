#pragma warning disable 1591
namespace SGB.Datos
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Reflection;
	using System;
	using ZALLADOR.Model;
	
	/// <summary>
	/// Contexto LINQ to SQL de los reportes, sobre la misma base de datos que DatabaseDataContext: las
	/// facturas con sus tickets y pagos de un período, que resume SgbReporte.planEmergencia.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="PlataformaUSA")]
	public class DataClassReportesDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Built once and shared by every instance; it reads the mapping from the attributes on
		/// this class and its methods.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		/// <summary>
		/// ConnectionStrings returns null for a name that is not configured, so construction throws
		/// when the entry is absent.
		/// </summary>
		public DataClassReportesDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["InternacionalPruebaConnectionString"].ConnectionString, mappingSource)
		{
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.DashBoardFacturasConTicketsPorPeriodo")]
		public ISingleResult<DashBoardFacturasConTicketsResult> DashBoardFacturasConTickets([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaInicio, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> fechaFin, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> idEmpresa, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> eventoID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> funcionID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(MAX)")] string tipofecha)
		{
			// ExecuteMethodCall reflects on this method to read its FunctionAttribute and
			// ParameterAttributes, so the procedure name comes from the attribute and the argument
			// order must match this signature; null arguments are sent as database NULLs.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), fechaInicio, fechaFin, idEmpresa, eventoID, funcionID, tipofecha);
			// The rows can be enumerated only once; copy them, for example with ToList, to read
			// them again.
			return ((ISingleResult<DashBoardFacturasConTicketsResult>)(result.ReturnValue));
		}
	}
}
#pragma warning restore 1591
