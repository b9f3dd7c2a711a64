// Stand-in for the Google Maps web-service client (elevation and geocoding), which can't be had here: no network; the
// answers come from a local table named by the environment setting GOOGLE_MAPS_TABLE, one place a line:
// "latitude;longitude;elevation;address" (invariant culture). No table, or no row that fits: ZeroResults.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Google.Maps
{
	public enum ServiceResponseStatus { Unknown, Ok, ZeroResults, RequestDenied, InvalidRequest }

	public class LatLng
	{
		public double Latitude { get; }
		public double Longitude { get; }

		public LatLng(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}
	}

	public class GoogleSigned
	{
		public static GoogleSigned Universal { get; private set; }
		public string ApiKey { get; }

		public GoogleSigned(string apiKey) { ApiKey = apiKey; }

		public static void AssignAllServices(GoogleSigned signingInstance) { Universal = signingInstance; }
	}

	internal class LocalTable
	{
		public const string Setting = "GOOGLE_MAPS_TABLE";

		public class Row
		{
			public double Lat, Lng, Elevation;
			public string Address;
		}

		public static List<Row> Load()
		{
			string path = Environment.GetEnvironmentVariable(Setting);
			List<Row> rows = new List<Row>();
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return rows;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split(';');
				if (f.Length < 3 || !double.TryParse(f[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
					|| !double.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double lng)
					|| !double.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double z))
					continue;
				rows.Add(new Row { Lat = lat, Lng = lng, Elevation = z, Address = f.Length > 3 ? f[3].Trim() : "" });
			}
			return rows;
		}
	}
}

namespace Google.Maps.Elevation
{
	public class ElevationRequest
	{
		public List<LatLng> Locations { get; } = new List<LatLng>();
	}

	public class ElevationResult
	{
		public LatLng Location { get; set; }
		public decimal Elevation { get; set; }
	}

	public class ElevationResponse
	{
		public ServiceResponseStatus Status { get; set; }
		public ElevationResult[] Results { get; set; } = new ElevationResult[0];
	}

	public class ElevationService
	{
		// Each location takes the elevation of the nearest place in the table.
		public ElevationResponse GetResponse(ElevationRequest request)
		{
			List<LocalTable.Row> rows = LocalTable.Load();
			if (rows.Count == 0 || request.Locations.Count == 0)
				return new ElevationResponse { Status = ServiceResponseStatus.ZeroResults };
			ElevationResult[] results = request.Locations.Select(l => new ElevationResult
			{
				Location = l,
				Elevation = (decimal)rows.OrderBy(r => Math.Pow(r.Lat - l.Latitude, 2) + Math.Pow(r.Lng - l.Longitude, 2)).First().Elevation
			}).ToArray();
			return new ElevationResponse { Status = ServiceResponseStatus.Ok, Results = results };
		}
	}
}

namespace Google.Maps.Geocoding
{
	public class GeocodingRequest
	{
		public string Address { get; set; }
	}

	public class Geometry
	{
		public LatLng Location { get; set; }
	}

	public class Result
	{
		public string FormattedAddress { get; set; }
		public Geometry Geometry { get; set; }
	}

	public class GeocodeResponse
	{
		public ServiceResponseStatus Status { get; set; }
		public Result[] Results { get; set; } = new Result[0];
	}

	public class GeocodingService
	{
		// The places whose address is the one asked (case and surrounding blanks ignored).
		public GeocodeResponse GetResponse(GeocodingRequest request)
		{
			string a = (request.Address ?? "").Trim();
			Result[] results = LocalTable.Load().Where(r => a != "" && string.Equals(r.Address, a, StringComparison.OrdinalIgnoreCase))
				.Select(r => new Result { FormattedAddress = r.Address, Geometry = new Geometry { Location = new LatLng(r.Lat, r.Lng) } }).ToArray();
			return new GeocodeResponse { Status = results.Length > 0 ? ServiceResponseStatus.Ok : ServiceResponseStatus.ZeroResults, Results = results };
		}
	}
}

// The client's other namespaces, which the program's files import without using anything from them: each holds only a
// marker, without which the namespace would not exist for the importing assembly.
namespace Google.Maps.StreetView { internal static class NamespaceMarker { } }
namespace Google.Maps.Direction { internal static class NamespaceMarker { } }
namespace Google.Maps.PlaceDetails { internal static class NamespaceMarker { } }
namespace Google.Maps.Places { internal static class NamespaceMarker { } }
namespace Google.Maps.StaticMaps { internal static class NamespaceMarker { } }
