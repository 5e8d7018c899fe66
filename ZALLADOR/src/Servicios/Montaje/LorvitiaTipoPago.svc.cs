/*
 * Serves two JSON GET endpoints that read payment types from the database. One finds the country
 * of a function and returns the active payment types linked to that country, sorted by name. The
 * other returns a single payment type by numeric ID. Each call opens its own data context and
 * disposes it in finally, and any exception becomes a fault carrying its message.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using TipoPago = ZALLADOR.Objetos.TipoPago;

namespace ZALLADOR.Servicios.Montaje
{
	[ServiceContract]
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
	public class LorvitiaTipoPago
	{
		
		[WebGet(UriTemplate = "ObtenerPorFuncion?FuncionID={fID}", ResponseFormat = WebMessageFormat.Json)]
		public TipoPago[] ObtenerPorFuncion(string fID)
		{
			var con = new DatabaseDataContext();
			List<TipoPago> lst;

			try
			{
				// A non-numeric fID throws here and is caught below. A function with no row gives
				// country 0, and the join then filters on 0.
				int pais = con.FuncionCiudads.Where(fc => fc.FuncionID == int.Parse(fID)).Select(fc => fc.PaisID).FirstOrDefault();

                lst = con.TipoPagos.Join(con.TipoPagoPais, tp => tp.ID, tpp => tpp.TipoPagoID, (tp, tpp) => new { tp, tpp })
                    .Where(h => h.tp.StatusID == 1 && h.tpp.PaisID == pais)
                    .Select(h => new TipoPago {ID = h.tp.ID, Nombre = h.tp.Nombre, StatusID = h.tp.StatusID, NombreEspanol = h.tp.NombreEspanol }).ToList();
                // For country 106 only, payment type 1 is appended. First throws if that row is
                // absent, which ends in the fault.
                if (pais == 106)
                {
                    lst.Add(con.TipoPagos
                 .Where(tp => tp.ID == 1)
                 .Select(tp => new TipoPago { ID = tp.ID, Nombre = tp.Nombre, StatusID = tp.StatusID, NombreEspanol = tp.NombreEspanol })
                 .First());

                }
                // Sorting comes after the append, so the extra entry also lands in name order.
                TipoPago[] arreglo = lst.OrderBy(x => x.Nombre).ToArray();

                return arreglo;
			}
			
			catch(Exception e)
			{
				Error err = new Error();
				err.Code = 0;
				err.Message = e.Message;
				// The caller receives the exception message in the fault body.
				throw new WebFaultException<Error>(err, HttpStatusCode.NoContent);

			}
			finally
			{
				con.Dispose();
			}
		}
		[WebGet(UriTemplate = "ObtenerPorID?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
		public TipoPago ObtenerPorID(string ID)
		{
			var con = new DatabaseDataContext();

			int pID = 0;
			// An empty or unparsable ID leaves pID at 0, so the query looks up ID 0.
			if (!string.IsNullOrEmpty(ID))
			{
				int.TryParse(ID, out pID);
			}



			try
			{
				var s = (from tp in con.TipoPagos
						 where tp.ID == pID
						 select new TipoPago
						 {
							 ID = tp.ID,
							 Nombre = tp.Nombre,
                             StatusID = tp.StatusID,
                             NombreEspanol = tp.NombreEspanol
                         }).FirstOrDefault();
				// This is null when no row matches.
				return s;
			}
			catch (Exception ex)
			{
				Error err = new Error();
				err.Code = 0;
				err.Message = ex.Message;
				throw new WebFaultException<Error>(err, HttpStatusCode.NoContent);

			}
			finally
			{
				con.Dispose();
			}

		}
	}
}
