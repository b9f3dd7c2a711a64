/*
 * Describes the project's single site (isSingle is true) with address, description, geographic
 * position and altitude. Setting PosizioneGeo stores the position as a string and then runs
 * onChangeLocation. That method reverse-geocodes the point through maps, fills Comune, Indirizzo
 * and CAP, gets the altitude, and takes the province from the type-108 object whose Nome equals
 * the found municipality. find is a second way to fill Comune. It opens a list of type-108 objects
 * and copies the province, altitude and a description from the chosen one, but it leaves CAP and
 * Indirizzo unchanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Siti di principale riferimento
    /// </summary>
    public class csiSito : csiObject
    {
        public csiSito(csiComponent component) : base(component) { }
        public csiSito(csiComponent component, int index) : base(component, index) { }
        public csiSito(csiComponent component, int index, bool bInit) : base(component, index) { }
        /// <summary>
        /// descrizione del tipo oggetto
        /// </summary>
        public override string objectName()
        {
            return "Sito";
        }

        /// <summary>
        /// descrizione della lista
        /// </summary>
        /// <returns>stringa</returns>
        public override string objectListName()
        {
            return "Siti";
        }

        /// <summary>
        /// tipo oggetto
        /// </summary>
        /// <returns>tipo</returns>
        public override int csiType()
        {
            return 255;
        }

        /// <summary>
        /// icona
        /// </summary>
        /// <param name="mode">modo di rappresentazione</param>
        /// <returns>icona</returns>
        public override int getIcon(int mode)
        {
            return 457;
        }

        /// <summary>
        /// indica se esiste un solo oggetto
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Esegue operazioni interne dopo il cambio di posizione
        /// </summary>
        void onChangeLocation()
        {
            // Both coordinates must be nonzero, so a point with latitude 45.0 and longitude 0
            // skips all lookups. Each read of PosizioneGeo parses the stored string again.
            if (PosizioneGeo.lat != 0 && PosizioneGeo.lon != 0)
            {
                POI p = maps.getGeoPositionReverse(PosizioneGeo.lat, PosizioneGeo.lon);
			    // When reverse geocoding returns nothing, no field changes and only the new
			    // position stays stored.
			    if (p != null)
			    {
				    // These assignments overwrite whatever the user had entered in Comune,
				    // Indirizzo and CAP.
				    Comune = p.county;
				    Indirizzo = p.road;
				    CAP = p.postcode; // codice di avviamento postale
				    point3D pos = new point3D(this.PosizioneGeo.lat, this.PosizioneGeo.lon);
				    pos = maps.getElevation(pos);
				    // The elevation comes from a separate maps call and is rounded to two
				    // decimals, so 123.456 becomes 123.46.
				    Altitudine = Math.Round(pos.z,2);
                    // If no type-108 object has a Nome equal to the geocoded name, Prov keeps its
                    // previous value.
                    csiComune c = (csiComune)component.getObject(108, "Nome", Comune);
                    if (c != null) Prov = c.Provincia;
			    }
            }
		}

        [Description("Comune"), Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        [DisplayName("Provincia"), Description("Provincia"), Category("A) Generale")]
        public string Prov
        {
            get { return getVarS("Prov"); }
            set { setVar("Prov", value); }
        }

        [DisplayName("CAP"), Description("Codice di avviamento postale"), Category("A) Generale")]
        public string CAP
        {
            get { return getVarS("CAP"); }
            set { setVar("CAP", value); }
        }
        [Json(true)]
        [Description("Indirizzo"), Category("A) Generale")]
        public string Indirizzo
        {
            get { return getVarS("Indirizzo"); }
            set { setVar("Indirizzo", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(edsLatLonEditor), typeof(UITypeEditor))]
		[DisplayName("Latitudine e longitudine"), Description("Latitudine e longitudine"), Category("A) Generale")]
		public LatLon PosizioneGeo
        {
            get { return new LatLon(getVarS("PosizioneGeo")); }
            set 
            {
                // The value must be stored before onChangeLocation runs, because that method reads
                // the position back from storage and would otherwise geocode the old point.
                setVar("PosizioneGeo", value.ToString());
                onChangeLocation();
            }
        }

        [Description("Altitudine s.l.m."), Category("A) Generale")]
        public double Altitudine
        {
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }

        /// <summary>
        /// richiesta di individuazione di un oggetto di libreria
        /// </summary>
        /// <param name="sender">richiedente</param>
        /// <param name="varname">variabile</param>
        /// <param name="value">valore</param>
        /// <returns>valore nuovo se rinomina, "" se non trovato</returns>
        public override string find(object sender, string varname, string value)
        {
            // Only Comune is handled, and any other variable returns the incoming value unchanged.
            if (varname.Equals("Comune"))
            {
                csiActionCommand cmd = new csiActionCommand(component, this);
                cmd.SelectByListEditor("Seleziona da lista comuni", 108, "", true);
                // The selected municipality is read back as the component's current object of type
                // 108 after the list editor closes.
                csiComune c = (csiComune)component.getObject(108, component.getCurrentObject(108));
                if (c != null)
                {
                    Prov = c.Provincia;
                    Altitudine = c.Altitudine;
                    // Any previous Descrizione text is replaced. The returned name becomes the new
                    // Comune value, while "" means nothing was found.
                    Descrizione = "Comune di " + c.Nome;
                    return c.Nome;
                }
                else
                    return "";
            }
            else
                return value;
        }
    }
}
