/*
 * Models an irrigated area drawn as a polygon, keeping its data as named variables through
 * getVar/setVar. recalc derives the daily volume, the minimum sprinkler count and the minimum flow
 * from the requirement, the surface, the range, the duration and the plant efficiency. getCommands
 * adds two actions, which ExecuteAction sends to makeIrrigatori and makeCondotteErogatrici.
 * makeIrrigatori places sprinklers on a grid inside the outline. makeCondotteErogatrici joins the
 * sprinklers found inside the area to a chosen origin through a minimum spanning tree and splits
 * that tree into unbranched pipes. init must run before the outline, the territory reference and
 * the sector list are available.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using selbeZa;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Security.Policy;

namespace selbeZa
{
	public class csiAreaIrrigua : csiAnnotation
    {
        /// <summary>
        /// Turns the string properties that use it into closed drop-downs, because values are both
        /// supported and exclusive. The list is chosen by property name: "Vegetazione" and "Suolo"
        /// get the static arrays below, and any other name, Settore included, gets null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Vegetazione")) return new TypeConverter.StandardValuesCollection(_ListofTipologiaVegetazione);
                else if (context.PropertyDescriptor.Name.Equals("Suolo")) return new TypeConverter.StandardValuesCollection(_ListofTipologiaSuolo);
                else return null;
            }
        }
        /// <summary>
        /// These arrays are shared by every instance; the getters pass the first entry of each to
        /// getCheckString as the fallback value.
        /// </summary>
        static public string[] _ListofTipologiaVegetazione = new string[] { "generico", "prato", "siepe", "orto", "fioriera", "arbusti", "prato sportivo" };
        static public string[] _ListofTipologiaSuolo = new string[] { "sabbioso", "argilloso", "misto" };
        /// <summary>
        /// Starts with a single placeholder entry and is replaced by component.fillStringList on
        /// every init, so all areas share the sector list loaded last.
        /// </summary>
        static public string[] _ListofSettori = new string[] { "(non assegnato)" };

        /// <summary>
        /// Holds one sprinkler placement made by CoperturaAutomatica: Portata begins at the
        /// per-sprinkler flow and is then rescaled, and Gittata may be cut down to the distance
        /// from the border.
        /// </summary>
        public class Irrigatore
        {
            public point3D Posizione { get; set; }
            public double Portata { get; set; }
            public double Gittata { get; set; }
            public int Angolo { get; set; } // in gradi: 360, 180, 90

            public Irrigatore(point3D pos, double portata, double gittata, int angolo)
            {
                Posizione = pos;
                Portata = portata;
                Gittata = gittata;
                Angolo = angolo;
            }
        }

        /// <summary>
        /// Describes one pipe with no branches: Vertici is the ordered path of tree nodes, and
        /// Irrigatori holds the sprinkler points lying within tolerance of that path.
        /// </summary>
        public class Condotta
        {
            public List<point3D> Vertici { get; set; } = new List<point3D>();
            public List<point3D> Irrigatori { get; set; } = new List<point3D>();
        }


        /// <summary>
        /// Filled by init with the component's territory object at index 1; getRif falls back to a
        /// default reference while it is null.
        /// </summary>
        csiTerritorio territorio = null;
		/// <summary>
		/// Does not call init, so territorio stays null and coords is not loaded until init runs.
		/// </summary>
		public csiAreaIrrigua(csiComponent component): base(component)
		{
		}
		/// <summary>
		/// Calls init, so the outline, the territory and the sector list are loaded straight away.
		/// </summary>
		public csiAreaIrrigua(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiAreaIrrigua(csiComponent component, int index, bool bInit) : base(component, index)
		{
			init();
		}
        /// <summary>
        /// An empty Nome gives an empty string. When Nome equals ID, "Area " is put in front. The
        /// "#.##" format shows 12.345 as "12.35" and a surface of 0 as nothing, for example "Area
        /// A1()".
        /// </summary>
        public override String ToString()
        {
            if (Nome.Equals("")) return "";
            else if (Nome.Equals(ID)) return "Area "+ Nome + "(" + getSuperficie().ToString("#.##") + ")";
            else return Nome + "(" + getSuperficie().ToString("#.##") + ")";
        }
        /// <summary>
        /// base.init runs first so the component and the variables are ready before the territory
        /// and the outline are read. This object is then registered as the component's default, and
        /// the shared sector list is refreshed.
        /// </summary>
        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)this.component.getObject(csiConstants.CSI_TERRITORIO, 1);
            coords = loadCoords(0);
            component.setDefaultObject(this);

            _ListofSettori = component.fillStringList(_ListofSettori, 669, "Nome", true);
        }
        /// <summary>
        /// Copies the values of the object the component returns for this type, then sets a fresh
        /// name from getNextName, so the copied Nome is overwritten.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(this.component.getObject(this.csiType()));
            Nome = this.component.getNextName(this.csiType(), "");

        }
        public override string objectName()
        {
            return "AreaIrrigua";
        }
        public override string objectListName()
        {
            return "Aree Irrigue";
        }
        public override int csiType()
        {
			return csiConstants.CSI_AREA_IRRIGUA;
		}
		public override int csiParent()
		{
			return csiConstants.CSI_TERRITORIO;
		}

		/// <summary>
		/// Mode -1 gives "USER", mode 0 gives the DWG block in the component's block folder, and
		/// any other mode gives an empty string.
		/// </summary>
		public override string getBlockRef(int mode)
		{
            if (mode == -1) return "USER";
            else if (mode == 0) return this.component.getBlocksPath()+"area_esterna.dwg";
            else return "";
        }
        public override int getIcon(int mode)
        {
			return (int)csiIconsObj.icoAreaIrrigua;
        }
        public override string getName()
        {
            return "Area " + Nome;
        }
        /// <summary>
        /// Returns the stored SupArea rather than measuring the outline; the value is measured
        /// again only by setLocation in draw mode 0 or through the editor that calls
        /// calc("superficie").
        /// </summary>
        public override double getSuperficie()
        {
            return SupArea;
        }
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta")) return "areale";
            else return "";
        }

        /// <summary>
        /// For example, Nome "Prato" with SupArea 125.5 gives "AreaIrrigua Prato (125.5mq)".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            String str = "";
            
            str += this.objectName()+" "+Nome + " ("+SupArea.ToString("0.##") + "mq)";
            return str;
        }
        public override csiRifInfo getRif()
        {
            if (territorio != null) return territorio.getChildRif();
            else return new csiRifInfo(0, 0, 0, 1, 0);
        }
        /// <summary>
        /// Falls back to the same default reference as the overload without coordinates when there
        /// is no territory.
        /// </summary>
        public override csiRifInfo getRif(double x, double y)
        {
            if (territorio != null) return territorio.getChildRif(x, y);
            else return new csiRifInfo(0, 0, 0, 1, 0);
        }
        /// <summary>
        /// Adds no checks of its own: a base failure is returned unchanged, and otherwise the
        /// result is true.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck ck = base.getCheck(mode);
            if (!ck.bResult) return ck;

            return csiCheck.getTrue();
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiAreaIrrigua Cell = (csiAreaIrrigua)csiObj;

        }
        /// <summary>
        /// Only draw mode 0 offers a way to create the object, from polylines; other modes get
        /// null.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == 0) return new string[] { "Crea da polilinee" };
            else return null;
        }

        /// <summary>
        /// Stored under "Settore"; when no valid value is stored, the getter falls back to the
        /// first entry of the shared sector list.
        /// </summary>
        [Description("Settore irriguo di appartenenza"),
            Category("A) Generale"),
            Position(-1, 1, 0),
            TypeConverter(typeof(csiAreaIrrigua.objStringConverter))]
        public string Settore
        {
            get { return this.getCheckString("Settore", _ListofSettori[0]); }
            set { this.setVar("Settore", value); }

        }
 
        /// <summary>
        /// A plain stored value: it can be typed freely, and the editor button measures it from the
        /// drawn outline through calc("superficie").
        /// </summary>
        [SdM(uSdM.mq, uSdM.ftsq),
           Editor(typeof(selbeZa.edsCalcObjectEditor), typeof(UITypeEditor)),
           DisplayName("Superficie"),
           Description("Superficie  dell'area. Può essere impostata a piacere, ma se si usa il pulsante a destra si calcola la superficie immessa graficamente"),
           Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupArea
        {
            get
            {
                double sp = this.getVarD("SupArea");
                return sp;
            }
            set { setVar("SupArea", value); }
        }

        [Description("Tipologia di vegetazione"),
            Category("A) Generale"),
            TypeConverter(typeof(csiAreaIrrigua.objStringConverter))]
        public string Vegetazione
        { get { return getCheckString("Vegetazione", _ListofTipologiaVegetazione[0]); } set { setVar("Vegetazione", value); } }

        [Description("Tipologia di vegetazione"),
            Category("A) Generale"),
            TypeConverter(typeof(csiAreaIrrigua.objStringConverter))]
        public string Suolo
        { get { return getCheckString("Suolo", _ListofTipologiaSuolo[0]); } set { setVar("Suolo", value); } }

        /// <summary>
        /// Daily requirement in mm per day; recalc multiplies it by the surface to get Volume, and
        /// the editor button asks calc for it.
        /// </summary>
        [SdM(uSdM.mm_gg, uSdM.mm_gg),
            Editor(typeof(selbeZa.edsCalcObjectEditor), typeof(UITypeEditor)),
            DisplayName("Fabbisogno"),
            Description("Fabbisogno giornaliero"),
            Category("A) Generale"),
            TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fabbisogno
        {
            get { return this.getVarD("Fabbisogno"); }
            set { this.setVar("Fabbisogno", value); }
        }

        [SdM(uSdM.min, uSdM.min),
            Description("Durata di adacquamento"),
            Category("A) Generale")]
        public double Durata
        {
            get { return this.getVarD("Durata"); }
            set { this.setVar("Durata", value); }
        }
        [SdM(uSdM.m, uSdM.m),
            Description("Gittata media degli irrigatori"),
            Category("A) Generale")]
        public double Gittata
        {
            get { return this.getVarD("Gittata"); }
            set { this.setVar("Gittata", value); }
        }
        /// <summary>
        /// Volume, NumIrrigatori and Qmin have no setters: only recalc writes them, through setVar.
        /// </summary>
        [SdM(uSdM.litri, uSdM.litri),
            Description("Volume necessario giornaliero"),
            Category("A) Generale"),
            TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get { return this.getVarD("Volume"); }
        }
        [DisplayName("Numero minimo di irrigatori"),
            Description("Numero di irrigatori minimo"),
            Category("A) Generale")]
        public int NumIrrigatori
        {
            get { return this.getVarI("NumIrrigatori"); }
        }
        [SdM(uSdM.litri_min, uSdM.litri_min),
            DisplayName("Portata minima"),
            Description("Portata minima"),
            Category("A) Generale"),
            TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmin
        {
            get { return this.getVarD("Qmin"); }
        }


        /// <summary>
        /// Appends two commands to those of the base class, using their titles as dictionary keys;
        /// Dictionary.Add throws if the base already holds a command with the same title. The first
        /// command is numbered after the base commands and sent to this object, and ExecuteAction
        /// matches it through its key. The second carries the action req_csiCreateVirtualLoop,
        /// which ExecuteAction handles by reading an "x;y" point from param3.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dactCommands = base.getCommands();

            csiActionCommand ac = null;
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = dactCommands.Count + 1;
            ac.ot_type = csiType();
            ac.icon = (int)csiIconsObj.icoIrrigatore;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.title = "Crea irrigatori";
            dactCommands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = csiCommandNames.cmdZoomFinestra;
            ac.cmd_cad = 4;
            ac.action = csiRequestMng.req_csiCreateVirtualLoop;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = (int)csiIconsCommands.icoPrintAll;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.title = "Crea condotte erogatrici";
            dactCommands.Add(ac.title, ac);

            return dactCommands;
        }
        /// <summary>
        /// For command 1 in data-table mode, fixes which columns are shown; every other command is
        /// returned unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == csiCurrentStatus.env_datatable) ac.columns = "Nome;Settore;SupArea;Volume;Durata;Qmin";
            }
            return ac;
        }
        /// <summary>
        /// The order matters: Volume is stored first because Qmin is computed from it. Volume uses
        /// the efficiency as resolved, so with Fabbisogno 2, SupArea 200 and efficiency 80 it is
        /// 320 L, and an unresolved efficiency of 0 gives 0. The substitute value of 80 further
        /// down applies only to Qmin. The method always returns false.
        /// </summary>
        public override bool recalc(string name)
        {
            setVar("Volume",Fabbisogno * SupArea * csiParser.resolveD(component, "ImpiantoIrriguo.Efficienza")/100.0);

            double gittataRif = 0.75; // solo per i calcoli del fabbisogno di irrigatori
            // Each sprinkler is counted as covering 75 percent of its full circle. With Gittata 6
            // that is about 84.8 m², so 200 m² needs ceil(2.36) = 3. A Gittata of zero gives a count of zero.
            double areaCopertaDaUnIrrigatore = Math.PI * Math.Pow(Gittata, 2) * gittataRif;
            setVar("NumIrrigatori", areaCopertaDaUnIrrigatore > 0 ? (int)Math.Ceiling(SupArea / areaCopertaDaUnIrrigatore) : 0);

            double efficienza = csiParser.resolveD(component, "ImpiantoIrriguo.Efficienza");
            if (efficienza == 0) efficienza = 80;
            // Litres per minute. For example, 400 L over 20 minutes at 80 percent gives 25 L/min.
            // A Durata of zero gives zero.
            setVar("Qmin", Durata > 0 ? Volume/ Durata/ (efficienza / 100.0) : 0);

            return false;
        }

        /// <summary>
        /// "superficie" reloads the outline and measures it only when it has at least three points;
        /// otherwise, like any name other than "Fabbisogno", the value passed in is returned
        /// unchanged. "Fabbisogno" returns getFabbisogno.
        /// </summary>
        public override double calc(object sender, String varname, double value)
        {
            if (varname.Equals("superficie"))
            {
                coords = loadCoords(0);
                if (coords != null && coords.Length >= 3) return csiRappresentazioneArea.getSuperficie(coords, 0.01);
            }
            else if (varname.Equals("Fabbisogno")) 
            {
                return getFabbisogno();
            }
            return value;
        }

        /// <summary>
        /// XLog and YLog are added and then removed again, and List.Remove deletes only the first
        /// match, so they stay hidden only when the base list already contained them.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> plist = new List<string>(base.getHideProperties());
            plist.AddRange(new string[]
            {"Tipologia","Costo","Tags","TipoElemento","Disabilitato","XLog","YLog","ZLog","X","Y","Z","CoordinateLog","rotZ","Piano"});
            plist.Remove("XLog");
            plist.Remove("YLog");

            return plist.ToArray();
        }
        public override String find(object sender, String varname, String value)
        {
            return base.find(sender, varname, value);
        }
        /// <summary>
        /// GIS is used only when the application flag for this extension is on and the component
        /// can be georeferenced.
        /// </summary>
        public override bool isGis() 
        { 
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(this.component); 
        }
        public override void updateObjByGIS() // aggiorna l'oggetto secondo le coordinate acquisite da GIS
        {
            csiGeoreferenziazione.updateObjByGIS((csiComponent)this.component, this, coords);
        }
        public override void updateObjByCAD() // aggiorna l'oggetto secondo le coordinate acquisite da CAD
        {
            csiGeoreferenziazione.updateObjByCAD(this.component, this, coords);
        }
        /// <summary>
        /// When the base accepts the new location in draw mode 0, SupArea is measured again from
        /// the new outline; in other modes the stored surface is kept.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index = -1)
        {
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                if (mode.drawmode == 0) SupArea = calc(this, "superficie", 0);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sets the drawing style to the object name "AreaIrrigua" before the graphic is created.
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            setVar("Stile", objectName());
        }

        double getFabbisogno()
        {
            return 2;
        }

        void makeIrrigatori(IEdsCADView view)
        {
            List<point3D> coords = new List<point3D>(loadCoords(0) ?? new point3D[0]);
            
            double gitt = 6;
            String input = csiActionCommand.getInputNumber(this.component, this, "Gittata di riferimento", "[2;10]", gitt.ToString(),300);
            if (input == "") return;
            gitt = Convert.ToDouble(input);

            List<Irrigatore> irrigatori = CoperturaAutomatica(coords, Qmin, 2, gitt, 20);
            if (irrigatori != null && irrigatori.Count > 0)
            {
                foreach (var irr in irrigatori)
                {
                    csiIrrigatore ogg = csiIrrigatore.add(this.component, new point3D(irr.Posizione.x, irr.Posizione.y), irr.Gittata);
                    if (ogg != null)
                    {
                        ogg.TipoAngolo = irr.Angolo.ToString();
                        ogg.Qmin = irr.Portata;
                        
                        ogg.draw(view.getCsiDrawMode());
                    }
                }
            }

        }
       
        /// <summary>
        /// Keeps only the sprinklers whose first point lies inside this area's outline and joins
        /// them to the given origin point. Each resulting pipe becomes a csiCondottaIrrigua named
        /// by getNextName. The sprinklers found on the pipe within 0.1 are linked to it before the
        /// pipe is drawn.
        /// </summary>
        public void makeCondotteErogatrici(IEdsCADView view, point3D point)
        {
            point3D[] conI = loadCoords(0);
            csiObject [] irri = component.getObjects((int)csiConstants.CSI_IRRIGATORE);
            List<point3D> irrigatori = new List<point3D>();
            if (irri != null && irri.Length > 0)
            {
                foreach(var ir in irri) if (geometry.isPointInArea(conI, ir.getX(0), ir.getY(0))) irrigatori.Add(new point3D(ir.getX(0), ir.getY(0)));
            }

            if (irrigatori.Count > 0)
            {
                List<Condotta> lines = CreaCondotteSenzaBiforcazioni(irrigatori, point);
                if (lines != null && lines.Count > 0)
                {
                    foreach (var line in lines)
                    {
                        csiCondottaIrrigua ogg = csiCondottaIrrigua.add(this.component, component.getNextName(295, ""), line.Vertici.ToArray());
                        if(ogg!=null)
                        {
                            // A pipe with no sprinkler within tolerance is made a secondary pipe.
                            // Otherwise it is a pipe with point sprinklers.
                            ogg.Tipo = line.Irrigatori.Count > 0 ? "con irrigatori puntuali":"secondaria";
                            ogg.Stile = line.Irrigatori.Count > 0 ? "CondottaIrrPuntuali" : "CondottaSecondaria";
                            foreach (point3D p in line.Irrigatori)
                            {
                                csiIrrigatore irr = csiIrrigatore.find(component, p,0.1);
                                if (irr != null) csiIrrigatore.add(this.component, irr, ogg);
                            }

                            ogg.draw(view.getCsiDrawMode());
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns an empty list for fewer than three points. Otherwise it walks a grid over the
        /// bounding box, starting Girr in from the lower corner and stepping Girr·(1−PercSovr/100).
        /// With Girr 6 and 20 percent the step is 4.8, so x runs minX+6, +10.8, +15.6 and so on
        /// while below maxX, and a box no wider or taller than Girr gets no points. The 3 m spacing
        /// check matters only when the step drops below Girr/2, that is above 50 percent overlap.
        /// </summary>
        public static List<Irrigatore> CoperturaAutomatica( List<point3D> coords, double Qmin, double Qirr, double Girr, double PercSovr)
        {
            List<Irrigatore> irrigatori = new List<Irrigatore>();

            if (coords == null || coords.Count < 3) return irrigatori;

            double minX = coords.Min(p => p.x);
            double maxX = coords.Max(p => p.x);
            double minY = coords.Min(p => p.y);
            double maxY = coords.Max(p => p.y);

            // Passo teorico di copertura con sovrapposizione
            double passo = Girr * (1 - PercSovr / 100.0);

            // Distanza minima da vicini per evitare sovrapposizioni
            double distanzaMinima = Girr * 0.5;

            // Griglia teorica
            for (double x = minX + Girr; x < maxX; x += passo)
            {
                for (double y = minY + Girr; y < maxY ; y += passo)
                {
                    var punto = new point3D(x, y);

                    if (PuntoDentroPoligono(punto, coords))
                    {
                        // Controllo distanza minima da altri irrigatori
                        bool tropppoVicino = irrigatori.Any(i => Distanza(i.Posizione, punto) < distanzaMinima);
                        if (tropppoVicino) continue;

                        // Verifica distanza dal bordo del poligono
                        double distDalBordo = DistanzaDaBordo(punto, coords);
                        // Near the border the range shrinks to the distance from it. With Girr 6,
                        // a point 4 m from the border gets range 4 and a 180° angle, and a point
                        // under 2.4 m gets 90°.
                        double gittataRidotta = Math.Min(Girr, distDalBordo);

                        // Determina angolo solo se irrigatore è vicino al bordo
                        int angolo = 360;
                        if (distDalBordo < Girr * 0.8) angolo = 180;
                        if (distDalBordo < Girr * 0.4) angolo = 90;

                        irrigatori.Add(new Irrigatore(punto, Qirr, gittataRidotta, angolo));
                    }
                }
            }

            // Calcolo portata totale e riscalatura se serve
            double portataTotale = irrigatori.Sum(i => i.Portata);
            // Every sprinkler starts at Qirr and is scaled by Qmin divided by the total, so the
            // flows add up to Qmin whatever Qirr is. For example, 5 sprinklers with Qmin 25 get 5
            // each.
            if (portataTotale > 0)
            {
                double fattore = Qmin / portataTotale;
                foreach (var irr in irrigatori)
                    irr.Portata *= fattore;
            }

            return irrigatori;
        }
        /// <summary>
        /// Ray casting: each edge crossed by a horizontal ray running right from p flips the
        /// result. j starts at the last vertex, so the closing edge is counted. The division runs
        /// only when the two y values differ, and points lying exactly on an edge can fall either
        /// way.
        /// </summary>
        private static bool PuntoDentroPoligono(point3D p, List<point3D> poligono)
        {
            // Ray casting method
            bool dentro = false;
            int count = poligono.Count;
            for (int i = 0, j = count - 1; i < count; j = i++)
            {
                if (((poligono[i].y > p.y) != (poligono[j].y > p.y)) &&
                    (p.x < (poligono[j].x - poligono[i].x) * (p.y - poligono[i].y) / (poligono[j].y - poligono[i].y) + poligono[i].x))
                    dentro = !dentro;
            }

            return dentro;
        }
        /// <summary>
        /// Distance in the plane only; z is ignored.
        /// </summary>
        private static double Distanza(point3D a, point3D b) =>
            Math.Sqrt(Math.Pow(a.x - b.x, 2) + Math.Pow(a.y - b.y, 2));
        /// <summary>
        /// Shortest distance to any edge, the closing edge from the last vertex back to the first
        /// included through the modulo.
        /// </summary>
        private static double DistanzaDaBordo(point3D p, List<point3D> poligono)
        {
            double minDist = double.MaxValue;
            for (int i = 0; i < poligono.Count; i++)
            {
                point3D a = poligono[i];
                point3D b = poligono[(i + 1) % poligono.Count];

                double dist = DistanzaPuntoSegmento(p, a, b);
                if (dist < minDist) minDist = dist;
            }
            return minDist;
        }

        /// <summary>
        /// Node 0 is the origin, followed by the sprinklers. Prim's algorithm builds a minimum
        /// spanning tree over all pairs in O(n²). Nodes whose degree is not 2 are ends or branch
        /// points. Each chain is walked from such a node through degree-2 nodes until it reaches
        /// another one. For example, if O links to A and A links to B and C, A has degree 3 and the
        /// pipes are O-A, A-B and A-C.
        /// </summary>
        public static List<Condotta> CreaCondotteSenzaBiforcazioni(List<point3D> irrigatori, point3D origine, double tolleranza = 0.3)
        {
            List<Condotta> condotte = new List<Condotta>();
            if (irrigatori == null || irrigatori.Count == 0) return condotte;

            // Nodi: origine + irrigatori
            var nodi = new List<point3D> { origine };
            nodi.AddRange(irrigatori);

            int n = nodi.Count;

            // Prim (MST) su grafo completo
            bool[] visitato = new bool[n];
            double[] distMin = new double[n];
            int[] parent = new int[n];

            for (int i = 0; i < n; i++)
            {
                distMin[i] = double.MaxValue;
                parent[i] = -1;
            }

            distMin[0] = 0; // partiamo da origine

            for (int count = 0; count < n; count++)
            {
                // trova nodo non visitato con distanza minima
                double minDist = double.MaxValue;
                int u = -1;
                for (int i = 0; i < n; i++)
                {
                    if (!visitato[i] && distMin[i] < minDist)
                    {
                        minDist = distMin[i];
                        u = i;
                    }
                }

                // With finite distances every node is reached, so -1 only stops the loop if no
                // remaining node has a distance below MaxValue.
                if (u == -1) break;
                visitato[u] = true;

                // aggiorna distanze
                for (int v = 0; v < n; v++)
                {
                    if (!visitato[v])
                    {
                        double d = nodi[u].Distanza(nodi[v]);
                        if (d < distMin[v])
                        {
                            distMin[v] = d;
                            parent[v] = u;
                        }
                    }
                }
            }

            // Costruisci grafo MST come lista di adiacenza
            var graph = new List<int>[n];
            for (int i = 0; i < n; i++) graph[i] = new List<int>();

            // Every node except the origin has one parent, so the tree has n−1 edges, each stored
            // in both directions.
            for (int i = 1; i < n; i++)
            {
                int p = parent[i];
                if (p >= 0)
                {
                    graph[p].Add(i);
                    graph[i].Add(p);
                }
            }

            // Trova linee senza biforcazioni: segmenti tra nodi con grado != 2
            bool[] isNodoNonContinuo = new bool[n];
            for (int i = 0; i < n; i++)
                isNodoNonContinuo[i] = graph[i].Count != 2; // biforcazione o estremo

            // Each edge is stored in both orientations, so a chain started from one end is not
            // traced again from its other end.
            var usati = new HashSet<(int, int)>(); // segmenti già usati

            // A tree with at least two nodes has leaves, so there is always a start node, and
            // every walk ends because a tree has no cycles.
            for (int i = 0; i < n; i++)
            {
                if (!isNodoNonContinuo[i]) continue; // inizia solo da nodi "importanti"

                foreach (int neighbor in graph[i])
                {
                    if (usati.Contains((i, neighbor)) || usati.Contains((neighbor, i))) continue;

                    // Traccia linea continua
                    var path = new List<int> { i };
                    int prev = i;
                    int curr = neighbor;
                    usati.Add((i, neighbor));
                    usati.Add((neighbor, i));

                    while (true)
                    {
                        path.Add(curr);
                        if (isNodoNonContinuo[curr]) break; // fermiamo a biforcazione o estremo

                        // prossimo nodo continuo
                        int next = graph[curr].First(v => v != prev);
                        if (!usati.Contains((curr, next)))
                        {
                            usati.Add((curr, next));
                            usati.Add((next, curr));
                        }
                        prev = curr;
                        curr = next;
                    }

                    // Crea condotta
                    var condotta = new Condotta();
                    foreach (int idx in path) condotta.Vertici.Add(nodi[idx]);

                    // aggiungi irrigatori su questa linea
                    foreach (var irr in irrigatori)
                    {
                        if (DistanzaPuntoPolilinea(irr, condotta.Vertici) < tolleranza)
                            condotta.Irrigatori.Add(irr);
                    }

                    condotte.Add(condotta);
                }
            }

            return condotte;
        }
        /// <summary>
        /// Takes the minimum over consecutive segments; a polyline with fewer than two vertices
        /// returns double.MaxValue.
        /// </summary>
        private static double DistanzaPuntoPolilinea(point3D p, List<point3D> poly)
        {
            double minDist = double.MaxValue;
            for (int i = 0; i < poly.Count - 1; i++)
            {
                double d = DistanzaPuntoSegmento(p, poly[i], poly[i + 1]);
                if (d < minDist) minDist = d;
            }
            return minDist;
        }
        /// <summary>
        /// Projects p onto the segment and clamps t to [0,1], so points beyond an end measure to
        /// that end. For example, a=(0,0), b=(10,0), p=(12,3) gives t=1.2, clamped to 1, and a
        /// distance of √13 ≈ 3.61. A zero-length segment measures to a.
        /// </summary>
        private static double DistanzaPuntoSegmento(point3D p, point3D a, point3D b)
        {
            double dx = b.x - a.x;
            double dy = b.y - a.y;

            if (dx == 0 && dy == 0)
                return p.Distanza(a);

            double t = ((p.x - a.x) * dx + (p.y - a.y) * dy) / (dx * dx + dy * dy);
            t = Math.Max(0, Math.Min(1, t));

            double nx = a.x + t * dx;
            double ny = a.y + t * dy;

            return Math.Sqrt(Math.Pow(p.x - nx, 2) + Math.Pow(p.y - ny, 2));
        }

        /// <summary>
        /// The update command recalculates and returns true without calling the base. Otherwise
        /// "Crea irrigatori" is matched by command key and the virtual-loop action by action
        /// number; for the latter param3 must split into exactly two parts, read as x and y in the
        /// current culture. Both of these, and any other action, then reach the base
        /// implementation, whose result is returned.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            string key = this.component.getCommandKey(getCommands(), action);
           
            if (action == csiCommandNames.cmdAggiorna) { recalc("@update"); return true; }
            else
            {
                if( key == "Crea irrigatori" )
                {
                    IEdsCADView view = sender as IEdsCADView;
                    this.makeIrrigatori(view);
                }
                else if( action == csiRequestMng.req_csiCreateVirtualLoop )
                {
                    IEdsCADView view = sender as IEdsCADView;
                    string[] coords = param3.Split(new char[] { ';' });
                    if (coords != null && coords.Length == 2) makeCondotteErogatrici(view, new point3D(Convert.ToDouble(coords[0]), Convert.ToDouble(coords[1])));
                    
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }

}
