#pragma warning disable 1591
namespace SGB.Datos
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Reflection;
	using System;
	
	/// <summary>
	/// Contexto LINQ to SQL del modelo de datos de SGB, sobre la misma base de datos que DatabaseDataContext:
	/// el detalle de ventas de una subred de canales que dibujan los histogramas de SgbReporte.HistogramaSubRed.cs.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="PlataformaUSA")]
	public class SGBDatosModeloDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public SGBDatosModeloDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["InternacionalPruebaConnectionString"].ConnectionString, mappingSource)
		{
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spRptDashboard_DetalleCanalSubRed")]
		public ISingleResult<spRptDashboard_DetalleCanalSubRedResult> spRptDashboard_DetalleCanalSubRed([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> canalID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> periodo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodBase.GetCurrentMethod())), canalID, periodo);
			return ((ISingleResult<spRptDashboard_DetalleCanalSubRedResult>)(result.ReturnValue));
		}
	}
}
#pragma warning restore 1591
