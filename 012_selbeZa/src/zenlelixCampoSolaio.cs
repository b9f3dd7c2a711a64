/*
 * Models one floor area tied to a story. Its polygon comes from loadCoords, and the class derives
 * from it the area, centroid, span line, slopes and its 2D and 3D shapes. The per-square-metre
 * loads (G1, G2, Qk, snow, wind, seismic) are kept as named variables through getVar and setVar.
 * Several getters recompute their value and store it back on every read, and calc fills the loads
 * on request from the self-weight hook, the elementary loads or the component's action objects.
 * The project extension "edimur" or "edi" changes behaviour: the field is then placed through its
 * Solaio and linked by Link to the nearest nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCampoSolaio : csiBuildingElement
    {
        /// <summary>
        /// Shared category label that groups every per-square-metre load property under one heading
        /// in the property grid.
        /// </summary>
        public const string catCarichi = "D) Carichi distribuiti al mq";
        #region Constuctors

        /// <summary>
        /// Bare constructor that does not run init, so no coordinates, link or default typology are
        /// loaded; the index overload below always runs it.
        /// </summary>
        public csiCampoSolaio(csiComponent component) : base(component)
        {
        }

        public csiCampoSolaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit false builds the object without init, leaving coordinates, link and typology for
        /// the caller to set up.
        /// </summary>
        public csiCampoSolaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Starts from the component's template object of this type, so every load and geometry
            // value it holds is copied before the name and style are set.
            this.copyFrom(component.getObject(csiType()));
            string s = component.getCurrentObjectName((int)c._ot_Story);
            // A non-empty name means a story is current, and the new name is generated with that
            // story name and the "Piano" key; otherwise a plain next name for the type is taken.
            if (s != "") Nome = component.getNextNameF(csiType(), "", "Piano", s);
            else Nome = component.getNextName(csiType(), "");
            Stile = objectName();
        }

        public override void init()
        {
            base.init();

            this.coords = loadCoords(0);// Questo serve per calcare la coppia quota-coordinate con quella del piano
            // Runs only while Link is empty, so init does not overwrite a node link that already
            // exists.
            if (getExt() == "edimur" && Link == "") setLink(); // imposto il collegamento con i Nodi di EdiMur
            // Falls back to the first typology of this type; if there is none, Tipologia stays
            // empty.
            if (Tipologia == "")
            {
                csiTipologia tip = component.getFirstTipologia(csiType(), "");
                if (tip != null) Tipologia = tip.Nome;
            }
        }

        #endregion

        #region Overrides

        public override string objectName() { return "CampoSolaio"; }
        public override string objectListName() { return "CampiSolaio"; }
        public override string getName() { return Nome; }
        public override int csiType() { return (int)c._ot_CampoSolaio; }
        public override int csiParent() { return (int)c._ot_Story; }
        /// <summary>
        /// The pair names this object's Piano variable and the parent's Nome as the link to the
        /// parent story.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }
        public override int getIcon(int mode) { return 540; }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // Example: Nome "S1" rotated 90.5 gives "CampoSolaio S1(90.5°)", followed by the area
            // and the three loads on their own lines.
            string tooltip = objectName() + " " + Nome + "(" + getRotZ().ToString("0.##") + "°)";
            tooltip += string.Format("\nArea={0} mq", getSuperficie());
            tooltip += string.Format("\nG1={0:0.##} G2={1:0.##} Q={2:0.##}", G1, G2, Qk);
            return tooltip;
        }

        public override csiRifInfo getRif()
        {
            // Fields use their story's child reference frame, so all fields on one story share the
            // same local origin.
            csiPiano p = (csiPiano)getObjPiano();
            return p.getChildRif();
        }

        /// <summary>
        /// Copia le proprità dall'oggetto src passato come parametro in questo oggetto
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast needs src to be a csiCampoSolaio; any other type throws
            // InvalidCastException after the base copy has already run.
            csiCampoSolaio s = (csiCampoSolaio)csiObj;
            this.Piano = s.Piano;
            this.Solaio = s.Solaio;
            this.InclX = s.InclX;
            this.InclY = s.InclY;
            this.G1 = s.G1;
            this.G2 = s.G2;
            this.Qk = s.Qk;
            this.TipoQk = s.TipoQk;
            this.Qneve = s.Qneve;
            this.Qvento = s.Qvento;
            this.E = s.E;
        }

        public override bool includiInTavola()
        {
            return true;
        }

        public override bool checkSection(csiSection section)
        {
            // The rotations match when their difference is a multiple of 360 within about 2.56
            // degrees. Example: 10 and 370 give cos 360 = 1, so true; 0 and 180 give cos 180 = -1,
            // so false.
            double deltarot = Math.Abs(this.getRotZ() - section.rotZ);
            return Math.Abs(Math.Cos(deltarot * Math.PI / 180) - 1) < 0.001;
        }

        public override string[] getHideProperties()
        {
            // Works on a copy of the base list, so the additions and removals below affect only
            // this result.
            List<string> ht = new List<string>(base.getHideProperties());
            ht.AddRange(new string[] { "Stile", "X", "Y", "Z", "XLog", "YLog", "ZLog", "InclX", "InclY" });
            ht.Add("Piano");
            ht.Add("Solaio");
            // In edimur/edi projects Stile and Solaio are shown again, because there the field is
            // located through its Solaio; Piano stays hidden.
            if (this.getExt().Equals("edimur") || this.getExt().Equals("edi"))
            {
                ht.Remove("Stile");
                ht.Remove("Solaio");
            }
            return ht.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            // Only the plan and 3D views draw the field as an area; every other view gets an empty
            // geometry type.
            if (viewtype.Equals("pianta") || viewtype.Equals("3D")) return "areale";
            return "";
        }

        /// <summary>
        /// Funzione chiamata all' interno del pannello delle proprietà quando si clicca su un pulsante per aprire un elenco
        /// </summary>
        /// <param name="sender">Nome parametro.</param>
        /// <param name="varname">Nome parametro.</param>
        /// <param name="value">Nome parametro.</param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            // Only Solaio opens a custom picker of slab objects; every other variable goes to the
            // base class.
            if (varname.Equals("Solaio"))
            {
                csiObject csiObj = csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", (int)c._ot_Solaio, "", true);
                if (csiObj != null)
                {
                    // The chosen slab's Nome is returned for the property grid to store. When no
                    // object comes back, the method falls through and returns an empty string.
                    return csiObj.getVarS("Nome");
                }
            }
            else return base.find(sender, varname, value);
            return "";
        }

        public override string primaryKey() { return ""; }

        /// <summary>
        /// Definisce se l'elemento è contenuto nel piano specificato
        /// </summary>
        /// <param name="piano"></param>
        /// <returns></returns>
        public override bool isInPiano(csiObject piano)
        {
            // For edimur/edi the field belongs to a story when its slab's piano_superiore equals
            // the story's Nome; a slab name that matches no object gives false.
            if (this.getExt() == "edimur" || this.getExt() == "edi")
            {
                csiSolaio s = (csiSolaio)component.getObject((int)c._ot_Solaio, "Nome", this.Solaio);
                if (s != null && s.piano_superiore == piano.getVarS("Nome")) return true;
                else return false;

            }
            else return piano.getVarS("Nome").Equals(this.Piano);
        }

        /// <summary>
        /// Comandi di sistema:
        /// 1:OpenTabella - apre la tabella di default del componente
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)c.cmd_OpenTable)
            {
                // Only mode 0 of the open-table command gets this column list; other modes and
                // commands pass through unchanged.
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;Solaio;rotZ;Tipologia;G1;G2;Qk";
                }
            }
            return ac;
        }

        #endregion

        #region Comandi dell'oggetto

        /// <summary>
        /// Funzione che crea i comandi che poi saranno mostrati nell'object editor del sw
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            // Builds a fresh dictionary when the base returns null, so the removals and additions
            // below always have a target.
            if (object.Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = null;


            // Drops these inherited entries; Remove on a missing key does nothing.
            ret.Remove("Disegna");
            ret.Remove("Localizza");
            ret.Remove("Tipologia");

            // Apri tipologia
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)c.cmd_Dialog;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bCADView = true;
            ac.icon = (int)csiImages2.Enum.Tipology;
            ac.ot_type = (int)c._ot_Tipologia;
            // The dialog opens on the field's current typology, which is looked up again each time
            // the commands are rebuilt.
            ac.objID = getTipologia().ID;
            ac.title = "Parametri tipologia";
            ret.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true; // il comando viene inviato all'elemento
            // Numbered from the current count, so its id follows the commands already in the
            // dictionary, including the typology dialog just added.
            ac.cmd = ret.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.bMultipleAction = true;
            ac.bDataListView = true;
            ac.title = "Calcola peso proprio";
            ac.icon = (int)csiImages2.Enum.Weight;
            ret.Add(ac.title, ac);



            return ret;
        }

        /// <summary>
        /// Funzione che esegue un comando attraverso la pressione di un pulsante di action del sw
        /// </summary>
        /// <param name="sender">L'oggetto che ha chiamato la funzione</param>
        /// <param name="action">Identificativo del comando dell'elemento. Corrisponde alla posizione del pulsante di azione</param>
        /// <param name="param1">parametro da utilizzare all'interno della funzione</param>
        /// <param name="param2">parametro da utilizzare all'interno della funzione</param>
        /// <param name="param3">parametro da utilizzare all'interno della funzione</param>
        /// <returns>true se l'azione ha avuto esito positivo, false altrimenti</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            double inizio = 0;
            double fine = 0;
            string[] inputs = null;

            // Rebuilds the same command list so that the action index resolves to the title of the
            // button the user pressed; the branches below dispatch on that title.
            string comando = component.getCommandKey(getCommands(), action);
            if (comando.Equals("Genera armature"))
            {
                generaArmature();
                return true;
            }
            else if (comando.Equals("Elimina pannelli"))
            {
                eliminaElementiGenerati(null);
                return true;
            }
            else if (comando.Equals("Inserisci blocco quota"))
            {
                IEdsCADView diseg = (IEdsCADView)sender;
                inputs = param3.Split(';');
                if (inputs.Length > 0) inizio = Convert.ToDouble(inputs[0]);
                if (inputs.Length > 1) fine = Convert.ToDouble(inputs[1]);
                return true;
            }
            else if (comando.Equals("Cambia orditura"))
            {
                double rot = this.getVarD("rotZ");
                // Turns the span direction by 90 degrees and wraps at 360. Example: 300 becomes
                // 30, and 270 gives 360, which is not below 360, so it becomes 0.
                if (rot + 90 < 360) this.setVarD("rotZ", rot + 90);
                else this.setVarD("rotZ", rot + 90 - 360);
                csiDrawMode mode = ((IEdsCADView)sender).getCsiDrawMode();
                // Redraws in the caller's view mode so the new direction shows at once.
                this.redraw(mode);
                return true;
            }
            else if (comando.Contains("peso proprio"))
            {
                // Uses the overridable self-weight. The base version returns 0, which the G1
                // getter treats as unset and recomputes on its next read.
                G1 = getPesoProprio();
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion


        public virtual double getLuce(uSdM_L u)
        {
            // Base span is 0; subclasses that know their span direction override this.
            return 0;
        }

        public point2D getBaricentro()
        {
            // calcGeometry works on the unrotated polygon; entries 1 and 2 of its result are used
            // as the centroid, and a null result gives a null point.
            double[] vals = csiRappresentazioneArea.calcGeometry(this.loadCoords(0));
            if (vals != null) return new point2D(vals[1], vals[2]);
            else return null;
        }

        public retta getRetta()
        {
            point2D p = getBaricentro();
            if (p != null)
            {
                retta cut = new retta(false);
                // Builds a line through the centroid at angle rotZ, so the cut runs along the span
                // direction.
                cut.rettaAlfa(p.x, p.y, rotZ);
                point3D[] pt = csiMath.geometry.intersecaPoly(loadCoords(0), cut);
                // Returns a segment only when the line crosses the outline exactly twice. A
                // concave outline crossed four times, or no crossing, gives null.
                if (pt != null && pt.Length == 2) return new retta(pt[0], pt[1], true);
            }
            return null;
        }

        public void setLink()
        {
            string nodi = "";
            point3D[] cc = this.loadCoords(0);
            // Needs at least three vertices; otherwise Link is left as it was.
            if (cc == null || cc.Length < 3) return;
            foreach (point3D p in cc)
            {
                // Looks for a node within 0.1 of each vertex. A vertex with no node nearby is
                // skipped, so Link can list fewer names than there are vertices.
                csiObject n = component.getNearestElemento((int)c._ot_Nodo, p, 0.1);
                if (n != null)
                {
                    if (nodi != "") nodi += ";";
                    nodi += n.getVarS("Nome");
                }
            }
            // Writes Link only when at least one node was found; it is not cleared when none are
            // found.
            if (nodi != "") this.setVar("Link", nodi);
        }

        public int[] getNodes()
        {
            if ((this.getExt() == "edimur" || this.getExt() == "edi") && Link != "")
            {
                List<int> ret = new List<int>();
                string[] nodi = Link.Split(';');
                // Fewer than three node names is treated as no usable link, and null is returned.
                if (nodi == null || nodi.Length < 3) return null;
                // The node names written by setLink are parsed as 16-bit integers; Convert.ToInt16
                // throws on non-numeric text or on values outside the short range.
                foreach (string n in nodi) ret.Add((int)Convert.ToInt16(n));
                return ret.ToArray();
            }
            else return null;
        }

        /// <summary>
        /// Restituisce un array di 2 valori double in cm:
        /// D[0]=Base (in cm) dell'oggetto (larghezza della sezione)
        /// D[1]=Altezza (in cm) dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual double[] getDimCalcSezione() { return null; }

        /// <summary>
        /// Restituisce un array di 2 valori double in cm:
        /// D[0]=Base (in cm) dell'oggetto (larghezza della sezione)
        /// D[1]=Altezza (in cm) dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual double[] getDimDrawSezione() { return null; }

        /// <summary>
        /// Empty hook for subclasses that build a load analysis.
        /// </summary>
        public virtual void createAnalisiCarichi(string tipo) { }

        /// <summary>
        /// Restituisce le coordinate del punto di ancoraggio all'interno del csiRegionBlock per permettere la giusta
        /// rotazione dell' eventuale csiLineBlock
        /// </summary>
        /// <returns></returns>
        public virtual point3D getPickPoint() { return new point3D(0, 0); }

        /// <summary>
        /// Restituisce il valore del peso proprio in kN/mq
        /// </summary>
        /// <returns></returns>
        public virtual double getPesoProprio()
        {
            double pp = 0;

            return pp;
        }

        /// <summary>
        /// Empty hook; the "Genera armature" command calls it, so only subclasses generate
        /// reinforcement.
        /// </summary>
        public virtual void generaArmature() { }

        public double getInclinazione(int dir)
        {
            // The slope is taken from the first edge only (vertex 0 to vertex 1), so at least two
            // vertices are needed.
            point3D[] l = loadCoords(0);
            if (dir == 0)
            {
                double dx = l[1].x - l[0].x;
                if (dx != 0)
                {
                    // Rise over run along X in degrees. Example: (0,0,0) to (2,0,2) gives
                    // atan2(2,2) = 45. An edge with no X extent returns 0.
                    double inc = Math.Atan2(l[1].z - l[0].z, dx) / Math.PI * 180;
                    return inc;
                }
                return 0;
            }
            else if (dir == 1)
            {
                double dy = l[1].y - l[0].y;
                if (dy != 0)
                {
                    double inc = Math.Atan2(l[1].z - l[0].z, dy) / Math.PI * 180;
                    return inc;
                }
                return 0;
            }
            else return 0;
        }

        /// <summary>
        /// Cancella i csiObj generati dal comando genera pannelli
        /// </summary>
        /// <param name="cadView"></param>
        public virtual void eliminaElementiGenerati(IEdsCADView cadView)
        {
            // Clears the data this component filed under "CampoSolaio" and this field's name. The
            // view argument is not used.
            this.component.clearData(425, "CampoSolaio", Nome);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            //ritrona la Shape2D dell'oggetto
            csiShape2D ret = csiRappresentazioneArea.getShape2D(this, mode, rif);

            point3D[] pol = this.loadCoords(0);
            // Works on copies of the stored vertices so that the translation below does not change
            // this.coords.
            point3D[] np = new point3D[this.coords.Length];
            for (int i = 1; i <= np.Length; i++) np[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);
            // Walks backwards so np[0] is shifted last. Every step subtracts np[0], and shifting
            // it first would turn every later subtraction into zero.
            foreach (point3D p in np.Reverse())
            {
                p.x -= np[0].x;
                p.y -= np[0].y;
            }
            double[] vals = csiRappresentazioneArea.calcGeometry(np);
            // The centroid of the polygon moved so that vertex 0 is at the origin places the
            // "solaio.dwg" symbol, rotated by rotZ.
            if (vals != null) ret.addAuxiliaryBlock(vals[1], vals[2], component.getBlocksPath() + "solaio.dwg", 1, 1, rotZ, "");
            return ret;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            double quota = 0;
            csiSolaio sol = (csiSolaio)component.getObject((int)c._ot_Solaio, "Nome", this.Solaio);
            // A missing slab leaves the level at 0 instead of failing.
            if (sol != null) quota = sol.getQuota();
            csiTipologia tip = getTipologia();
            // Without a typology there is no thickness H, so no solid is produced.
            if (tip == null) return null;

            csiShape3D vals = new csiShape3D();
            vals.color = csiColor.yellow;
            vals.color.Alpha = 50;
            this.coords = loadCoords(mode.drawmode);
            if (this.coords == null) return null;
            // H is in centimetres, so H / 100 gives the extrusion depth in metres.
            vals.makePolylineXY(this.coords, this.H / 100, true, true, true);
            // Shifts the solid by the reference frame plus the slab level, then down by its own
            // thickness relative to that level.
            vals.translate(rif.x, rif.y, rif.z + quota - H / 100);
            vals.setTooltip(objectName() + Nome);
            vals.setLink(this.csiType(), this.ID);
            return vals;
        }

        public virtual void drawSezioneTrasversale(csiDrawMode mode)
        {

        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
        }

        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                // The field takes its story from the object the CAD view is drawing, so it must be
                // created inside a story view.
                csiPiano p = (csiPiano)(req.view as IEdsCADView).getObjectDraw();
                if (p != null)
                {                    
                    this.Piano = p.Nome;
                    // In edimur/edi projects the slab is looked up from the story name, so
                    // isInPiano can locate the field through it.
                    if (this.getExt() == "edimur" || this.getExt() == "edi") this.Solaio = csiSolaio.getSolaioByPiano(component, p.Nome);
                }
                // Always relinks after creation, replacing any earlier Link when nodes are found
                // near the new vertices.
                this.setLink();
            }
        }

        public override double getSuperficie()
        {
            // Area of the base polygon; 0.01 is passed to the area routine together with the
            // polygon.
            return csiRappresentazioneArea.getSuperficie(loadCoords(0),0.01);
        }

        #region Inclinazioni
        /// <summary>
        /// Restituisce un array di valori double con le inclinazioni in x [0] e in y [1]
        /// </summary>
        /// <param name="elemRotZ"></param>
        /// <returns></returns>
        public double[] calcInclinazioni(double elemRotZ)
        {
            // Both factors start at 1, so zero slopes, or rotations other than multiples of 90,
            // leave the projection unchanged.
            double incX = 1;
            double incY = 1;
            if (InclX != 0)
            {
                // At 0 or 180 degrees InclX reduces the X factor; at 90 or 270 the axes swap.
                // Example: InclX 60 and rotation 90 give incY = 0.5 and incX = 1.
                if (elemRotZ == 0 || Math.Abs(elemRotZ) == 180)
                    incX = Math.Abs(Math.Cos(InclX * Math.PI / 180));
                else if (Math.Abs(elemRotZ) == 90 || Math.Abs(elemRotZ) == 270)
                    incY = Math.Abs(Math.Cos(InclX * Math.PI / 180));
            }
            if (InclY != 0)
            {
                if (elemRotZ == 0 || Math.Abs(elemRotZ) == 180)
                    incY = Math.Abs(Math.Cos(InclY * Math.PI / 180));
                else if (Math.Abs(elemRotZ) == 90 || Math.Abs(elemRotZ) == 270)
                    incX = Math.Abs(Math.Cos(InclY * Math.PI / 180));
            }
            double[] ret = { incX, incY };
            return ret;
        }
        #endregion
        #region Calcolo Azioni
        /// <summary>
        /// Restituisce automaticamente il carico di neve in kN/mq
        /// </summary>
        /// <returns></returns>
        public double calcNeve()
        {
            double qs = 0;
            // Reads the snow-action object at index 1; when there is none the load is 0.
            csiCalcAzioniNeve azNeve = (csiCalcAzioniNeve)component.getObject((int)c._ot_CalcAzioniNeve, 1);
            if (!object.Equals(azNeve, null))
            {
                // The value is read only after the editor call returns, so changes made in that
                // dialog are picked up.
                csiActionCommand.ShowDataEdit(component, this, azNeve.csiType(), azNeve.ID, true);
                qs = azNeve.qs;
            }
            return qs;
        }
        /// <summary>
        /// Restituisce il carico di vento in KN/mq
        /// </summary>
        /// <returns></returns>
        public double calcVento()
        {
            double qb = 0;
            csiCalcAzioniVento azVento = (csiCalcAzioniVento)component.getObject((int)c._ot_CalcAzioniVento, 1);
            if (!object.Equals(azVento, null))
            {
                csiActionCommand.ShowDataEdit(component, this, azVento.csiType(), azVento.ID, true);
                // The wind action's qb is divided by 1000 before being returned as the load.
                qb = azVento.qb / 1000;
            }
            return qb;
        }
        /// <summary>
        /// se esistono dati sufficenti in csiCalcAzioniSisma
        /// calcola il valore dell'accelerazione al suolo in g
        /// per il relativo SLU e passa il calcolo all'elemento
        /// </summary>
        /// <returns></returns>
        public double calcSisma()
        {
            double qag = 0;
            csiCalcAzioniSisma azSisma = (csiCalcAzioniSisma)component.getObject((int)c._ot_CalcAzioniSisma, 1);
            if (!object.Equals(azSisma, null))
            {
                csiActionCommand.ShowDataEdit(component, this, azSisma.csiType(), azSisma.ID, true);
                // The seismic action's ag is returned as it is, with no scaling.
                qag = azSisma.ag;
            }
            return qag;
        }
        #endregion
        /// <summary>
        /// Individua l'offset dal vertice 0 dell'oggetto
        /// sommando l'offset del Pick Point al vertice con le corrette inclinazioni
        /// </summary>
        /// <returns></returns>
        public point3D calcRifLoc()
        {
            point3D ret = new point3D(0.0,0.0);
            this.coords = loadCoords(0);
            // With no coordinates the offset is (0,0).
            if (object.Equals(coords, null)) return ret;
            ret.x = coords[0].x;
            ret.y = coords[0].y;
            // Polygons that do not have exactly four vertices keep the raw coordinates of vertex
            // 0, without subtracting the position.
            if (this.coords.Length != 4) return ret;
            // The vertex is chosen by rotation: 0→0, 90→1, 180→2, 270→3. Other angles use
            // the vertex of the multiple of 90 below them (45 uses 0, 200 uses 2); negative ones use 0.
            if (this.getRotZ() == 0)
            {
                ret.x = coords[0].x - this.getX(0);
                ret.y = coords[0].y - this.getY(0);
            }
            else if (this.getRotZ() == 90)
            {
                ret.x = coords[1].x - this.getX(0);
                ret.y = coords[1].y - this.getY(0);
            }
            else if (this.getRotZ() == 180)
            {
                ret.x = coords[2].x - this.getX(0);
                ret.y = coords[2].y - this.getY(0);
            }
            else if (this.getRotZ() == 270)
            {
                ret.x = coords[3].x - this.getX(0);
                ret.y = coords[3].y - this.getY(0);
            }
            else
            {
                if (this.getRotZ() < 90)
                {
                    ret.x = coords[0].x - this.getX(0);
                    ret.y = coords[0].y - this.getY(0);
                }
                else if (this.getRotZ() < 180)
                {
                    ret.x = coords[1].x - this.getX(0);
                    ret.y = coords[1].y - this.getY(0);
                }
                else if (this.getRotZ() < 270)
                {
                    ret.x = coords[2].x - this.getX(0);
                    ret.y = coords[2].y - this.getY(0);
                }
                else
                {
                    ret.x = coords[3].x - this.getX(0);
                    ret.y = coords[3].y - this.getY(0);
                }
            }
            return ret;
        }

        public override double calc(object sender, string varname, double value)
        {
            // Reached from the "..." buttons: G1, Qneve, Qvento and E return a fresh value, and
            // any other name keeps the current value.
            if (varname.Equals("G1"))
                return getPesoProprio();
            else if (varname.Equals("G2"))
            {
                string arg = getLink() + "|G2";
                // The static default makes elementary loads created in the editor inherit this
                // field's "link|G2" key, which the G2 getter sums.
                csiCaricoElementare.LinkDefault = arg;
                csiActionCommand.ShowListEditor(component, this, (int)c._ot_CaricoElementare, "Carichi Permanenti non strutturali", true, "Link='" + arg + "'");
                // Returns the old value, because G2 is summed again from the elementary loads on
                // its next read.
                return value;
            }
            else if (varname.Equals("Qneve"))
                return calcNeve();
            else if (varname.Equals("Qvento"))
                return calcVento();
            else if (varname.Equals("E"))
                return calcSisma();
            else return value;
        }

        #region Properties

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Solaio di appartenenza")]
        [Category("B) Posizione")]
        public string Solaio
        {
            get
            {
                return getVarS("Solaio");
            }
            set
            {
                this.setVar("Solaio", value);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Altezza totale del solaio")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            // Reads the typology's 3D height in centimetres and stores it as H on every access; a
            // null typology or shape throws here.
            get { return this.setVarD("H", this.getTipologia().Forma3D.getAltezza(uSdM_L.cm)); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie del campo")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Recomputed from the polygon and stored on every read.
            get { return this.setVarD("Superficie", this.getSuperficie()); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Quota calpestio del solaio")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            get
            {
                csiPiano p = (csiPiano)getObjPiano();
                double qc = 0;
                // Walking level is the story's quota_pc plus the Z of vertex 0; with no story it
                // is 0.
                if (p != null) qc = p.quota_pc + getZ(0);
                return this.setVarD("Qc", qc);
            }
        }

        [SdMAttribute(uSdM.grado_sg, uSdM.grado_sg)]
        [Description("Inclinazione nella direzione X")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InclX
        {
            get { return getVarD("InclX"); }
            set { setVar("InclX", value); }
        }

        [SdMAttribute(uSdM.grado_sg, uSdM.grado_sg)]
        [Description("Inclinazione nella direzione Y")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InclY
        {
            get { return getVarD("InclY"); }
            set { setVar("InclY", value); }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Decimal(3)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Peso proprio")]
        [Description("Peso proprio solaio\nusare il pulsante (...) per calcolo automatico")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G1
        {
            get 
            {
                // A stored 0 counts as not computed: the getter computes the self-weight and
                // stores it, so G1 cannot stay 0 unless getPesoProprio returns 0.
                double G1 = getVarD("G1");
                if (G1 == 0)
                {
                    G1 = getPesoProprio();
                    this.setVar("G1", G1);
                }
                return G1;
            }
            set
            {
                this.setVar("G1", value);
            }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Permanenti non strutturali")]
        [Description("Carichi permanenti non strutturali  (Es: massetto,pavimento,intonaco,tramezzi,etc.)\n\rUsare il pulsante per aggiungere alla lista")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G2
        {
            get
            {
                // Always replaced by the sum of the elementary loads filed under this field's link
                // with "|G2", so a value set directly is overwritten on the next read.
                return setVarD("G2", csiCaricoElementare.calc(component, this.getLink() + "|G2"));
                
            }
            set
            {
                this.setVar("G2", value);
            }
        }

        /// <summary>
        /// Offers fixed drop-down lists: the project's stories for Piano and the variable-load
        /// kinds for TipoQk. Any other property gets no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            //true means show a combobox
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            //true will limit to list. false will show the list, but allow free-form entry
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                //create a string list
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("TipoQk"))
                    return new StandardValuesCollection(csiComponent._ListofQacc);
                else return null;
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Tipo di carico variabile")]
        [Description("Tipo di carico variabile")]
        [Category(catCarichi)]
        [Position(0, -1, -1)]
        public string TipoQk
        {
            get
            {

                // Defaults to the first variable-load kind when nothing valid is stored.
                return this.getCheckString("TipoQk", csiComponent._ListofQacc[0]);
            }
            set
            {
                setVar("TipoQk", value);
                // Setting the kind also copies qk from the load condition with that Descrizione;
                // an unknown kind leaves Qk unchanged.
                csiCondizioneCarico csiObj = (csiCondizioneCarico)component.getObject((int)c._ot_CondizioneCarico, "Descrizione", value);
                if (!object.Equals(csiObj, null)) Qk = csiObj.qk;
            }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [DisplayName("Carichi variabili")]
        [Description("Carichi variabili")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qk
        {
            get { return getVarD("Qk"); }
            set { setVar("Qk", value); }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Neve")]
        [Description("Eventuale carico dovuto alla neve")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qneve
        {
            get { return getVarD("Qneve"); }
            set { setVar("Qneve", value); }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Vento")]
        [Description("Eventuale carico dovuto al vento")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qvento
        {
            get { return getVarD("Qvento"); }
            set { setVar("Qvento", value); }
        }

        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Sisma")]
        [Description("Carico sismico in caso di sbalzi")]
        [Category(catCarichi)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E
        {
            get { return getVarD("E"); }
            set { setVar("E", value); }
        }

        [Browsable(false)]
        public double qc
        {
            get
            {
                csiRifInfo rif = getRif();
                // Unlike Qc, this adds vertex 0's Z to the reference frame's z, not to the story's
                // walking level.
                return rif.z+getZ(0);
            }
        }
        #endregion
    }
}
