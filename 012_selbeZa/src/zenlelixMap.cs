/*
 * Gathers map-related helpers: running an external map executable and reading back a picked point
 * or bounding box, looking up elevations and forward geocoding through the Google Maps client
 * library, and reverse geocoding through a JSON web request. Results are kept in static fields of
 * maps or returned as point3D, point2D or POI objects. The key fields must be non-empty before the
 * service calls do anything; on failure most calls return null, while getElevation returns its
 * input unchanged.
 */
using selbeZa;
using Google.Maps;
using Google.Maps.Elevation;
using Google.Maps.Geocoding;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace selbeZa
{
    /// <summary>
    /// Field names match the keys of the JSON address object so JsonConvert can fill them by name.
    /// </summary>
    public class GeoCodeAddress
    {
        public string road = "";
        public string city = "";
        public string county = "";
        public string state = "";
        public string postcode = "";
        public string country = "";
        public string country_code = "";
    }

    /// <summary>
    /// Raw reverse-geocoding result: lat and lon arrive as strings and are converted only when a
    /// POI is built.
    /// </summary>
    public class GeoCodePOI
    {
        public string lat;
        public string lon;
        public string display_name = "";
        public GeoCodeAddress address = null;

    }

    public class POI
    {
        public double lat;
        public double lng;
        public string description = "";
        public string road = "";
        public string city = "";
        public string county = "";
        public string state = "";
        public string country = "";
        public string country_code = "";
        public string postcode = "";
        public double altitude =0;

        /// <summary>
        /// Invariant culture makes a dot-decimal string such as "45.5" parse the same on any
        /// machine locale. Address fields stay empty when the result has no address object.
        /// </summary>
        public POI(GeoCodePOI poi)
        {
            lat = Convert.ToDouble(poi.lat, CultureInfo.InvariantCulture);
            lng = Convert.ToDouble(poi.lon, CultureInfo.InvariantCulture);
            description = poi.display_name;

            if (poi.address != null)
            {
                road = poi.address.road;
                city = poi.address.city;
                county = poi.address.county;
                state = poi.address.state;
                country = poi.address.country;
                country_code = poi.address.country_code;
                postcode = poi.address.postcode;
            }

        }




    }

    /// <summary>
    /// All members are static; the instance constructor does nothing.
    /// </summary>
    public class maps // Console wrapper
    {
        
        public static string GeocodeApiKey = "YOUR_GEOCODE_API_KEY";
        public static string GoogleApiKeyMap = ""; // visualizzazione mappa
        public static string GoogleApiKeyMapElevation = "YOUR_GOOGLE_ELEVATION_API_KEY";
        public static string GoogleApiKeyMapGeoCoding = "";

        /// <summary>
        /// Path of the map executable run by ExecuteMap; its folder also becomes the working
        /// directory.
        /// </summary>
        public static string csiMapPath = "";
        /// <summary>
        /// Filled by getBBox and getPoint from the executable's output: four values per bounding
        /// box, two per point, in the order the output lists them.
        /// </summary>
        public static double[] bboxLatLon = new double[4];
        public static double[] bboxOSM = new double[4];
        public static double[] pointLatLon = new double[2];
        public static double[] pointOSM = new double[2];

        public maps()
        {

        }

        /// <summary>
        /// Estegue un mapa standalone con modalità service.
        /// </summary>
        /// <param name="service">Modalità di esecuzione.</param>
        /// <returns>La risposta del server.</returns>
        public static string[] ExecuteMap(string service)
        {
            // Runs the executable at csiMapPath with service as its argument and returns its
            // standard output lines.
            ProcessStartInfo psi = new ProcessStartInfo(csiMapPath);
            psi.WorkingDirectory = Path.GetDirectoryName(csiMapPath);
            psi.Arguments = service;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.Verb = "runas";

            using (Process proc = new Process())
            {
                proc.StartInfo = psi;

                bool result = proc.Start();

                if (result)
                {
                    // Standard output is read to its end before waiting for exit, so the child
                    // cannot block on a full output pipe.
                    string resp = proc.StandardOutput.ReadToEnd();
                    proc.WaitForExit();

                    // Splits on CRLF and drops empty lines, so a trailing newline adds no entry.
                    string[] arr = resp.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                    return arr;
                }
                else
                    return null;
            }

        }

        /// <summary>
        /// Asks the executable for a point and needs at least two output lines: the first fills
        /// pointLatLon, the second pointOSM. A line that does not split into exactly two fields
        /// leaves the old values in place, yet the method still returns true.
        /// </summary>
        public static bool getPoint()
        {
            string[] resp = ExecuteMap("/point");

            if (resp != null && !resp.Equals("") && resp.Length > 1)
            {
                string[] arr = resp[0].Split(new char[] { ';' });

                if (arr != null && arr.Length == 2)
                {
                    pointLatLon[0] = arr[0].ToDouble();
                    pointLatLon[1] = arr[1].ToDouble();
                }

                arr = resp[1].Split(new char[] { ';' });

                if (arr != null && arr.Length == 2)
                {
                    pointOSM[0] = arr[0].ToDouble();
                    pointOSM[1] = arr[1].ToDouble();
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same two-line protocol as getPoint, but each line must hold four semicolon-separated
        /// values for bboxLatLon and bboxOSM.
        /// </summary>
        public static bool getBBox()
        {
            string[] resp = ExecuteMap("/bbox");

            if (resp != null && !resp.Equals("") && resp.Length > 1)
            {
                string[] arr = resp[0].Split(new char[] { ';' });

                if (arr != null && arr.Length == 4)
                {
                    bboxLatLon[0] = arr[0].ToDouble();
                    bboxLatLon[1] = arr[1].ToDouble();
                    bboxLatLon[2] = arr[2].ToDouble();
                    bboxLatLon[3] = arr[3].ToDouble();
                }

                arr = resp[1].Split(new char[] { ';' });

                if (arr != null && arr.Length == 4)
                {
                    bboxOSM[0] = arr[0].ToDouble();
                    bboxOSM[1] = arr[1].ToDouble();
                    bboxOSM[2] = arr[2].ToDouble();
                    bboxOSM[3] = arr[3].ToDouble();
                }

                return true;
            }
            else
                return false;
        }

        //
        // get google maps elevation from api google
        //
        public static point3D[] getElevations(point3D[] points)
        {
            if (GoogleApiKeyMapElevation != "")
            {
                try
                {
                    // Registers the key for all services of the client library before any request
                    // is sent.
                    GoogleSigned.AssignAllServices(new GoogleSigned(GoogleApiKeyMapElevation));
                    ElevationRequest request = new ElevationRequest();
                    // x is sent as latitude and y as longitude.
                    foreach (point3D p in points)
                        request.Locations.Add(new LatLng(p.x, p.y));

                    ElevationResponse response = new ElevationService().GetResponse(request);

                    // Elevations are written into z only when the service returns one result per
                    // input point; the input array is changed in place and returned.
                    if (response.Status == ServiceResponseStatus.Ok && response.Results.Count() == points.Length)
                    {
                        for (int i = 1; i <= response.Results.Count(); i++)
                            points[i - 1].z = Convert.ToDouble(response.Results[i - 1].Elevation);

                        return points;
                    }
                }
                catch
                { }
            }

            // Null on an empty key, a status other than OK, a count mismatch or any exception.
            return null;
        }

        /// <summary>
        /// Single-point variant: on any failure it returns the same point with z untouched instead
        /// of null.
        /// </summary>
        public static point3D getElevation(point3D point)
        {
            if (GoogleApiKeyMapElevation != "")
            {
                try
                {

                    GoogleSigned.AssignAllServices(new GoogleSigned(GoogleApiKeyMapElevation));

                    ElevationRequest request = new ElevationRequest();
                    request.Locations.Add(new LatLng(point.x, point.y));

                    ElevationResponse response = new ElevationService().GetResponse(request);

                    if (response.Status == ServiceResponseStatus.Ok && response.Results.Count() == 1)
                    {
                        point.z = Convert.ToDouble(response.Results[0].Elevation);
                        return point;
                    }
                }
                catch
                { }
            }

            return point;
        }

        /// <summary>
        /// Returns the first geocoding match as a point2D with x = latitude and y = longitude, or
        /// null if the key is empty, nothing matches or the call throws.
        /// </summary>
        public static point2D getGeoPosition(string adress)
        {
            if (GoogleApiKeyMapGeoCoding != "")
            {
                GoogleSigned.AssignAllServices(new GoogleSigned(GoogleApiKeyMapGeoCoding));

                GeocodingRequest geocodeRequest = new GeocodingRequest();
                try
                {
                    geocodeRequest.Address = adress;
                    GeocodeResponse geocodeResponse = new GeocodingService().GetResponse(geocodeRequest);

                    // check that the route response was valid
                    if (geocodeResponse.Status == ServiceResponseStatus.Ok && geocodeResponse.Results.Count() > 0)
                    {

                        double lat = geocodeResponse.Results[0].Geometry.Location.Latitude;
                        double lon = geocodeResponse.Results[0].Geometry.Location.Longitude;

                        return new point2D(lat, lon);

                    }

                }
                catch (Exception)
                {
                }

            }
           
            return null;
        }

        /// <summary>
        /// Reverse geocoding over plain HTTP: builds the query from lat, lng and the key, downloads
        /// the JSON and maps it to a POI.
        /// </summary>
        public static POI getGeoPositionReverse(double lat, double lng)
        {
            if (GeocodeApiKey != "")
            {
                WebClient client = new WebClient();
                string content = "";
                // Invariant formatting keeps a dot as decimal separator in the query string
                // whatever the machine locale.
                string request = string.Format(CultureInfo.InvariantCulture, "https://geocode.maps.co/reverse?lat={0}&lon={1}&api_key={2}",
                    lat, lng, GeocodeApiKey);

                try
                {
                    content = client.DownloadString(request);
                }
                catch (Exception)
                {
                    return null;
                }

                // Parsing is kept apart from the download so that bad JSON or a missing lat or lon
                // also ends in null instead of an exception.
                try
                {
                    GeoCodePOI poi = JsonConvert.DeserializeObject<GeoCodePOI>(content);
                    POI re = new POI(poi);

                    return re;
                }
                catch (Exception)
                { 
                    return null;
                }

            }

            return null;
        }
    }

}
