/*
 * Models a building floor (type 400) kept in the component's object store: it holds elevations,
 * heights and an outline as row variables, tells the host's property grid, lists and CAD views how
 * to show it, and draws the elements placed on it. Elevations follow one of two schemes chosen by
 * the model extension. Under edi and edimur they are level names or numbers that getQuotaInferiore
 * and getQuotaSuperiore resolve; under other extensions they come from quota_pc, h and hSolaio.
 * The static edificio and _ListofEdifici are shared by every instance, and init, getBounds and
 * loadExternalData refresh them. getCommands builds commands keyed by title, ExecuteAction matches
 * them back by that title, and several of them act on the static selection group held by
 * csiImpianto.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.IO;
using System.Data;
using Newtonsoft.Json;


namespace selbeZa
{
    public class csiPiano : csiFacilityPart, ICsiPolyline
    {
        /// <summary>
        /// Property-grid category labels; the leading letters set the group order when the grid
        /// sorts categories alphabetically.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catPosizione = "B) Posizione";
        const string catGeometria = "C) Geometria";
        const string catCalcolo = "K) Calcolo";
        const string catStatistiche = "S) Statistiche";
        /// <summary>
        /// Shared by all floors: the building used for defaults, the base point and the outline
        /// fallback. init sets it only while it is null, taking building index 1; getBounds and
        /// loadExternalData overwrite it on each call.
        /// </summary>
        public static csiEdificio edificio;
        /// <summary>
        /// Building names offered as the choices of the Edificio property; every init refills it
        /// from type 408, and objStringConverter reads it.
        /// </summary>
        static string[] _ListofEdifici;
        /// <summary>
        /// Set by draw when the view's drawing object is itself a floor; drawContainer then draws
        /// references, and drawChildreen keeps only products lying in this floor.
        /// </summary>
        bool bDrawAsSame = false;

        /// <summary>
        /// Passes index 0 and does not call init, so the static building cache and name list are
        /// not refreshed by this constructor.
        /// </summary>
        public csiPiano(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Calls init after the base constructor, so the building cache and the Edificio choices
        /// are ready before properties are read.
        /// </summary>
        public csiPiano(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Any initialisation is left to the base constructor through bInit; init is not called
        /// here.
        /// </summary>
        public csiPiano(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
        }

        /// <summary>
        /// The building is looked up only while the static cache is empty, so later floors reuse
        /// the first building found; the name list is rebuilt on every call.
        /// </summary>
        public override void init()
        {
            base.init();
            if (edificio == null) edificio = (csiEdificio)component.getObject(408, 1);
            _ListofEdifici = component.fillStringList(_ListofEdifici, 408, "Nome", true);
        }

        /// <summary>
        /// Fills a new floor from the last floor the query returns, or marks it as the ground floor
        /// when there is none. Worked example: with the defaults h 2.7 and hSolaio 0.3 and a
        /// previous floor at quota_pc 0, the new floor gets quota_pc 3.0. The sum uses this floor's
        /// freshly set heights, not the previous floor's.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            h = 2.7;
            hSolaio = 0.3;
            Nome = component.getNextName(csiType(), "P");
            // When a building is cached, the unfiltered query is replaced by one limited to that
            // building. Single quotes in the name are doubled so the filter string stays well
            // formed, so A'1 becomes A''1.
            csiObject[] objs = component.getObjectsFS(csiType(), "", getCampoQuotaRiferimento(component));
            if (edificio != null) objs = component.getObjectsFS(csiType(), "Edificio='" + (edificio.Nome ?? "").Replace("'", "''") + "'", getCampoQuotaRiferimento(component));
            if (objs != null && objs.Length > 0)
            {
                //Imposta i valori di default sulla base dell'ultimo elemento
                //quota_pc aumenta di 1 piano
                csiPiano obj = (csiPiano)objs[objs.Length - 1];
                quota_pc = obj.quota_pc + h + hSolaio;
                // The previous floor's upper elevation becomes this floor's lower one. The new
                // upper one is that elevation plus the previous floor's internal height, written
                // as text because the property is a string that may also hold a level name.
                quota_inferiore = obj.quota_superiore;
                quota_superiore = (getQuotaInferiore() + obj.getAltezzaInterna()).ToString();
                // The outline text is copied as well, so a new floor starts with the same shape as
                // the previous floor.
                setVar("Coordinate", obj.getVarS("Coordinate"));
            }
            else
            {
                //Altimenti è il primo piano
                Nome = "PT";
                Descrizione = "Piano terra";
            }
            // Visibility flags depend on the extension: meteor floors show only external elements,
            // while firestop and idrosan floors show both kinds.
            if (getExt().Equals("meteor"))
            {
                bInterno = false;
                bEsterno = true;
            }
            if (getExt().Equals("firestop") || getExt().Equals("idrosan"))
            {
                bInterno = true;
                bEsterno = true;
            }
        }
        public override string objectName() { return "Piano"; }
        public override string objectListName() { return "Piani"; }
        /// <summary>
        /// Type numbers used across this class: 400 for floors, 408 for buildings (the parent), 407
        /// for the csiVano records read by childrenToJson and copyElements, and 667 for the
        /// csiLivello levels resolved by the elevation getters.
        /// </summary>
        public override int csiType() { return 400; }
        public override int csiParent() { return 408; }
        public override string[] csiParentRelation() { return new string[] { "Edificio", "Nome" }; }
        public override int getIcon(int mode) { return 129; }
        public override string getName()
        {
            return Nome;
        }
        /// <summary>
        /// Starts from the base list and hides the fields never edited here, then unhides or adds
        /// fields per extension. The two elevation schemes exclude each other: edi and edimur hide
        /// quota_pc, h and hSolaio and show quota_inferiore and quota_superiore, while every other
        /// extension does the opposite.
        /// </summary>
        public override string[] getHideProperties()
        {
            string ext = getExt();
            List<string> hp = new List<string>(base.getHideProperties());
            hp.AddRange(new string[] { "X", "Y", "Z", "Tipologia", "Stile", "NumVani", "SupVani", "IsolanteTermico",  "rotZ", "bCopertura", "bEsterno", "bInterno"});
            // The calculation results Xg to Ts stay visible only under edimur.
            if (!ext.Equals("edimur")) hp.AddRange(new string[] { "Xg", "Yg", "Xr", "Yr", "Ws", "Fs", "Ts"});
            if (!ext.Equals("stima") && !ext.Equals("condo")) hp.Add("Edificio");
            if (ext.Equals("meteor"))
            {
                hp.Remove("bInterno");
                hp.Remove("bEsterno");
                hp.Remove("bCopertura");
            }
            // For these extensions the interior and exterior flags become editable again.
            if (ExtStrings.existsString(ext, "firestop;idrosan;thermo;gasflux;camini"))
            {
                hp.Remove("bInterno");
                hp.Remove("bEsterno");
            }
            // hFondazione is shown only on the floor that isPianoFondazione picks, which is the
            // first record of the reference-field query.
            if (!isPianoFondazione()) hp.Add("hFondazione");
            if (ext == "edimur" || ext =="edi") hp.AddRange(new string[] { "quota_pc", "h", "hSolaio" });
            else hp.AddRange(new string[] { "quota_inferiore", "quota_superiore" });
            return hp.ToArray();
        }
        public override bool includiInTavola() { return true; }
        /// <summary>
        /// For plan and 3D modes, returns Modello plus the edimur check modes. A list holding only
        /// Modello is turned into null, so other extensions get no view-mode choice. The names
        /// listed here are matched by drawChildreen and drawEdiMur.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            if (drawmode == 0 || drawmode == 1)
            {
                List<string> l = new List<string>();
                l.Add("Modello");
                if (getExt() == "edimur")
                {
                    l.Add("Geometria setti");
                    l.Add("Verifiche nel piano");
                    l.Add("Verifiche fuori piano");
                    l.Add("Verifiche deformazioni");
                    l.Add("Verifiche locali");
                    l.Add("Verifiche terreno");
                }
                if (l.Count > 1) return l;
                else return null;
            }
            else return null;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string str = Nome;
            return str;
        }
        /// <summary>
        /// Picker used by the property editors. IsolanteTermico chooses a type 208 record in the
        /// thermal insulation category. The two elevation fields choose a level (type 667) and
        /// store its Nome, which getQuotaInferiore and getQuotaSuperiore later resolve. A cancelled
        /// picker returns an empty string.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("IsolanteTermico"))
            {
                csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "Categoria='Materiali.isolanti.termici'", true);
                if (t != null) return t.Nome;
                else return "";
            }
            else if (varname.Equals("quota_inferiore") || varname.Equals("quota_superiore"))
            {
                csiObject o = csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 667, "", true);
                if (o != null)
                {
                    return o.getVarS("Nome");
                }
                else return "";
            }
            else return base.find(sender, varname, value);
        }
        /// <summary>
        /// After the base copy, carries over the heights and the building. A floor whose building
        /// reads as (non assegnato) is attached to the first building whenever at least one exists.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiPiano obj = (csiPiano)csiObj;
            h = obj.h;
            hSolaio = obj.hSolaio;
            Edificio = obj.Edificio;
            if (Edificio.Equals("(non assegnato)") && component.getDataCount(408) > 0)
            {
                csiObject o = component.getObject(408, 1);
                if (o != null) Edificio = o.getName();
            }
        }
        /// <summary>
        /// Duplicate names are rejected only on insert, while an empty name is rejected in every
        /// mode. Other records find floors by Nome, as the Piano queries in this class do.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
            {
                return csiCheck.getFalse("Nome già esistente");
            }
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }
        /// <summary>
        /// Nests the csiVano records whose Piano equals this floor's name under the key Vani.
        /// </summary>
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            strJson = component.childrenToJson(strJson, "Vani", 407, "Piano", Nome);
            return strJson;
        }
        /// <summary>
        /// The only new-object query offered; newGraphObject handles it.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            return new string[] { "Definisci sagoma" };
        }
        /// <summary>
        /// Reference for children: the first outline vertex with z 0, shifted by X, Y and the lower
        /// elevation in 3D mode (drawmode 1). Without an outline, the reference sits at the origin
        /// at the lower elevation. Example: first vertex (2,3), X = Y = 0 and lower elevation 3.0
        /// give (2,3,3.0) in 3D and (2,3,0) in plan.
        /// </summary>
        public override csiRifInfo getChildRif(csiDrawMode mode)
        {
            if (coords == null) coords = loadCoords(mode.drawmode);
            if (coords != null)
            {
                csiRifInfo rifchild = new csiRifInfo(coords[0].x, coords[0].y, 0, 1, 0);
                if (mode.drawmode == 1)
                {
                    rifchild.x += X;
                    rifchild.y += Y;
                    rifchild.z += getQuotaInferiore();
                }
                return rifchild;
            }
            else
                return new csiRifInfo(0, 0, getQuotaInferiore(), 1, 0);
        }
        /// <summary>
        /// Unlike getChildRif, this reference starts at the origin. The outline is preloaded only
        /// when the viewed object is not a floor, and 3D mode adds X, Y and the lower elevation.
        /// </summary>
        public override csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            csiRifInfo rifchild = new csiRifInfo(0, 0, 0, 1, 0);
            if (!(objView.csiType() == csiType()))
            {
                if (coords == null) coords = loadCoords(mode.drawmode);
            }
            if (mode.drawmode == 1)
            {
                rifchild.x += X;
                rifchild.y += Y;
                rifchild.z += getQuotaInferiore();
            }
            return rifchild;
        }
        /// <summary>
        /// Builds the drawing file name from two parts of the active file name. For floor P1, plan
        /// gives prefix.Piano.P1.dwg and 3D gives prefix.Piano3D.P1.dwg. Other modes use
        /// objectName, which is also Piano.
        /// </summary>
        public override string getViewName(csiDrawMode mode)
        {
            string str = component.getActiveFileName(3) + component.getActiveFileName(2);
            if (mode.drawmode == 0) return str + ".Piano." + getName() + ".dwg";
            else if (mode.drawmode == 1) return str + ".Piano3D." + getName() + ".dwg";
            else return str + "." + objectName() + "." + getName() + ".dwg";
        }
        public override string primaryKey() { return ""; }
        public override string getPropKeyName() { return "ID"; }

        /// <summary>
        /// Definisci sagoma asks the user to pick a CAD polyline and saves it as the plan outline
        /// only if it has at least three points. True is returned for this query even when nothing
        /// is picked, so the caller treats it as handled.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            if (req.query.Equals("Definisci sagoma"))
            {
                string what = "";
                // Richiede la selezione di una polilinea sul CAD
                IEdsCADView v = req.view as IEdsCADView;
                point3D[] po = v.selectObjectPolyline("Seleziona una polilinea", false, out what);
                if (po != null)
                {
                    if (po.Length >= 3) saveCoords(0, po);
                }
                return true;
            }
            return false;
        }
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req,int index)
        {
            return csiRappresentazioneArea.setLocation(this,mode,X, Y, Z,false);
        }
        /// <summary>
        /// The base point is the first outline vertex. Its z adds the floor's lower elevation and,
        /// when a building is found, the building's QuotaPC. Example: QuotaPC 100, lower elevation
        /// 3 and vertex z 0 give z 103.
        /// </summary>
        public override point3D getBasePoint()
        {
            if (edificio == null) edificio = getEdificio();
            if (edificio != null) return new point3D(getX(0), getY(0), edificio.QuotaPC+getQuotaInferiore() + getZ(0));
            else return new point3D(getX(0), getY(0), getQuotaInferiore() + getZ(0));
        }
        /// <summary>
        /// Reads the Coordinate variable as x;y;z triples separated by semicolons. An empty value
        /// falls back to the building outline, or to null when there is no building. Fewer than
        /// nine parts, meaning fewer than three points, give null. Example: 0;0;0;10;0;0;10;5;0
        /// yields (0,0,0), (10,0,0) and (10,5,0).
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            {
                string str = getVarS("Coordinate");
                if (Object.Equals(str, null) || str.Equals(""))
                {
                    if (Object.Equals(edificio, null)) return null;
                    return edificio.loadCoords(drawmode);
                }
                else
                {
                    string[] pos = str.Split(';');
                    if (pos.Length < 9) return null;
                    coords = new point3D[pos.Length / 3];
                    // i walks the first item of each triple and k counts points from 1, so point
                    // k-1 reads items i-1, i and i+1.
                    for (int i = 1, k = 1; i <= pos.Length; i += 3, k++)
                        coords[k - 1] = new point3D(Convert.ToDouble(pos[i - 1]), Convert.ToDouble(pos[i]), Convert.ToDouble(pos[i+1]));
                }
            }
            return coords;
        }
        /// <summary>
        /// Plan-mode reference. A floor with no outline gets a 10 by 10 rectangle that is then
        /// reloaded, so coords[0] can be read afterwards.
        /// </summary>
        public override csiRifInfo getChildRif()
        {
            if (coords == null) coords = loadCoords(0);
            if (coords == null)
            {
                csiRappresentazioneArea.createRectangle(this, 10, 10);
                coords = loadCoords(0);
            }
            return new csiRifInfo(coords[0].x, coords[0].y, getQuotaInferiore(), 1, 0);
        }
        /// <summary>
        /// A new options object with defaults (room fill shown, all units shown) is handed out on
        /// each call; draw applies its values when the view passes it back.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            ViewOption vo = new ViewOption();
            return vo;
        }
        /// <summary>
        /// Plan display options for a floor view. draw copies them into static csiVano settings, so
        /// they apply to every csiVano drawn afterwards.
        /// </summary>
        public class ViewOption
        {
            public bool _VisualizzaRiempimentoVani = true;
            public string _VisualizzaUnità = "";
            public ViewOption() { }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza riempimento vani")]
            [Description("Visualizza il riempimento dei vani")]
            [Category("B) Planimetria")]
            public bool VisualizzaRiempimentoVani { get { return _VisualizzaRiempimentoVani; } set { _VisualizzaRiempimentoVani = value; } }
            /// <summary>
            /// An empty value shows every unit; otherwise unit names are separated by spaces.
            /// </summary>
            [DisplayName("Visualizza unità")]
            [Description("Visualizza solo le unità con il nome indicato\nI nomi vanno indicati separati da spazio\nEs. A1 A2 B1\nSe è vuoto visualizza tutte le unità")]
            [Category("B) Planimetria")]
            public string VisualizzaUnità { get { return _VisualizzaUnità; } set { _VisualizzaUnità = value; } }


        }
        /// <summary>
        /// Reloads the building and the outline, then returns the axis-aligned box as {xMin, yMin,
        /// xMax, yMax}. The ±1e9 start values are replaced by the first point. Example: (0,0),
        /// (10,0) and (10,5) give {0,0,10,5}; no outline gives null.
        /// </summary>
        public override double[] getBounds(csiDrawMode mode)
        {
            edificio = (csiEdificio)component.getObject(408, 1);
            coords = loadCoords(mode.drawmode);
            if (Object.Equals(coords, null)) return null;
            double xMin = 1e9;
            double yMin = 1e9;
            double xMax = -1e9;
            double yMax = -1e9;
            foreach (point3D p in coords)
            {
                if (p.x < xMin) xMin = p.x;
                if (p.x > xMax) xMax = p.x;
                if (p.y < yMin) yMin = p.y;
                if (p.y > yMax) yMax = p.y;
            }
            return new double[] { xMin, yMin, xMax, yMax };
        }
        /// <summary>
        /// Subscribes this floor type to Nome changes of buildings (type 408); onEvent handles
        /// them.
        /// </summary>
        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> l = new List<csiObjectEvent>();
            l.Add(new csiObjectEvent(event_type.changeProperty, csiType(), 408, "Nome"));
            return l;
        }
        /// <summary>
        /// When a building is renamed and its old name matches this floor's Edificio, the floor
        /// takes the new name, so the link to the building survives the rename. The event is
        /// ignored if the building can no longer be fetched.
        /// </summary>
        public override void onEvent(csiObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty && objEvent.ot_type_event == 408 && objEvent.name.Equals("Nome"))
            {
                csiObject o = component.getObject(objEvent.ot_type_event, objEvent.IDChange);
                if (o != null && objEvent.oldValue.Equals(Edificio)) Edificio = objEvent.newValue;
            }
        }
        /// <summary>
        /// Lets the component react to the removal of this floor's csiVano records, then deletes
        /// them and returns the count that removeObjects reports.
        /// </summary>
        public override int onRemoving()
        {
            int n = 0;
            component.onRemoving(407, "Piano", Nome);
            n += component.removeObjects(407, "Piano", Nome);
            return n;
        }
        /// <summary>
        /// Creates a floor from the type 400 template: a new row, then defaults from setDefault
        /// (which already stacks it on the last floor), then overrides. Sentinel values keep the
        /// defaults: empty Nome, quota_pc -1, h 0, hSolaio 0 and null coords. So add(c, "", null,
        /// -1, 0, 0) stores exactly what setDefault produced.
        /// </summary>
        public static csiPiano add(csiComponent component, string Nome, point3D[] coords, double quota_pc, double h, double hSolaio)
        {
            csiPiano obj = (csiPiano)component.getObject(400, 0);
            obj.createDataRow();
            obj.setDefault();
            if (!Nome.Equals("")) obj.Nome = Nome;
            if (quota_pc != -1) obj.quota_pc = quota_pc;
            if (h != 0)obj.h = h;
            if(hSolaio != 0)obj.hSolaio = hSolaio;
            if (coords != null) obj.saveCoords(0, coords);
            component.addNewObject(obj);
            return obj;
        }
        /// <summary>
        /// Level-based variant for edi and edimur: the two elevation strings are always stored,
        /// even when empty, while Nome and coords follow the same sentinels as the other overload.
        /// </summary>
        public static csiPiano add(csiComponent component, string Nome, point3D[] coords, string quota_inferiore, string quota_superiore)
        {
            csiPiano obj = (csiPiano)component.getObject(400, 0);
            obj.createDataRow();
            obj.setDefault();
            if (!Nome.Equals("")) obj.Nome = Nome;
            obj.quota_inferiore = quota_inferiore;
            obj.quota_superiore = quota_superiore;
            if (coords != null) obj.saveCoords(0, coords);
            component.addNewObject(obj);
            return obj;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Piani(file in formato piani)|*.txt";
        }
        /// <summary>
        /// Accepts only names ending in .txt and shows progress per line. Blank lines and lines
        /// starting with # are skipped, which also skips the header that saveExternalData writes.
        /// Only lines with exactly four fields are split into name, lower and upper elevation, and
        /// height.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!filename.EndsWith(".txt")) return false;
            csiTerritorio territorio = (csiTerritorio)component.getTerritorio();
            edificio = (csiEdificio)component.getObject(408, 1);
            int riga = 0;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            string strLine;
            using StreamReader file = new StreamReader(filename);
            while ((strLine = file.ReadLine()) != null)
            {
                riga += 1;
                component.executeProcessLabel = "Caricamento dati " + riga.ToString();
                if (strLine.Equals("") || strLine.StartsWith("#"))
                {
                    continue;
                }
                else
                {
                    string[] dati = strLine.Split(';');
                    string nome;
                    double q_inf = 0, q_sup = 0, h = 0;
                    if (dati.Length == 4)
                    {
                        nome = dati[0];
                        q_inf = Convert.ToDouble(dati[1]);
                        q_sup = Convert.ToDouble(dati[2]);
                        h = Convert.ToDouble(dati[3]);

                    }
                }
            }
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Piani|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Writes a # header, then one floor per line with fields joined by semicolons. The 0.##
        /// format keeps at most two decimals and drops trailing zeros, so 3.0 is written as 3 and
        /// 2.7 as 2.7.
        /// </summary>
        public override bool saveExternalData(string filename, string filter)
        {
            string strSep = ";";
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("#Nome" + strSep + "quota_pc" + strSep + "h" + strSep + "hSolaio");
            csiObject[] objs = component.getObjects(400);
            if (!Object.Equals(objs, null))
            {
                for (int k = 1; k <= objs.Length; k++)
                {
                    csiPiano o = (csiPiano)objs[k - 1];
                    sw.WriteLine(o.Nome + strSep + o.quota_pc.ToString("0.##") + strSep + o.h.ToString("0.##") + strSep + o.hSolaio.ToString("0.##"));
                }
            }
            sw.Close();
            return true;
        }
        /// <summary>
        /// Reads an XML file into the csiVano table (407). Any read error is shown to the user, the
        /// reader is closed and false is returned.
        /// </summary>
        public bool importVano(string filename, string mode)
        {
            DataSet ds = component.getDataSet(csiType());
            DataTable dt = component.getDataTable(407);
            StreamReader file = new StreamReader(filename);
            if (!Object.Equals(file, null))
            {
                try
                {
                    dt.ReadXml(file);
                }
                catch (Exception err)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile importare il vano: " + err.Message);
                    file.Close();
                    return false;
                }
            }
            file.Close();
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this,mode,rif);
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneVolume.getShape3D(this, mode, rif);
        }
        /// <summary>
        /// Skips disabled floors and makes sure an outline exists, using a 10 by 10 rectangle when
        /// there is none. It then switches to the floor's layer and draws either the schema (modes
        /// 3 and 4) or the children and edimur markers. The previous layer is restored on both
        /// branches, so the caller's layer is kept.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (Disabilitato) return;
            if (coords == null) coords = loadCoords(mode.drawmode);
            if (coords == null)
            {
                csiRappresentazioneArea.createRectangle(this, 10, 10);
                coords = loadCoords(mode.drawmode);
            }
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldLayName = mode.view.changeLayer(getLayerName(mode));
            // Records whether this floor is the view's own subject; drawContainer and
            // drawChildreen read the result.
            bDrawAsSame = component.getDrawObject(mode.view).csiType()==csiType();
            mode.bShowContainer = false;
            if (mode.drawmode==3 || mode.drawmode==4)
            {
                drawSchema(mode);
                mode.view.changeLayer(oldLayName);
            }
            else
            {
                // Only an options object of the exact ViewOption type is applied. Its values go to
                // static csiVano fields, so they stay in force for later drawings.
                if (mode.viewObjectOptions!=null && mode.viewObjectOptions.GetType()==typeof(ViewOption))
                {
                    ViewOption vo = (ViewOption)mode.viewObjectOptions;
                    if (vo != null)
                    {
                        csiVano.bVisualizzaRiempimentoVani = vo.VisualizzaRiempimentoVani;
                        csiVano.VisualizzaUnità = vo.VisualizzaUnità;
                    }
                }
                if (mode.bShowContainer)
                {
                    if (!mode.bOnlyModified)
                        drawContainer(mode);
                    else if (mode.bOnlyModified && UpdateDraw)
                    {
                        mode.view.removeLink(csiType(), ID);
                        drawContainer(mode);
                    }
                }
                if (mode.bShowChildreen)
                {
                    drawChildreen(mode);
                    // After the children are drawn, the component gets a hook with this floor and
                    // mode.
                    component.onPianoDrawChildren(this,mode);
                }
                if (getExt() == "edimur")
                {
                    drawEdiMur(mode);
                }
                mode.view.changeLayer(oldLayName);
            }
        }

        /// <summary>
        /// The schema view marks the floor as an infinite line placed at its lower elevation, with
        /// a tooltip such as P1 a quota 3 metri.
        /// </summary>
        public void drawSchema(csiDrawMode mode)
        {
            mode.view.setLink(getLink());
            mode.view.setTooltip(Nome + " a quota " + getQuotaInferiore() + " metri");
            mode.cadView().setColor(csiColor.foreground);
            mode.cadView().addInfinityLine(0, getQuotaInferiore(), 0);
        }

        /// <summary>
        /// Draws the outline as a 2D area in plan, as a solid in 3D, or as unrolled walls in
        /// elevation (mode 2). In plan and elevation, references are added when the floor is the
        /// view's own subject.
        /// </summary>
        public void drawContainer(csiDrawMode mode)
        {
            csiObject oav = component.getDrawObject(mode.view);
            // disegna area
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(oav, mode);
                csiShape2D shape = getShape2D(mode, rif);
                if (!object.Equals(shape, null)) shape.draw(mode.cadView());
                if (bDrawAsSame) component.drawReferences(mode, getLink());
            }
            else if (mode.drawmode == 1)
            {
                csiRifInfo rif = getRif(oav, mode);
                csiShape3D shape = getShape3D(mode, rif);
                if (!object.Equals(shape, null)) shape.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == 2)
            {
                drawProspetto(mode);
                if (bDrawAsSame) component.drawReferences(mode, getLink());
            }
        }

        /// <summary>
        /// Walks the access entries of type 400 and draws every record of each allowed type. An
        /// entry is skipped when it is hidden for plan or 3D, not flagged as a child, or excluded
        /// by view mode: 3084 appears only in the Geometria setti and Verifiche modes, and 401, 639
        /// and 556 appear only outside them. Each entry's flags are written into the shared mode,
        /// so they remain set for what is drawn afterwards.
        /// </summary>
        public void drawChildreen(csiDrawMode mode)
        {
            double[] bb = mode.cadView().getBoundingBox(true);
            List<csiObjectAccess> oaDrawChildreen = component.getAccessObject(csiType());
            if (oaDrawChildreen != null)
            {
                for (int k = 1; k <= oaDrawChildreen.Count; k++)
                {
                    csiObjectAccess oa = oaDrawChildreen[k - 1];
                    if (!oa.bDrawShow && mode.drawmode == 0) continue;
                    if (!oa.bDraw3DShow && mode.drawmode == 1) continue;
                    if (!oa.bAsChild) continue;
                    if (oa.ot_type == 3084 && (!mode.viewmodeName.Equals("Geometria setti") && !mode.viewmodeName.StartsWith("Verifiche"))) continue;
                    if (oa.ot_type == 401 && (mode.viewmodeName.Equals("Geometria setti") || mode.viewmodeName.StartsWith("Verifiche"))) continue;
                    if (oa.ot_type == 639 && (mode.viewmodeName.Equals("Geometria setti") || mode.viewmodeName.StartsWith("Verifiche"))) continue;
                    if (oa.ot_type == 556 && (mode.viewmodeName.Equals("Geometria setti") || mode.viewmodeName.StartsWith("Verifiche"))) continue;
                    csiObject oMuro = component.getObject(oa.ot_type);
                    if (oMuro == null) continue;
                    mode.bShowChildreen = oa.bShowChildreen;
                    mode.bShowContainer = oa.bShowContainer;
                    for (int a = 1; a <= component.getDataCount(oa.ot_type); a++)
                    {
                        csiObject o = component.getObject(oa.ot_type, a, false);
                        // When the view's subject is a floor, only products for which
                        // isInPiano(this) is true are drawn. Records are fetched by 1-based index.
                        if (!bDrawAsSame || (bDrawAsSame && ((o as csiProduct).isInPiano(this)))) o.draw(mode);
                    }
                }
            }
        }

        /// <summary>
        /// Unrolls the outline into an elevation, only when the drawing object is a floor. Each
        /// edge, including the closing edge from the last vertex back to the first, becomes a panel
        /// from the lower to the upper elevation, placed after the previous ones. Example: a 10 by
        /// 5 rectangle gives panels over 0–10, 10–15, 15–25 and 25–30.
        /// </summary>
        public void drawProspetto(csiDrawMode mode)
        {
            IEdsCADView view = mode.cadView();
            csiObject obj = component.getDrawObject(mode.view);
            if (obj.csiType() == 400)
            {
                double d = 0;
                view.setColor(csiColor.foreground);

                coords = loadCoords(mode.drawmode);
                double dxy;
                for (int i = 1; i <= coords.Length; i++)
                {
                    if (i < coords.Length)
                        dxy = ExtMath.hypot(
                                                coords[i].y - coords[i-1].y,
                                                coords[i].x - coords[i-1].x);
                    else
                        dxy = ExtMath.hypot(
                                                coords[0].y - coords[i-1].y,
                                                coords[0].x - coords[i-1].x);
                    view.setTooltip("Parete "+i.ToString());
                    view.polylineStart( csiColor.foreground, "VUOTO", 4);
                    view.polylineAdd(d, getQuotaInferiore());
                    view.polylineAdd(d + dxy, getQuotaInferiore());
                    view.polylineAdd(d + dxy, getQuotaSuperiore());
                    view.polylineAdd(d, getQuotaSuperiore());
                    view.polylineEnd(true);
                    view.setTooltip("Intradosso solaio");
                    // Each panel is topped by a separate line at the upper elevation for the slab
                    // underside.
                    view.addLine(d, getQuotaSuperiore(), d + dxy, getQuotaSuperiore());
                    d += dxy;
                }
            }
        }
        /// <summary>
        /// In Geometria setti mode, marks the mass centroid (Xg, Yg) in green and the stiffness
        /// centroid (Xr, Yr) in red with circles of radius 0.01, then restores the foreground
        /// colour.
        /// </summary>
        private void drawEdiMur(csiDrawMode mode)
        {
            if(mode.viewmodeName == "Geometria setti")
            {
                IEdsCADView v = mode.cadView();       
                v.setColor(csiColor.green);
                v.setTooltip($"Xg={Xg:0.##} Yg={Yg:0.##}");
                v.addCircle(Xg, Yg, 0.01);
                v.setColor(csiColor.red);
                v.setTooltip($"Xr={Xr:0.##} Yr={Yr:0.##}");
                v.addCircle(Xr, Yr, 0.01);
                v.setColor(csiColor.foreground);
            }
        }
        /// <summary>
        /// Disegna is disabled while a floor is already the drawn object. The placement, selection
        /// and generation commands are disabled when the drawn object is anything else. Every other
        /// command stays enabled.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            csiObject o = component.getDrawObject(mode.view);
            if (o != null && o.csiType() == 400 && title.Equals("Disegna")) return false;
            if (o != null && o.csiType() != 400 && ( title.Equals("Posiziona elementi da schema")
                                                    || title.Equals("Aggiorna diramazioni")
                                                    || title.Equals("Seleziona elementi")
                                                    || title.Equals("Genera massetti")
                                                    || title.Equals("Genera tetto a 2 falde")
                                                    || title.Equals("Genera tetto a 4 falde"))) return false;
            return true;
        }
      
       
        /// <summary>
        /// For list commands (cmd 1), picks the column set by extension. Under edi and edimur, mode
        /// 0 lists floor data and any other mode lists centroids and seismic values; these match
        /// the Dati piano and Baricentri commands built in getCommands.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ExtStrings.existsString(getExt(), "stima;condo")) ac.columns = "Edificio;Nome;quota_pc;h;bCopertura;bEsterno;bInterno";
                else if(ExtStrings.existsString(getExt(), "edimur;edi"))
                {
                    if(ac.mode ==0) ac.columns = "Nome;Descrizione;quota_inferiore;quota_superiore";
                    else ac.columns = "Nome;quota_inferiore;quota_superiore;Xg;Yg;Xr;Yr;Ws;Fs;Ts";
                }
                else ac.columns = "Nome;quota_pc;h;bCopertura;bEsterno;bInterno";
            }
            return ac;
        }

        /// <summary>
        /// The condition is true when child is one of the seven listed names or Condotta. Such
        /// children are enabled only if the view's drawn object allows them, and are disabled when
        /// either object cannot be found. Any other child is enabled.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (!(!child.Equals("CondottaAntincendio") && !child.Equals("DiramazioneAntincendio") && !child.Equals("PozzettoAcquedotto") && !child.Equals("RaccordoAntincendio") && !child.Equals("IdranteAntincendioEsterno") && !child.Equals("IdranteAntincendioInterno") && !child.Equals("VascaAccumulo")) || child.Equals("Condotta"))
            {
                csiObject o2 = component.getCsiObjectByName(child);
                csiObject o3 = (csiObject)mode.view.getObjectDraw();
                if (o2 != null && o3 != null) return o2.isEnabledInView(o3);
                else return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the floor commands keyed by title. ExecuteAction finds the chosen command again
        /// through getCommandKey, so titles must stay unique and must match the strings tested
        /// there. Dictionary.Add throws if a title repeats.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> GengisCommands = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            GengisCommands.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.cmd = 5;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna";
            ac.icon = 1058;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bCADView = true;
            GengisCommands.Add(ac.title, ac);
            // In Schema mode these extensions drop the Disegna command added just above.
            if (ExtStrings.existsString(getExt(), "meteor;reflux;idrosan;thermo;camini;gasflux") && component.getMainObject().getVarS("Modalita").Equals("Schema"))
            {
                GengisCommands.Remove("Disegna");
            }
            if (ExtStrings.existsString(getExt(), "edi;condo;stima;edimur"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 5;
                ac.ot_type = csiType();
                ac.objID = ID;
                // drawmode 1 makes this a 3D draw of the floor, offered only for these extensions.
                ac.drawmode = 1;
                ac.title = "Disegna 3D";
                ac.bDataListView = true;
                ac.bCADView = true;
                ac.icon = 413;
                GengisCommands.Add(ac.title, ac);
            }
            ac = new csiActionCommand(component, this);
            ac.cmd = 42;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Duplica elementi";
            ac.bDataListView = true;
            ac.icon = 319;
            GengisCommands.Add(ac.title, ac);
            if (ExtStrings.existsString(getExt(), "edi;edimur"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 667;
                ac.title = "Livelli";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                ac.icon = 1078;
                ac.bNoObjAction = true;
                ac.bListAction = true;
                ac.bDataTreeView = true;
                GengisCommands.Add(ac.title, ac);
            }
            if (ExtStrings.existsString(getExt(), "edi;edimur"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.ot_type = 668;
                ac.title = "Solai";
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                ac.icon = 540;
                ac.bNoObjAction = true;
                ac.bListAction = true;
                ac.bDataTreeView = true;
                GengisCommands.Add(ac.title, ac);
            }
            if (getExt().Equals("edimur"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.bRO = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.mode = 1;
                ac.title = "Baricentri, rigidezze e forze sismiche";
                ac.menu_group = "Visualizza";
                ac.icon = 147;
                ac.bDataListView = true;
                ac.bListAction = true;
                ac.bNoObjAction = true;
                GengisCommands.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.bRO = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.mode = 0;
                ac.title = "Dati piano";
                ac.menu_group = "Visualizza";
                ac.icon = 129;
                ac.bDataListView = true;
                ac.bListAction = true;
                ac.bNoObjAction = true;
                GengisCommands.Add(ac.title, ac);
            }
            if (getExt().Equals("meteor"))
            {
                ac = new csiActionCommand(component, this);
                // The meteor command numbers follow the current count. When Disegna was kept,
                // three commands precede them, so the generation commands get 4, 5 and 6.
                ac.cmd = GengisCommands.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Genera massetti";
                ac.icon = 1298;
                ac.bCADView = true;
                GengisCommands.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = GengisCommands.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Genera tetto a 2 falde";
                ac.icon = 1299;
                ac.bCADView = true;
                GengisCommands.Add(ac.title, ac);
                ac = new csiActionCommand(component, this);
                ac.cmd = GengisCommands.Count + 1;
                ac.bSend2obj = true;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Genera tetto a 4 falde";
                ac.icon = 1300;
                ac.bCADView = true;
                GengisCommands.Add(ac.title, ac);
            }
            return GengisCommands;
        }
        /// <summary>
        /// Rebuilds the command table to turn the action number back into its title, then
        /// dispatches by title. Titles not handled here go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string optionString = component.getCommandKey(getCommands(), action);
            if (optionString.Equals("Posiziona elementi da schema"))
            {
                IEdsCADView v = (IEdsCADView)sender;
                csiDrawMode m = null;
                if (v != null)
                    m = v.getCsiDrawMode();
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile eseguire il comando");
                    return true;
                }
                // Placement uses the static selection group filled by Seleziona elementi. With
                // nothing selected, the user is told to select first. A single element goes to a
                // picked point, and several elements are spread across a picked rectangle.
                if (csiImpianto.gruppoSelezione.Count == 0)
                {
                    csiActionCommand.ShowMessage(component, this, "Non ci sono elementi selezionati. Posizionarsi sulla vista dello schema ed utilizzare il comando <seleziona elementi>");
                }
                else if (csiImpianto.gruppoSelezione.Count == 1)
                {
                    point3D p = csiActionCommand.getPoint(component,v,"SELEZIONA UN PUNTO PER POSIZIONARE L'ELEMENTO");
                    if(p!=null)
                    {
                        csiProduct prodotto = (csiProduct)csiImpianto.gruppoSelezione[0].getCsiObject(component);
                        if(prodotto != null)
                        {
                            // Point products take the picked x and y. An area product without a
                            // usable outline gets a square of the same surface, for example a 4 by
                            // 4 square for surface 16, and its x values are then offset by the
                            // picked point.
                            if (prodotto.getGeometryType("pianta").Equals("puntuale"))
                            {
                                prodotto.setX(m.drawmode, p.x);
                                prodotto.setY(m.drawmode, p.y);
                                prodotto.redraw(m);
                            }
                            else if (prodotto.getGeometryType("pianta").Equals("areale"))
                            {
                                prodotto.coords = prodotto.loadCoords(m.drawmode);
                                if(prodotto.coords==null || prodotto.coords.Length<3)
                                {
                                    double sup = prodotto.getSuperficie();
                                    if (sup > 0)
                                    {
                                        csiRappresentazioneArea.createRectangle(prodotto, Math.Sqrt(sup),Math.Sqrt(sup));
                                        prodotto.coords = prodotto.loadCoords(m.drawmode);
                                        if (prodotto.coords!=null && prodotto.coords.Length==4)
                                        {
                                            foreach(point3D coord in prodotto.coords)
                                            {
                                                coord.x += p.x;
                                            }
                                        }
                                        prodotto.redraw(m);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (csiImpianto.gruppoSelezione.Count > 1)
                {
                    point3D[] ret = csiActionCommand.getRectangle(component, v, "SELEZIONA UN RIQUADRO PER POSIZIONARE GLI ELEMENTI");
                    if(ret!=null && ret.Length==2)
                    {
                        point3D p1 = ret[0];
                        point3D p2 = ret[1];
                        csiImpianto impianto = (csiImpianto)component.getMainObject();
                        if(impianto!=null && csiImpianto.gruppoSelezione.Count>0)
                        {
                            double X = p1.x;
                            double Y = p1.y;
                            // Elements are spaced by the rectangle width divided by their count,
                            // starting at the first corner. Example: width 12 with three elements
                            // gives DX 4 and x positions p1.x, p1.x+4 and p1.x+8, all at p1.y.
                            double DX = (p2.x - p1.x) / csiImpianto.gruppoSelezione.Count;
                            foreach(csiObjectLink oa in csiImpianto.gruppoSelezione)
                            {
                                csiProduct prodotto = (csiProduct)oa.getCsiObject(component);

                                if (prodotto != null)
                                {
                                    if (prodotto.getGeometryType("pianta").Equals("puntuale"))
                                    {
                                        prodotto.setX(m.drawmode, X);
                                        prodotto.setY(m.drawmode, Y);
                                        X += DX;
                                        prodotto.redraw(m);
                                    }
                                    if (prodotto.getGeometryType("pianta").Equals("areale"))
                                    {
                                        prodotto.coords = prodotto.loadCoords(m.drawmode);
                                        if (prodotto.coords == null || prodotto.coords.Length < 3)
                                        {
                                            double sup = prodotto.getSuperficie();
                                            if (sup > 0)
                                            {
                                                csiRappresentazioneArea.createRectangle(prodotto, Math.Sqrt(sup), Math.Sqrt(sup));
                                                prodotto.coords = prodotto.loadCoords(m.drawmode);
                                                if (prodotto.coords != null && prodotto.coords.Length == 4)
                                                {
                                                    foreach (point3D coord in prodotto.coords)
                                                    {
                                                        coord.x += X;
                                                    }
                                                }
                                                X += DX;
                                                prodotto.redraw(m);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }
            else if (optionString.Equals("Genera massetti"))
            {
                IEdsCADView v = (IEdsCADView)sender;
                // The rectangle comes back as x1, y1, x2, y2, and its four corners are listed in
                // turn around it.
                double[] ret = v.getRectangle("Selezionare un rettangolo");
                if(ret!=null && ret.Length==4)
                {
                    // The counts along X and Y default to 2 within [1;5]. An empty answer for
                    // either one stops the generation.
                    string Nx = csiActionCommand.getInputNumber(component,this, "Massetti lungo X","[1;5]", "2", 300);
                    string Ny = csiActionCommand.getInputNumber(component, this, "Massetti lungo Y", "[1;5]", "2", 300);
                    if (!Nx.Equals("") && !Ny.Equals(""))
                    {
                        List<point3D> l = new List<point3D>();
                        l.Add(new point3D(ret[0], ret[1]));
                        l.Add(new point3D(ret[2], ret[1]));
                        l.Add(new point3D(ret[2], ret[3]));
                        l.Add(new point3D(ret[0], ret[3]));
                        csiProgettoCopertura.generaMassetti(component, this, l.ToArray(), Convert.ToInt16(Nx), Convert.ToInt16(Ny));
                        csiDrawMode m = v.getCsiDrawMode();
                        redraw(m);
                    }
                }
                return true;
            }
            else if (optionString.Equals("Genera tetto a 2 falde") || optionString.Equals("Genera tetto a 4 falde"))
            {
                IEdsCADView v = (IEdsCADView)sender;
                double[] ret = v.getRectangle("Selezionare un rettangolo");
                if(ret!=null && ret.Length==4)
                {
                    List<point3D> l = new List<point3D>();
                    l.Add(new point3D(ret[0], ret[1]));
                    l.Add(new point3D(ret[2], ret[1]));
                    l.Add(new point3D(ret[2], ret[3]));
                    l.Add(new point3D(ret[0], ret[3]));
                    // The same four corners feed the roof generator chosen by the title, and the
                    // view is redrawn afterwards.
                    if (optionString.Equals("Genera tetto a 2 falde")) csiProgettoCopertura.generaTetto2Falde(component, this, l.ToArray(), 2, 1, 0);
                    else csiProgettoCopertura.generaTetto4Falde(component, this, l.ToArray(), 2, 1, 0);
                    csiDrawMode m = v.getCsiDrawMode();
                    redraw(m);
                }
                return true;
            }           
            else if (optionString.Equals("Aggiorna diramazioni"))
            {
                // Only idrosan, reflux and thermo map to a segment type. Other extensions change
                // nothing but still report the action as handled.
                int ot_type = 0;
                if (getExt().Equals("idrosan")) ot_type = 479;
                else if (getExt().Equals("reflux")) ot_type = 420;
                else if (getExt().Equals("thermo")) ot_type = 549;
                if (ot_type > 0)
                {
                    IEdsCADView v = (IEdsCADView)sender;
                    csiDrawMode m = v.getCsiDrawMode();
                    csiObject[] os = component.getObjects(ot_type, "Piano", Nome);
                    if (os != null)
                    {
                        foreach (csiObject o in os)
                        {
                            csiFlowSegment f = (csiFlowSegment)o;
                            ICsiElementoImpianto orig = f.getOrigine();
                            ICsiElementoImpianto reci = f.getRecapito();
                            // A segment that touches a selected element at either end is reset to
                            // a straight line between the plant points of its origin and
                            // destination. Every segment on the floor is redrawn, changed or not.
                            if (orig != null && reci != null && (csiImpianto.InGruppoSelezione(component, orig.getLink()) || csiImpianto.InGruppoSelezione(component, reci.getLink())))
                            {
                                List<point3D> l = new List<point3D>();
                                l.Add(orig.getImpiantoPoint(m.drawmode));
                                l.Add(reci.getImpiantoPoint(m.drawmode));
                                f.saveCoords(m.drawmode, l.ToArray());
                            }
                            f.redraw(m);
                        }
                    }
                }
                return true;
            }
            else if (optionString.Equals("Seleziona elementi"))
            {
                // param3 holds link strings separated by semicolons. A non-empty value replaces
                // the whole selection group; an empty or null value leaves it as it was.
                if (param3 != null && param3.Length > 0)
                {
                    csiImpianto.gruppoSelezione.Clear();
                    string[] sel = param3.Split(';');
                    foreach (string s in sel) csiImpianto.gruppoSelezione.Add(new csiObjectLink(s));
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Returns the floor with the smallest lower elevation, or null when there are no floors.
        /// The search starts at 1000, so only floors below 1000 can be picked.
        /// </summary>
        public static csiPiano getPianoInferiore(csiComponent component)
        {
            double q = 1000;
            csiPiano piano = null;
            csiObject[] os = component.getObjects(400);
            if (os != null && os.Length > 0)
            {
                foreach (csiObject o in os)
                {
                    csiPiano p = (csiPiano)o;
                    if (p.getQuotaInferiore() < q)
                    {
                        q = p.getQuotaInferiore();
                        piano = p;
                    }
                }
            }
            if (piano != null) return piano;
            else return null;
        }
        /// <summary>
        /// Names the field used to order floor queries: level-based models use quota_inferiore and
        /// the others use quota_pc. The model extension is compared here with its leading dot.
        /// </summary>
        public static string getCampoQuotaRiferimento(csiComponent component)
        {
            string estensione = component.getModelExt();
            if (estensione == ".edimur" || estensione == ".edi") return "quota_inferiore";
            else return "quota_pc";
        }

        /// <summary>
        /// Internal height is the gap between the resolved elevations under edi and edimur, and h
        /// alone otherwise. Example: h 2.7 gives 2.7, while getAltezzaLorda adds hSolaio 0.3 to
        /// give 3.0.
        /// </summary>
        public double getAltezzaInterna()
        {
            String ext = getExt();
            if (ext=="edimur" || ext =="edi") return getQuotaSuperiore() - getQuotaInferiore();
            else return h;
        }
        public double getAltezzaLorda()
        {
            String ext = getExt();
            if (ext == "edimur" || ext == "edi") return getQuotaSuperiore() - getQuotaInferiore();
            else return h + hSolaio;
        }
        public double getQuotaInferiore()
        {
            string ext = getExt();
            if (ext == "edimur" || ext == "edi")
            {
                csiLivello o = (csiLivello)component.getObject(667, "Nome", quota_inferiore);
                if (o != null) return o.quota;
                else if (!Object.Equals(quota_inferiore,"")) return Convert.ToDouble(quota_inferiore);
                else return 0;
            }
            else return quota_pc;
        }
        /// <summary>
        /// Same lookup for the upper field. Outside edi and edimur, the top is quota_pc + h +
        /// hSolaio, for example 0 + 2.7 + 0.3 = 3.0.
        /// </summary>
        public double getQuotaSuperiore()
        {
            string ext = getExt();
            if (ext == "edimur" || ext == "edi")
            {
                csiLivello o = (csiLivello)component.getObject(667, "Nome", quota_superiore);
                if (o != null) return o.quota;
                else if (!Object.Equals(quota_superiore,"")) return Convert.ToDouble(quota_superiore);
                else return 0;
            }
            else return quota_pc + h + hSolaio;
        }
        /// <summary>
        /// A floor is the foundation floor when it is the first record of the reference-field
        /// query. With no floors at all, the answer is false.
        /// </summary>
        public bool isPianoFondazione()
        {
            csiObject[] os = component.getObjectsFS(400, "", getCampoQuotaRiferimento(component));
            if (os == null || os.Length == 0) return false;
            else if (os[0].getVarS("Nome") == Nome) return true;
            else return false;
        }
        /// <summary>
        /// Recreates the connections of every object of the given type. Each object is cast to
        /// csiDistributionFlowElement, so ot_type must name such a type.
        /// </summary>
        public void updateDiramazioni(csiDrawMode mode, int ot_type)
        {
            csiObject[] os = component.getObjects(ot_type);
            if (os != null)
            {
                foreach (csiObject o in os)
                {
                    ((csiDistributionFlowElement)o).createConnessioni(mode, true);
                }
            }
        }
        /// <summary>
        /// When var is Z, returns the first floor whose range from lower elevation to lower
        /// elevation plus h contains value; for example, value 4 matches a floor running from 3 to
        /// 5.7. If none matches, p still holds the last array element after the loop, and that
        /// floor is returned.
        /// </summary>
        public override csiObject selectObject(string var, double value)
        {
            csiObject[] objs = component.getObjects(400);
            if (objs != null && objs.Length != 0)
            {
                csiPiano p = null;
                foreach (csiObject o in objs)
                {
                    p = (csiPiano)o;
                    if (var.Equals("Z") && p.getQuotaInferiore() <= value && value <= p.getQuotaInferiore() + p.h) return p;
                }
                //se arrivo qui significa che non ho trovato un piano che comprendeva value
                //allora assegna all'ultimo
                if (p == null)
                {
                    p = (csiPiano)objs[objs.Length - 1];
                    return p;
                }
                return p;
            }
            return null;
        }

        /// <summary>
        /// Returns the last record of the reference-field query, the same floor that setDefault
        /// stacks new floors on.
        /// </summary>
        public override csiObject selectLastObject()
        {
            csiObject[] objs = component.getObjectsFS(400, "", getCampoQuotaRiferimento(component));
            if (objs != null && objs.Length != 0) return objs[objs.Length - 1];
            else return null;
        }
        /// <summary>
        /// For rifZCopertura, delta_z is subtracted back from the last floor's top, so the result
        /// equals the named floor's quota_pc + h. Example: last floor 6 + 2.7 and named floor 3 +
        /// 2.7 give delta 3 and result 5.7. Either floor missing gives 0.
        /// </summary>
        public override double selectValueObjectByName(string criteria, string name)
        {
            if (criteria.Equals("rifZCopertura"))
            {
                csiPiano ul = (csiPiano)selectLastObject();
                csiPiano pr = (csiPiano)component.getObject(400, "Nome", name);
                if (ul != null && pr != null)
                {
                    double delta_z = ul.quota_pc + ul.h - (pr.quota_pc + pr.h);
                    double valori_z = ul.quota_pc + ul.h - delta_z;
                    return valori_z;
                }
                else return 0;
            }
            else return base.selectValueObjectByName(criteria, name);
        }
        /// <summary>
        /// Prefers the shared cache; otherwise it reads building index 1 without storing it.
        /// </summary>
        public csiEdificio getEdificio()
        {
            if (!Object.Equals(edificio, null)) return edificio;
            else return (csiEdificio)component.getObject(408, 1);
        }

        public csiHoleObject addApertura(csiDrawMode mode, double X, double Y)
        {
            double w = 20;
            double x = 0;
            double y = 120;
            double h = 220;
            return component.addHoleObject(this, w, x, y, h);
        }

        /// <summary>
        /// Copies this floor's elements of one type onto floor dest and returns how many copies
        /// were added. Nothing is copied unless dest is a floor. Each copy is a new record filled
        /// by setDefault, then by copyFrom, with Piano set to the destination's name.
        /// </summary>
        public override int copyElements(csiObject dest, int ot_type)
        {
            int n = 0;
            if (!(dest.csiType()==csiType())) return n;
            if (ot_type == 407)
            {
                csiObject[] vs = component.getObjects(407, "Piano", Nome);
                    if (vs == null) return n;
                    for (int k = 1; k <= vs.Length; k++)
                    {
                    csiVano v = new csiVano(component);
                    v.createDataRow();
                    v.setDefault();
                    v.copyFrom(vs[k - 1]);
                    // csiVano copies also take over the children of their source.
                    v.copyChildrenFrom(vs[k - 1]);
                    v.Piano = dest.getVarS("Nome");
                    component.addNewObject(v);
                    n++;
                }           
            }
            else if (ot_type == 401) //muro
            {
                csiObject[] vs = component.getObjects(ot_type, "Piano", Nome);
                if (vs == null) return n;
                for (int k = 1; k <= vs.Length; k++)
                {
                    csiMuro v = new csiMuro(component);
                    v.createDataRow();
                    v.setDefault();
                    // For these types Nome is set before copyFrom, and copyFrom then runs over the
                    // filled record.
                    v.Nome = vs[k - 1].getVarS("Nome");
                    v.copyFrom(vs[k - 1]);
                    v.Piano = dest.getVarS("Nome");
                    component.addNewObject(v);
                    n++;
                }
            }
            else if (ot_type == 556) //campo solaio
            {
                csiObject[] vs = component.getObjects(ot_type, "Piano", Nome);
                if (vs == null) return n;
                for (int k = 1; k <= vs.Length; k++)
                {
                    csiCampoSolaioLC v = new csiCampoSolaioLC(component);
                    v.createDataRow();
                    v.setDefault();
                    v.Nome = vs[k - 1].getVarS("Nome");
                    v.copyFrom(vs[k - 1]);
                    v.Piano = dest.getVarS("Nome");
                    component.addNewObject(v);
                    n++;
                }
            }
            else if (ot_type == 639) //aperture in muri
            {
                csiObject[] vs = component.getObjects(ot_type, "Piano", Nome);
                if (vs == null) return n;
                for (int k = 1; k <= vs.Length; k++)
                {
                    csiAperturaMuro v = new csiAperturaMuro(component);
                    v.createDataRow();
                    v.setDefault();
                    v.Nome = vs[k - 1].getVarS("Nome");
                    v.copyFrom(vs[k - 1]);
                    v.Piano = dest.getVarS("Nome");
                    component.addNewObject(v);
                    n++;
                }
            }
            else if (ot_type == 3234) //muro base
            {
                // Type 3234 is never copied.
                return n;
            }
            else  //generico
            {
                csiObject[] vs = null;
                // Exceptions from the Piano query are swallowed. A non-null result ends the method
                // at the return below, so the TipoPos and NomePos query runs only when this query
                // fails or returns null.
                try { vs = component.getObjects(ot_type, "Piano", Nome); }
                catch { }
                if (vs != null)
                { 
                    for (int k = 1; k <= vs.Length; k++)
                    {
                        csiObject v = component.getObject(ot_type, 0);
                        v.createDataRow();
                        v.setDefault();
                        v.copyFrom(vs[k - 1]);
                        v.setVar("Piano", dest.getVarS("Nome"));
                        // Under edi and edimur, type 404 copies get the Solaio that
                        // getSolaioByPiano reports for the destination floor.
                        if(v.csiType()==404 && (getExt()=="edimur" || getExt()=="edi")) v.setVar("Solaio", csiSolaio.getSolaioByPiano(component, dest.getVarS("Nome")));
                        component.addNewObject(v);
                        n++;
                    }
                    return n;
                }
                csiObject[] vs2 = null;
                // Records tied to a floor through TipoPos = Piano and NomePos = name are copied
                // with NomePos redirected to dest. A failing query stops with the count reached so
                // far.
                try { vs2 = component.getObjects(ot_type, "TipoPos", "Piano", "NomePos", Nome, false); }
                catch { return n; }
                if (vs2 == null) return n;
                for (int k = 1; k <= vs2.Length; k++)
                {
                    csiObject v = component.getObject(ot_type, 0);
                    v.createDataRow();
                    v.setDefault();
                    v.copyFrom(vs2[k - 1]);
                    v.setVar("TipoPos", "Piano");
                    v.setVar("NomePos",dest.getVarS("Nome"));
                    component.addNewObject(v);
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Gives dest this floor's plan outline. The cast throws for a target that is not a floor.
        /// </summary>
        public override bool copyContainer(csiObject dest)
        {
            csiPiano dw = (csiPiano)dest;
            dw.saveCoords(0, loadCoords(0));
            return true;
        }
        public point3D getFreePosition(double B, double H)
        {
            point3D p = new point3D();
            return p;
        }

        /// <summary>
        /// A format containing hd writes the header row; any other format writes one data row that
        /// carries the name as an attribute.
        /// </summary>
        public override void exportHTMLDataList(StreamWriter sw, string format)
        {            
            if (format.Contains("hd"))
            {
                sw.WriteLine("<tr>");
                sw.WriteLine(" <th>Nome</td>");
                sw.WriteLine(" <th>quota_pc</td>");
                sw.WriteLine(" <th>h</td>");
                sw.WriteLine("</tr>");
            }
            else
            {
                sw.WriteLine(@"<tr Nome='" + Nome + "'>");
                sw.WriteLine(" <td>" + Nome + "</td>");
                sw.WriteLine(" <td>" + quota_pc.ToString() + "</td>");
                sw.WriteLine(" <td>" + h.ToString() + "</td>");
                sw.WriteLine("</tr>");
            }
        }
        /// <summary>
        /// Writes label and value rows for name, quota_pc and h.
        /// </summary>
        public override void exportHTMLDataEdit(StreamWriter sw, string format)
        {
            sw.WriteLine("<tr><td>Nome</td><td>" + Nome + "</td>");
            sw.WriteLine("<tr><td>quota_pc [cm]</td><td>" + quota_pc.ToString() + "</td>");
            sw.WriteLine("<tr><td>h [cm]</td><td>" + h.ToString() + "</td>");
        }
        /// <summary>
        /// Writes a Piano element with Nome, h and quota_pc as child elements; the numbers use
        /// double.ToString with the current culture.
        /// </summary>
        public override void exportModel(XmlWriter writer, string format)
        {
            writer.WriteStartElement(objectName());
            writer.WriteElementString("Nome", this.Nome);
            writer.WriteElementString("h", h.ToString());
            writer.WriteElementString("quota_pc", quota_pc.ToString());
            writer.WriteEndElement();
        }
        public void convertiInMuri(IEdsCADView view)
        {

        }
        #region "PROPRIETA"
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DescriptionAttribute("Descrizione del piano")]
        [CategoryAttribute(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        /// <summary>
        /// The getter passes the stored value through getCheckString together with the building
        /// list. objStringConverter limits the choices to that list.
        /// </summary>
        [DescriptionAttribute("Edificio")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Edificio { get { return getCheckString("Edificio", _ListofEdifici); } set { setVar("Edificio", value); } }
        [DisplayNameAttribute("Isolante termico")]
        [DescriptionAttribute("Isolante termico")]
        [CategoryAttribute(catGenerale)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string IsolanteTermico { get { return getVarS("IsolanteTermico"); } set { setVar("IsolanteTermico", value); } }
        /// <summary>
        /// Holds a level name or a number; getQuotaInferiore resolves it, and find fills it with a
        /// level name.
        /// </summary>
        [DisplayNameAttribute("Quota inferiore")]
        [DescriptionAttribute("Quota inferiore")]
        [CategoryAttribute(catPosizione)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string quota_inferiore { 
            get { return getVarS("quota_inferiore"); } 
            set { 
                setVar("quota_inferiore", value);
            } 
        }
        /// <summary>
        /// Same form as quota_inferiore; getQuotaSuperiore resolves it.
        /// </summary>
        [DisplayNameAttribute("Quota superiore")]
        [DescriptionAttribute("Quota superiore")]
        [CategoryAttribute(catPosizione)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string quota_superiore { 
            get { return getVarS("quota_superiore"); } 
            set {
                setVar("quota_superiore", value);
            } 
        }
        /// <summary>
        /// Values outside [-1000;2500] are not stored, and showRange is called instead.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayNameAttribute("Quota dal p.c.")]
        [DescriptionAttribute("Quota dal piano campagna")]
        [CategoryAttribute(catPosizione)]
        [RangeAttribute("[-1000;2500]")]
        public double quota_pc { get { return getVarD("quota_pc"); } set { if (checkRange("quota_pc", value)) setVar("quota_pc", value); else showRange("quota_pc"); } }
        /// <summary>
        /// Only values within [0;5] are stored. Outside edi and edimur, it sets the internal height
        /// and part of the upper elevation.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayNameAttribute("Altezza interpiano")]
        [DescriptionAttribute("Altezza interna netta del piano")]
        [CategoryAttribute(catGeometria)]
        [RangeAttribute("[0;5]")]
        public double h { get { return getVarD("h"); } set { if (checkRange("h", value)) setVar("h", value); else showRange("h"); } }
        /// <summary>
        /// Only values within [0;1] are stored. It adds to h for the gross height and for the next
        /// floor's quota_pc in setDefault.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayNameAttribute("Spessore solaio")]
        [DescriptionAttribute("Spessore totale del solaio (struttura+finitura)")]
        [CategoryAttribute(catGeometria)]
        [RangeAttribute("[0;1]")]
        public double hSolaio { get { return getVarD("hSolaio"); } set { if (checkRange("hSolaio", value)) setVar("hSolaio", value); else showRange("hSolaio"); } }
        /// <summary>
        /// Counts the csiVano records on this floor and writes the count back to NumVani on each
        /// read.
        /// </summary>
        [DisplayName("Numero di vani")]
        [DescriptionAttribute("Numero di vani")]
        [CategoryAttribute(catStatistiche)]
        public int NumVani
        {
            get
            {
                int n = component.getDataCount(407, "Piano", Nome);
                setVar("NumVani", n);
                return n;
            }
        }
        /// <summary>
        /// Reads SupVano statistics for this floor's csiVano records, keeps element 1 of the
        /// returned array, and stores it in SupVani on each read.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie totale vani")]
        [DescriptionAttribute("Superficie vani")]
        [CategoryAttribute(catStatistiche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SupVani
        {
            get
            {
                double s = component.getStatisticData2(407, "SupVano", "Piano", Nome)[1];
                setVar("SupVani", s);
                return s;
            }
        }
        [DisplayName("Copertura")]
        [DescriptionAttribute("Indica se il piano visualizza elementi di copertura")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bCopertura { get { return getVarB("bCopertura"); } set { setVar("bCopertura", value); } }
        [DisplayName("Esterno")]
        [DescriptionAttribute("Indica se il piano visualizza elementi esterni")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bEsterno { get { return getVarB("bEsterno"); } set { setVar("bEsterno", value); } }
        [DisplayName("Interno")]
        [DescriptionAttribute("Indica se il piano visualizza elementi interni")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool bInterno { get { return getVarB("bInterno"); } set { setVar("bInterno", value); } }
        /// <summary>
        /// The centroid and seismic values are read-only here: this class only reads them, shows
        /// them under edimur, and draws Xg, Yg, Xr and Yr in Geometria setti.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("X baricentro masse")]
        [DescriptionAttribute("coordinata X del baricentro delle masse")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Xg { get { return getVarD("Xg"); } }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Y baricentro masse")]
        [DescriptionAttribute("coordinata Y del baricentro delle masse")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Yg { get { return getVarD("Yg"); } }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("X baricentro rigidezze")]
        [DescriptionAttribute("coordinata X del baricentro delle rigidezze")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Xr { get { return getVarD("Xr"); } }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Y baricentro rigidezze")]
        [DescriptionAttribute("coordinata Y del baricentro delle rigidezze")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Yr { get { return getVarD("Yr"); } }
        [SdMAttribute(uSdM.kg, uSdM.kg)]
        [DisplayNameAttribute("Massa sismica")]
        [DescriptionAttribute("Massa sismica di piano")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ws { get { return getVarD("Ws"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayNameAttribute("Forza sismica")]
        [DescriptionAttribute("Forza sismica di piano")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Fs { get { return getVarD("Fs"); } }
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayNameAttribute("Tagliante sismico")]
        [DescriptionAttribute("Tagliante sismica di piano")]
        [CategoryAttribute(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ts
        {
            get
            {
                return getVarD("Ts");
            }
        }



        #endregion

        #region ICsiAreaShape Members


        /// <summary>
        /// Only setting the first vertex is delegated. The other vertex and polyline members below
        /// throw NotSupportedException, so vertex editing on a floor raises an exception.
        /// </summary>
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }

        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            throw (new NotSupportedException());
        }

        public void removeVertex(int index)
        {
            throw (new NotSupportedException());
        }

        public point3D getVertex(int index)
        {
            throw (new NotSupportedException());
        }

        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw (new NotSupportedException());
        }

        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw (new NotSupportedException());
        }

        public void invertVertex()
        {
            throw (new NotSupportedException());
        }
        #endregion

        #region ICsiPolylineCoords Members

        public int getNearestVertex(csiDrawMode mode,point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotSupportedException();
        }

        #endregion
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotSupportedException();
        }
        public double getLunghezza(bool b3D)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Turns the Edificio property into a closed drop-down: values are exclusive and come from
        /// the static building list. Other properties get no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Edificio")) return new StandardValuesCollection((ICollection)_ListofEdifici);
                else return null;
            }
        }
    }
}
