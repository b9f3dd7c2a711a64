/*
 * Defines a plain holder for a 3D opening's position and sizes, and the descriptor of the "Asset
 * Management" application. The descriptor overrides csiApp members mostly with fixed answers:
 * version, code, test flags, group, image size and names, icon and driver name. The one computed
 * answer is getDomainEnabled, which accepts a domain extension by substring match.
 */
using System;

using System.Net.Mail;
using Google.Maps;
using Google.Maps.StreetView;
using Google.Maps.Direction;
using Google.Maps.Geocoding;
using Google.Maps.PlaceDetails;
using Google.Maps.Places;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Public fields with no validation and no stated units, so code that fills and reads them must
    /// use the same units.
    /// </summary>
    public class Apertura3D
    {
        public Double xLocal;
		/*Larghezza effettiva*/
        public Double width;
		public Double height;
        public Double bottomOffset;
        /*Spessore pannello*/
        public Double thickness;
    }

    public class appAssetManagement: csiApp
    {
        public override string getVersion()
        {
            return "1.0.1.1";
        }
        public override int getCode()
        {
            return 122;
        }
		public override bool isTest()
		{
			return true;
		}
		public override long getTestFlags()
		{
			// long.MaxValue has every bit set except the sign bit.
			return long.MaxValue;
		}
		public appAssetManagement()
			: base("Asset Management")
		{
			// The constructor sets the base name and code to the same string, and lists a single
			// function entry.
			config = 1L;
			code = "Asset Management";
			funzioni = new string[] { "AM.1 Gestione condominiale"};
		}

		public override bool isMultiDomain()
		{
			return true;
		}
		public override bool getDomainEnabled(string ext)
		{
            // Contains is an ordinal, case-sensitive substring test, so "xcondo1" passes too, and
            // a null ext throws NullReferenceException. Every matching branch returns true, so the
            // order has no effect; any ext containing "btip" has already passed the "tip" test.
            if (ext.Contains("condo")) return true;
			else if (ext.Contains("ana")) return true;
            else if (ext.Contains("tip")) return true;
            else if (ext.Contains("btip")) return true;
            else if (ext.Contains("prz")) return true;
            else if (ext.Contains("comuni")) return true;
			else if (ext.Contains("terrain")) return true;
            else return false;
		}
		/// <summary>
		/// Every extension gets the same group, whatever the argument.
		/// </summary>
		public override string getGroup(string ext)
		{
			return "Moduli condominio";
		}
		public override bool getDomainTest(string ext)
		{
            return false;
		}
		/// <summary>
		/// Returns -1 for every extension and archive type.
		/// </summary>
		public override int getModeArchivio(string ext, string tipoArchivio)
		{
			return -1;
		}

		public override int getTypeMainObject(string ext)
		{
			return 0;
		}
        public override string getImageName()
        {
            return "AManagement_start";
        }
		public override int getImageWidth()
		{
			return 930;
		}
		public override int getImageHeight()
		{
			return 350;
		}
		public override string getIconName()
		{
			return "fognature";
		}
		public override string getDriverName()
		{
			return "AssetManagement";
		}
	}
}
