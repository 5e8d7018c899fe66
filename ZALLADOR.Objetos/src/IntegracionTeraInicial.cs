/*
 * Data model for a seat-map payload. IntegracionTeraInicial bundles event settings, zones,
 * sections, seats and lists of locked, selected and disabled seat IDs. Sections point to zones
 * through Section.zoneId, and seats point to sections through Seat.sectionId, which holds the
 * string Section.id rather than an integer BaseID id. The file also defines promo-code and
 * locked-seat responses, along with equality comparers that treat items as equal by a single key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALLADOR.Objetos
{
	public class IntegracionTeraInicial
	{
		public EventSettings eventSettings { get; set; }

		public int[] lockedSeats { get; set; }

		public Zone[] zones { get; set; }

		public Section[] sections { get; set; }

		public Seat[] seats { get; set; }

		public int[] selectedSeats { get; set; }

		public int[] disabledSeats { get; set; }

		public Facebook[] facebook { get; set; }
	}

	/// <summary>
	/// Gives each subclass an integer id; Section does not derive from it and carries a string id
	/// instead.
	/// </summary>
	public class BaseID
	{
		public int id { get; set; }
	}

	public class EventSettings
	{
		/// <summary>
		/// Sets default colors for selected, disabled and locked seats, each built with a leading
		/// '#', so the selected color becomes "#24A9D7". It also sets handicapRestrict to 2.
		/// Callers can overwrite any of these after construction.
		/// </summary>
		public EventSettings()
		{
			this.seatColorSettings = new SeatColorSettings();
			this.seatColorSettings.selected = string.Format("#{0}", "24A9D7");
			this.seatColorSettings.disabled = string.Format("#{0}", "B3B3B3");
			this.seatColorSettings.locked = string.Format("#{0}", "F52E3C");
			this.handicapRestrict = 2;
		}
		public string name { get; set; }

		public string priceType { get; set; }

		public string priceTypeSymbol { get; set; }

		public int totalSeatsAllowed { get; set; }

		public int handicapRestrict { get; set; }

		public SeatColorSettings seatColorSettings { get; set; }

		public bool priceDecimal { get; set; }

		public string priceSeparator { get; set; }

		public TicketTypes[] ticketTypes { get; set; }
		/// <summary>
		/// Groups of ticket types; ComparadorTicketTypes compares these by name, not by id.
		/// </summary>
		public TicketTypesNew[] groupTypes { get; set; }

		public HandicapType[] handicapType { get; set; }
	}

	public class SeatColorSettings
	{
		public string selected { get; set; }
		public string disabled { get; set; }

		public string locked { get; set; }
	}

	public class TicketTypesNew : BaseID
	{
		public string name { get; set; }

		public int[] ticketstypesid { get; set; }
	}

	public class TicketTypes : BaseID
	{
		public string name { get; set; }

		public string description { get; set; }
		public decimal price { get; set; }

		public string pricestring { get; set; }
		/// <summary>
		/// etapaid, sectionid and defaultTicket are left out of the output by serializers that
		/// honor IgnoreDataMember, while ttIdGroup below is serialized.
		/// </summary>
		[IgnoreDataMember]
		public int etapaid { get; set; }
		[IgnoreDataMember]
		public int sectionid { get; set; }
		[IgnoreDataMember]
		public bool defaultTicket { get; set; }

		public int ttIdGroup { get; set; }
	}

	public class HandicapType : BaseID
	{
		public string name { get; set; }

		public string title { get; set; }

		public string description { get; set; }
	}

	public class LockedSeats : BaseID
	{
		public string title { get; set; }

		public string description { get; set; }

		public int[] seats { get; set; }
	}

	public class LockedSeatsResponse
	{
		public bool status { get; set; }

		public int[] seats { get; set; }
	}

	public class Zone : BaseID
	{
		public string color { get; set; }

		public bool active { get; set; }

		public int[] ticketTypeId { get; set; }

		/// <summary>
		/// A single ticket type ID, while ticketTypeId above can list several; nothing in this
		/// class requires it to be one of them.
		/// </summary>
		public int defaultTicket { get; set; }
		public int totalSeats { get; set; }
	}

	public class Section
	{
		/// <summary>
		/// String id, unlike the integer ids of BaseID types; ComparadorSection compares and hashes
		/// sections on this value.
		/// </summary>
		public string id { get; set; }
		public int zoneId { get; set; }
		public string color { get; set; }

		public bool active { get; set; }

		public int[] ticketTypeId { get; set; }

		public int defaultTicket { get; set; }

		/// <summary>
		/// Also marked IgnoreDataMember, so it is dropped from serialized output like the
		/// ticket-type fields above.
		/// </summary>
		[IgnoreDataMember]
		public int sectiontmid { get; set; }
	}

	public class Seat : BaseID
	{
		public string sectionId { get; set; }

		public string color { get; set; }

		public bool active { get; set; }

		public int[] ticketTypeId { get; set; }

		public int handicapId { get; set; }

		public int defaultTicket { get; set; }
	}

	public class PromocodeResponse
	{
		/// <summary>
		/// Starts as a failed response with no zones or seats; status stays false until a caller
		/// sets it.
		/// </summary>
		public PromocodeResponse()
		{
			this.status = false;
			this.seats = this.zone = null;
		}
		public bool status { get; set; }

		public int[] zone { get; set; }

		public int[] seats { get; set; }

		public bool cart { get; set; }

		public bool percent { get; set; }

		public decimal price { get; set; }
	}

	public class Facebook : BaseID
	{
		public string fullName { get; set; }

		public string profilePicture { get; set; }
	}

	/// <summary>
	/// Two sections are equal only when both are non-null and their string ids match, so two nulls
	/// compare unequal. A null section or a null id hashes to 0.
	/// </summary>
	public class ComparadorSection : System.Collections.Generic.IEqualityComparer<ZALLADOR.Objetos.Section>
	{
		public bool Equals(ZALLADOR.Objetos.Section x, ZALLADOR.Objetos.Section y)
		{
			if (x != null && y != null)
				if (x.id == y.id)
					return true;
			return false;
		}

		public int GetHashCode(ZALLADOR.Objetos.Section obj)
		{
			if (obj != null && obj.id != null && obj.id != null)
				return obj.id.GetHashCode();
			return 0;
		}
	}
	/// <summary>
	/// Compares zones by integer id alone; both arguments and the object being hashed must be
	/// non-null.
	/// </summary>
	public class ComparadorZone : System.Collections.Generic.IEqualityComparer<ZALLADOR.Objetos.Zone>
	{
		public bool Equals(ZALLADOR.Objetos.Zone x, ZALLADOR.Objetos.Zone y)
		{
			if (x.id == y.id)
				return true;
			return false;
		}

		public int GetHashCode(ZALLADOR.Objetos.Zone obj)
		{
			return obj.id.GetHashCode();
		}
	}
	/// <summary>
	/// Compares handicap types by integer id alone, with the same non-null requirement as
	/// ComparadorZone.
	/// </summary>
	public class ComparadorHandicap : System.Collections.Generic.IEqualityComparer<ZALLADOR.Objetos.HandicapType>
	{
		public bool Equals(ZALLADOR.Objetos.HandicapType x, ZALLADOR.Objetos.HandicapType y)
		{
			if (x.id == y.id)
				return true;
			return false;
		}

		public int GetHashCode(ZALLADOR.Objetos.HandicapType obj)
		{
			return obj.id.GetHashCode();
		}
	}

	/// <summary>
	/// Implements two comparer interfaces: TicketTypes match by integer id and TicketTypesNew by
	/// name, so groups that share a name count as one whatever their ids.
	/// </summary>
	public class ComparadorTicketTypes : System.Collections.Generic.IEqualityComparer<ZALLADOR.Objetos.TicketTypesNew>, System.Collections.Generic.IEqualityComparer<ZALLADOR.Objetos.TicketTypes>
	{
		/// <summary>
		/// A ticket type, though, is the same one when its ID is: the rows a show's ticket types come in
		/// repeat a type once for each of its rows.
		/// </summary>
		public bool Equals(TicketTypes x, TicketTypes y)
		{
			return x.id == y.id;
		}

		public int GetHashCode(TicketTypes obj)
		{
			return obj.id.GetHashCode();
		}

		/// <summary>
		/// String == is ordinal and case-sensitive, so "VIP" and "vip" are different groups;
		/// GetHashCode needs a non-null name.
		/// </summary>
		public bool Equals(TicketTypesNew x, TicketTypesNew y)
		{
			if (x.name == y.name)
				return true;
			return false;
		}

		public int GetHashCode(TicketTypesNew obj)
		{
			return obj.name.GetHashCode();
		}
	}
}
