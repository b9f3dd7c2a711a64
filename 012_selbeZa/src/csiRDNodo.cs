/*
 * Models one node of a drainage network (a junction, storage, outfall or diverter) as a graph
 * object whose values live in the base class's variable store, read and written by name through
 * getVarS, getVarD and setVar. The property grid, table and chart layers use the attributed
 * properties, getHideProperties, getCommands and checkActionCommand, and the nested converter's
 * dropdown lists. Drawing goes through draw, which picks getShape2D, drawProfilo or a GIS point
 * depending on the view. Interactive creation runs newGraphObject, then onBeforeGraphCreate, the
 * command switch, and then onAfterGraphCreate. Storage surface and volume are derived in recalc.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace selbeZa
{
    public class csiRDNodo : csiObject
	{
		//--------------------------------------------------
		private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Claiming standard values makes the property grid offer a dropdown for every property
            /// that uses this converter.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values limit the property to the listed entries, so free text
            /// cannot be typed in.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            
            /// <summary>
            /// Picks the list by the name of the property being edited. Any property name other
            /// than the four handled here gets null, meaning no list. The style list is the shared
            /// static array filled by init, so it stays null until a node has been initialised.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Stile")) return new StandardValuesCollection(_ListofStili);
                else if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("QScar")) return new StandardValuesCollection(_ListofQScar);
                else if (context.PropertyDescriptor.Name.Equals("FormaVasca")) return new StandardValuesCollection(_ListofForma);
                else return null;
            }
        }
        /// <summary>
        /// Static, so it is shared by every node. It is filled by init from the component's list of
        /// styles for this object name, and the Stile getter and the converter both read it.
        /// </summary>
        private static string[] _ListofStili = null;
        /// <summary>
        /// The order matters: entry 0, "giunzione", is the default passed by the Tipo getter, and
        /// the same strings are compared throughout the class and used in the table filters in
        /// getCommands.
        /// </summary>
        private static string[] _ListofTipo = new string[] { "giunzione", "accumulo", "scarico", "deviatore" };
        /// <summary>
        /// Choices for QScar. Entry 0 is the default passed by the QScar getter, and the chosen
        /// entry sets how Q is read, as its Description explains.
        /// </summary>
        private static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };
        /// <summary>
        /// Entry 0, "Rettangolare", is the default for FormaVasca. getSuperficie treats every other
        /// value as circular.
        /// </summary>
        private static string[] _ListofForma = new string[] { "Rettangolare", "Circolare" };
        //--------------------------------------------------
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
		private const string catGiunzione = "C) Giunzione";
		private const string catAccumulo = "K) Accumulo";
        private const string catScarico = "K) Scarico";
        private const string catDeviatore = "K) Deviatore";
        private const string catRisultati = "R) Risultati";
		//--------------------------------------------------
        public csiRDNodo(csiComponent component) : base(component) { }

		/// <summary>
		/// Unlike the one-argument constructor used by add, this one always runs init, so the style
		/// list is loaded.
		/// </summary>
		public csiRDNodo(csiComponent component, int index) : base(component, index)
		{
			init();
		}

        /// <summary>
        /// Lets the caller delay init. When bInit is false, the style list and the default style
        /// are not set up by this constructor.
        /// </summary>
        public csiRDNodo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }

        /// <summary>
        /// The name comes from the component's next free "Nome" for this type. Each new node starts
        /// with the plain "Nodo" style.
        /// </summary>
        public override void setDefault() { 
            base.setDefault();
            Nome = component.getNextName(csiType(), "Nome", "");
            Stile = "Nodo";
        }

        /// <summary>
        /// The style list must be loaded before the Stile check below. While _ListofStili is null,
        /// the Stile getter returns "(non assegnato)".
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", objectName(), true);
            // A node with no style, or with the placeholder, is given "Nodo". setVar is used so
            // the Stile setter's redraw is skipped.
            if(Stile.Equals("") || Stile.Equals("(non assegnato)")) setVar("Stile", "Nodo");
        }

        public override string objectName() { return "RDNodo"; }
        public override string objectListName() { return "Nodi"; }
        public override int csiType() { return (int)drawObject.ID.nodoSWMM; }
        public override int getIcon(int mode) { return 15; }
        public override string getPropKeyName() { return "Nome"; }
        /// <summary>
        /// Builds a multi-line text. Example: a storage node "V1" at 12.3 m with catchments B1 and
        /// B2 totalling 25000 m² gives "accumulo.V1 Z=12.3", then "Bacini: [B1 B2]", then
        /// "Totale-&gt;2.5 ha". Plain junctions show the prefix "Nodo" instead of their type.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string sTT = ( Tipo != "giunzione" ) ? Tipo : "Nodo";
            string sTooltip = sTT + "." + Nome + " Z=" + Elevazione.ToString("0.##");
            double[] aDati = getDatiArea();
            // The catchment lines appear only when the summed area is non-zero, so a node with no
            // catchments draining to it gets no such lines.
            if (aDati[0] != 0)
            {
                sTooltip += "\nBacini: " + getNomiBacini();
                sTooltip += "\nTotale->" + (aDati[0] / 10000).ToString("0.##") + " ha";
            }
            // Qs is stored in m³/s and multiplied by 1000 for display. For example, 0.0125 is
            // shown as "Qscar->12.5 l/s".
            if (Tipo == "scarico")
            {
                sTooltip += "\nQscar->" + (Qs * 1000).ToString("0.##") + " l/s";

            }
            return sTooltip;
        }

        /// <summary>
        /// The hidden set depends on the simulation mode, Tipo and FormaVasca. Those properties
        /// must therefore be current when the grid asks for this list.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lstHide = new List<string>(base.getHideProperties());//Importante! Aggiungere a quelle base
            bool bSimul = ((csiRetiDeflusso)component).IsSimulation();
            // Outside a simulation, the result fields and the SWMM depth and area inputs are
            // hidden. The junction, storage and outfall groups are then trimmed by Tipo. A
            // "deviatore" node gets no extra hiding.
            if (!bSimul) 
            {
                lstHide.Add("TempoSimul");
                lstHide.AddRange(new string[] { "LivIniziale", "SuppAltezza", "AreaAllagabile" });
                lstHide.AddRange(new string[] { "ResLivello", "ResCarico", "ResVolume", "ResAfflussoLat", "ResAfflussoTot", "ResOverflow" });
                if (Tipo.Equals("giunzione")) lstHide.AddRange(new string[] { "QScar", "Q", "Qs", "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
                else if (Tipo.Equals("accumulo"))
                {
                    lstHide.AddRange(new string[] { "QScar", "Q", "Qs" });
                    // A rectangular tank hides only the diameter. Any other shape hides length and
                    // width, which matches the choice made in getSuperficie.
                    if (FormaVasca == "Rettangolare") lstHide.AddRange(new string[] { "DiamVasca" });
                    else lstHide.AddRange(new string[] { "LungVasca", "LargVasca" });
                }
                else if (Tipo.Equals("scarico")) lstHide.AddRange(new string[] { "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
            }
            else 
            {
                // In simulation mode the outfall quantities are hidden for every type first. The
                // per-type lists below then add the fields specific to each type.
                lstHide.AddRange(new string[] { "QScar", "Q", "Qs"});

                if (Tipo.Equals("giunzione")) lstHide.AddRange(new string[] { "QScar", "Q", "Qs", "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
                else if (Tipo.Equals("accumulo"))
                {
                    // During a simulation, storage nodes also hide the junction depth, ponding and
                    // dry-weather flow inputs.
                    lstHide.AddRange(new string[] { "QScar", "Q", "Qs", "MaxAltezza", "LivIniziale", "SuppAltezza", "AreaAllagabile", "Qe" });
                    if (FormaVasca == "Rettangolare") lstHide.AddRange(new string[] { "DiamVasca" });
                    else lstHide.AddRange(new string[] { "LungVasca", "LargVasca" });
                }
                else if (Tipo.Equals("scarico")) lstHide.AddRange(new string[] { "Livello", "LivelloMin", "LivelloMax", "FormaVasca", "LungVasca", "LargVasca", "DiamVasca", "SupVasca", "VolVasca" });
            }
            return lstHide.ToArray();
        }

        public override string getNewObjectName() { return "Crea nodo"; }
        /// <summary>
        /// The labels offered here contain the words that onBeforeGraphCreate searches for to set
        /// Tipo and Stile. Outside a simulation only storage nodes can be created from this list.
        /// </summary>
        public override string[] getNewObjectList(int drawmode) {
            bool bSimul = ((csiRetiDeflusso)component).IsSimulation();
            if (bSimul) return new string[] { "Crea nodo accumulo", "Crea nodo scarico", "Crea nodo deviatore" };
            else return new string[] { "Crea nodo accumulo" };
        }

        /// <summary>
        /// Returns the first node of type ot_type whose planar distance from pt is strictly less
        /// than prec. Example: with prec 0.5, a node at (10,10) and pt at (10.3,10.4) gives d =
        /// 0.5, which does not match. Null is returned when nothing matches or the list is null.
        /// </summary>
        public static csiRDNodo find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (!object.Equals(objs, null))
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // Every object returned for ot_type is cast to csiRDNodo, so ot_type must
                    // yield only nodes, or the cast throws.
                    csiRDNodo nd = (csiRDNodo)objs[i - 1];
                    double d = Math.Sqrt(Math.Pow(nd.X - pt.x, 2) + Math.Pow(nd.Y - pt.y, 2));
                    if (d < prec) return nd;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks a node up by its "Nome" key within the node type only.
        /// </summary>
        public static csiRDNodo find(csiComponent component, string Nome)
        {
            return (csiRDNodo)component.getObject((int)drawObject.ID.nodoSWMM, "Nome", Nome);
        }

        /// <summary>
        /// In insert mode the duplicate-name test runs before the empty-name test. In other modes
        /// only a missing name is rejected.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if(mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente"); 
            else if (Nome.Equals(""))
               return csiCheck.getFalse("Nome mancante"); 
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// In this class setZ does nothing and getZ returns 0. They are virtual, so any stored
        /// height depends on an override.
        /// </summary>
        public virtual void setZ(double z) {}
        public virtual double getZ() { return 0; }
        /// <summary>
        /// GIS syncing needs both the application's GIS flag for this extension and a georeferenced
        /// component.
        /// </summary>
        public virtual bool isGis() { return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component); }

        /// <summary>
        /// Builds a node from SWMM-style values. The data row and defaults come first, so every
        /// argument overrides the defaults. The Nome setter still runs its key check, so a name
        /// that is already taken leaves the generated default name in place.
        /// </summary>
        public static csiRDNodo add(csiComponent component, string Nome, 
            double X, double Y, string Description, string Tag,
            double InvertEl, double MaxDepth, double InitialDepth, double SurchargeDepth, double PondedArea)
        {
            csiRDNodo nd = new csiRDNodo(component);
            nd.createDataRow();
            nd.setDefault();
            nd.Nome = Nome;
            nd.Stile = "Nodo";
            nd.X = X;
            nd.Y = Y;
            nd.Descrizione = Description;
            nd.Tag = Tag;
            nd.Elevazione = InvertEl;
            nd.MaxAltezza = MaxDepth;
            nd.LivIniziale = InitialDepth;
            nd.SuppAltezza = SurchargeDepth;
            nd.AreaAllagabile = PondedArea;

            // Registers the fully filled node with the component only after all fields are set.
            component.addNewObject(nd);
            return nd;
        }

        //--------------------------------------------------------------------------
        public double[] getDatiArea()
        {
            double dArea = 0;
            csiObject[] objs = component.getObjects((int)drawObject.ID.areaSWMM, "Recapito", getGoodLinkName());
            if (objs != null && objs.Length != 0)
            {
                foreach (csiRDBacino o in objs) dArea += o.Area;
            }
            return new double[] { dArea, 0 };
        }
        
        //--------------------------------------------------------------------------
        public string getNomiBacini()
        {
            string sNomi = "[";
            csiObject[] objs = component.getObjects((int)drawObject.ID.areaSWMM, "Recapito", getGoodLinkName());
            if (objs != null && objs.Length != 0)
            {
                foreach (csiRDBacino o in objs)
                {
                    // A separator is added only after the first name, which is detected by the
                    // string still being just "[".
                    if (sNomi != "[") sNomi += " ";
                    sNomi += o.Nome;
                }
            }
            sNomi += "]";
            return sNomi;
        }

        /// <summary>
        /// The name argument is ignored; both derived values are always recomputed. The surface is
        /// stored first because the volume reads SupVasca back. Example: a 4×2.5 rectangle with
        /// levels 1 to 3 gives 10 m² and 20 m³.
        /// </summary>
        public override bool recalc(string name)
        {
            setVar("SupVasca", getSuperficie());
            setVar("VolVasca", SupVasca * (LivelloMax - LivelloMin));
            return true;
        }

        /// <summary>
        /// A rectangle gives length times width. Every other shape is treated as circular, giving
        /// πd²/4; a 2 m diameter gives about 3.14 m².
        /// </summary>
        public double getSuperficie()
        {
            if (FormaVasca == _ListofForma[0])
            {
                return LungVasca * LargVasca; //superficie rettangolo
            }
            else 
            {
                return Math.PI * DiamVasca * DiamVasca / 4; //superficie circolare
            }
        }
        //----------------------------------------------------------------------------
		public override void moveLocation(csiDrawMode mode, double dx, double dy) {
            this.X += dx;
            this.Y += dy;
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject drw = component.getDrawObject(mode.view);
            // In the plan view the CAD position is stored and the GIS copy is updated from it when
            // georeferencing applies. In the GIS view the reverse update runs.
            if (mode.drawmode == (int)drawView.ID.nAll) {
                setX(mode.drawmode, X);
                setY(mode.drawmode, Y);
                double zz = 0.0;
                zz = 0.0;
                setZ(zz);
                if (isGis()) { csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z)); }
            }
            else if (mode.drawmode == (int)drawView.ID.gis) {
                setX(mode.drawmode, X);
                setY(mode.drawmode, Y);
                double zz = 0.0;
                zz = 0.0;
                setZ(zz);
                csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
            }
            csiRifInfo rif = null;
            {
                // Only creation from an entity or layer keeps the incoming Z. Every other path
                // resets it to 0 through setZ.
                if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer"))) setZ(Z);
                else { double zz = 0.0; zz = 0.0; setZ(zz); }
            }
            //------------------------
            //Richiesta quota
            if (req != null && req.bQuery && req.query.Equals("Crea con quota"))
            {
                string sQuota = ExtConvert.ToString(getZ());
                csiRDRete rete = (csiRDRete)component.getMainObject();
                if (rete != null && rete.usaDTM) sQuota = ExtConvert.ToString(rete.getZ(X, Y, uSdM.m, true));
                sQuota = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", sQuota, 200);
                if (!sQuota.Equals(""))
                {
                    setZ(ExtConvert.ToDouble(sQuota));
                    redraw(mode);
                }
            }
            return true;
        }

        /// <summary>
        /// Prepares a new-object command around a fresh default prototype of this type. The before
        /// and after hooks are called on that prototype, not on this instance, around the command
        /// switch.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            req.ac = new csiActionCommand();
            req.ac.cmd = (int)cmdMode.ID.newObject;
            req.ac.target = req.view;
            // Index 0 asks the component for an object of this type. It then gets its own data row
            // and defaults before the command uses it.
            req.ac.csiObj = component.getObject(csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = component;

            if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
            component.switchCommand(req.view, req.ac);
            if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onAfterGraphCreate(req);
            return true;
        }

        //----------------------------------------------------------------------------
        public void updateLink(csiDrawMode mode)
        {
		    string name = this.Nome;
		    // Single quotes are doubled so that a name containing an apostrophe does not break the
		    // filter expression below.
		    string filterName = (name ?? "").Replace("'", "''");
		    int[] ot_types = new int[] { (int)drawObject.ID.tubo };
		    for(int i = 1; i <= ot_types.Length; i++) {
                csiObject[] links = component.getObjectsFS(ot_types[i - 1], "Origine='" + filterName + "' OR Recapito='" + filterName + "'", "");
                if (links != null)
                {
                    foreach (csiObject link in links)
                    {
                        // The end is chosen by "Origine" first. A pipe whose origin and
                        // destination are both this node only has its first vertex moved.
                        if (link.getVarS("Origine").Equals(name))
                        {
                            point3D[] pt = link.loadCoords(mode.drawmode);
                            // Pipes with fewer than two stored points are skipped, since there
                            // would be no distinct end to move.
                            if (pt != null && pt.Length >= 2)
                            {
                                pt[0] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                link.saveCoords(mode.drawmode, pt);
                                link.redraw();
                            }
                        }
                        else if (link.getVarS("Recapito").Equals(name))
                        {
                            point3D[] pt = link.loadCoords(mode.drawmode);
                            if (pt != null && pt.Length >= 2)
                            {
                                pt[pt.Length - 1] = new point3D(getX(mode.drawmode), getY(mode.drawmode));
                                link.saveCoords(mode.drawmode, pt);
                                link.redraw();
                            }
                        }
                    }
                }
            }
        }
        //---------------
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Sets the type from words in the creation label from getNewObjectList. The checks run
            // in order and the first match wins. A label with none of the words gives a junction
            // and keeps the current style. A null query changes nothing.
            if (req.query != null)
            {
                if (req.query.Contains("accumulo"))
                {
                    this.Tipo = "accumulo";
                    Stile = "NodoAccumulo";
                }
                else if (req.query.Contains("scarico"))
                {
                    Tipo = "scarico";
                    Stile = "NodoScarico";
                }
                else if (req.query.Contains("deviatore"))
                {
                    Tipo = "deviatore";
                    Stile = "NodoDeviatore";
                }
                else
                {
                    Tipo = "giunzione";
                }
            }           
        }

        /// <summary>
        /// Runs after placement and asks for the invert elevation. The default is "0", or the DTM
        /// height at the node's plan position. An empty answer keeps the current Elevazione.
        /// </summary>
        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            string sElev = "0";
            csiRDRete rete = (csiRDRete)component.getMainObject();
            if (rete != null && rete.usaDTM) sElev = ExtConvert.ToString(rete.getZ(getX(0), getY(0), uSdM.m, true));
            sElev = csiActionCommand.getInputNumber(component, this, "Elevazione", "", sElev, 250);
            if(sElev != string.Empty)
            {
                Elevazione = Convert.ToDouble(sElev);
                redraw();
            }
        }
        //----------------------------------------------------------------------
        public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<String, csiActionCommand> cmds = base.getCommands();
			if(cmds == null) cmds = new Dictionary<string, csiActionCommand>();
			//----
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = (int)cmdMode.ID.dialogProperty;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = 14;
			ac.bCADView = true;
			ac.bDataListView = true;
			cmds.Add(ac.title, ac);
        //----
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)cmdMode.ID.run;
            ac.cmd_cad = (int)cmdMode.ID.dialogProperty;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.drawmode = (int)drawView.ID.item;
            cmds.Add(ac.title, ac);
        //----
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)cmdMode.ID.run;
            ac.cmd_cad = (int)cmdMode.ID.select;
            ac.mode = (int)cmdMode.ID.gisPlace;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Localizza";
            ac.icon = 320;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            cmds.Add(ac.title, ac);
        //----
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)cmdMode.ID.dataList;
            ac.bRO = true;  //true modificabile false non Read Only
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 0;
            ac.title = "Tutti i nodi";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "";
            cmds.Add(ac.title, ac);
        //----
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)cmdMode.ID.dataList;
            ac.bRO = true;  //true modificabile false non Read Only
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 1;
            ac.title = "Nodi giunzione";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='giunzione'";
            cmds.Add(ac.title, ac);
        //----
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)cmdMode.ID.dataList;
            ac.bRO = true;  //true modificabile false non Read Only
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Nodi accumulo";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='accumulo'";
            cmds.Add(ac.title, ac);
        //----
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)cmdMode.ID.dataList;
            ac.bRO = true;  //true modificabile false non Read Only
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 3;
            ac.title = "Nodi scarico";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='scarico'";
            cmds.Add(ac.title, ac);
        //----
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)cmdMode.ID.dataList;
            ac.bRO = true;  //true modificabile false non Read Only
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 4;
            ac.title = "Nodi deviatore";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='deviatore'";
            cmds.Add(ac.title, ac);

            //grafico nodi
            bool bSimul = ((csiRetiDeflusso)component).IsSimulation();
            // The chart command is offered only in simulation mode, because the charted values are
            // simulation results.
            if (bSimul)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)cmdMode.ID.chart;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Grafico";
                ac.icon = 250;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                ac.bGISView = true;
                cmds.Add(ac.title, ac);
            }
         return cmds;
		}

        /// <summary>
        /// Sets the visible columns for the node tables by mode. Each type's table adds its own
        /// fields, for example the levels for storage and the discharge fields for outfalls. Other
        /// commands pass through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)cmdMode.ID.dataList) //Personalizzazione tabella
            {
                if (ac.mode == 0) ac.columns = "Nome;X;Y;Tipo;Elevazione";
                else if (ac.mode == 1) ac.columns = "Nome;X;Y;Tipo;Elevazione;Qe";
                else if (ac.mode == 2) ac.columns = "Nome;X;Y;Tipo;Elevazione;Livello;LivelloMin;LivelloMax";
                else if (ac.mode == 3) ac.columns = "Nome;X;Y;Tipo;Elevazione;QScar;Q;Qs";
                else if (ac.mode == 4) ac.columns = "Nome;X;Y;Tipo;Elevazione";
            }
            return ac;
        }

        /// <summary>
        /// Uses "SwmmNode.dwg" at scale 1 unless the node's style asks for a plan block. An empty
        /// or placeholder block name gives null, meaning nothing is drawn.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) //Shape2D
        {
            csiStile stile = component.getStile(this.Stile);
            string blk = "SwmmNode.dwg";
            double sbl = 1;
            if (stile != null)
            {
                if (stile.VistaPianta.Equals("Blocco"))
                {
                    blk = stile.BloccoPianta;
                    sbl = stile.ScalaBloccoPianta;
                }
            }
            //----
            csiShape2D shape = new csiShape2D(this);
            //----------------
            if (blk.Equals("") || blk.Equals("(non assegnato)")) return null;
            //----------------
            if (mode.drawmode == (int)drawView.ID.nAll)
            {
                // A block name without an extension is treated as a folder. Example: "Pozzo"
                // resolves to the blocks path followed by "Pozzo\Pozzo.xy.dwg". If the file is
                // missing, null is returned.
                string blk_file = component.getBlocksPath() + blk;
                if (Path.GetExtension(blk).Equals("")) blk_file = component.getBlocksPath() + blk + "\\" + blk + ".xy.dwg";
                if (!File.Exists(blk_file)) return null;
                shape.setBlock(blk_file, sbl, sbl, 0, "");
                shape.setTooltip(getTooltip(mode));
                shape.setLink(csiType(), ID);
                shape.translate(X, Y);
            }
            // In views other than the plan, the returned shape has no block, tooltip or position
            // set.
            return shape;
        }

        /// <summary>
        /// Draws on the node's own layer and restores the previous layer at the end. The layer
        /// switch therefore wraps every view branch, including the references drawn first.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject drw = component.getDrawObject(mode.view);
            mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, (int)drawLayer.ID.normal, true);
            string layer_old = mode.view.changeLayer(this.getLayerName(mode));
            //----
            component.drawReferences(mode, getLink());
            //----
            if (mode.drawmode == (int)drawView.ID.nAll) {        
                csiRifInfo rif = this.getRif(drw);
                csiShape2D shape = this.getShape2D(mode, rif);
                if(shape != null) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == (int)drawView.ID.longitudinal) {
                csiRifInfo rif = drw.getChildRif(this);
                this.drawProfilo(mode, rif);
            }
            else if (mode.drawmode == (int)drawView.ID.gis) {
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                Bitmap img = null;
                csiStile stile = component.getStile(this.Stile);
                if (stile != null && !stile.ImmagineMappa.Equals(""))
                {
                    // If the style's map image cannot be loaded, the error is swallowed and the
                    // point is added with a null image.
                    try
                    {
                        Image imgMappa = Image.FromFile(component.getMapImagesPath() + stile.ImmagineMappa);
                        img = (Bitmap)imgMappa;
                    }
                    catch { }
                }
                mode.gisView().addPoint(getX(mode.drawmode), getY(mode.drawmode), img);
            }
            //------------
            mode.view.changeLayer(layer_old);
        }

        //-----------------------------------
        public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
		{
            csiPozzetto.rif = rif;
			string tooltip = getTooltip(mode);
            IEdsCADView cad = mode.cadView();
            cad.setTooltip(tooltip);
            ((IEdsDrawView)cad).setLink(getLink());
            cad.addRectangle(csiColor.green, "VUOTO", rif.x, this.Elevazione * rif.sc2 + rif.y, 0.5 * rif.sc, this.MaxAltezza * rif.sc2, 0); 
        }
        //---------------------
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A key that is already taken is not stored; showPrimaryKey is called instead, and the
            // old name stays.
            set { if(checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }
        [Description("Stile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile 
        { 
            // Until init has loaded the style list, the getter returns "(non assegnato)". After
            // that, the first loaded style is passed to getCheckString with the stored value. The
            // setter redraws because the style picks the drawn block and map image.
            get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; } 
            set { setVar("Stile", value); redraw(); } 
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X")]
        [Description("Coordinata X")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X 
        { 
            get { return getVarD("X"); } 
            set { setVar("X", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y")]
        [Description("Coordinata Y")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y 
        { 
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }
        [Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione 
        { 
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Tag")]
        [Category(catGenerale)]
        public string Tag 
        { 
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }
        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string Tipo 
        { 
            // Tipo drives getHideProperties, the tooltip prefix, the table filters and the
            // creation hooks. Its strings must therefore match _ListofTipo exactly.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Elevazione")]
        [Description("Elevazione")]
        [Category(catPosizione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Elevazione 
        { 
            get { return getVarD("Elevazione"); }
            set { setVar("Elevazione", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza massima")]
        [Description("Altezza massima")]
        [Category(catGiunzione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double MaxAltezza 
        { 
            get { return getVarD("MaxAltezza"); }
            set { setVar("MaxAltezza", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Livello iniziale")]
        [Description("Livello iniziale")]
        [Category(catGiunzione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LivIniziale 
        { 
            get { return getVarD("LivIniziale"); }
            set { setVar("LivIniziale", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Supplemento di profondità")]
        [Description("Supplemento di profondità")]
        [Category(catGiunzione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SuppAltezza 
        { 
            get { return getVarD("SuppAltezza"); }
            set { setVar("SuppAltezza", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Area allagabile")]
        [Description("Area allagabile")]
        [Category(catGiunzione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaAllagabile
        { 
            get { return getVarD("AreaAllagabile"); }
            set { setVar("AreaAllagabile", value); }
        }
        /// <summary>
        /// Dry-weather flow is hidden for storage nodes during a simulation.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata in tempo secco")]
        [Description("Portata nel periodo secco")]
        [Category(catGiunzione)]
        public double Qe
        {
            get { return getVarD("Qe"); }
            set { setVar("Qe", value); }
        }
        [DisplayName("Tipo portata")]
        [Description("Tipo di portata scaricata")]
        [Category(catGiunzione)]
        [TypeConverter(typeof(objStringConverter))]
        public string QScar
        {
            // How Q is read depends on this choice, as Q's Description shows.
            get { return getCheckString("QScar", _ListofQScar[0]); }
            set { setVar("QScar", value); }
        }
        [DisplayName("Quantità da scaricare")]
        [Description("-Qnota->valore in [mc/s]\r\n-%Q->valore in % sulla portata di pioggia in arrivo\r\n-kQn->numero di volte Qn\n-Qp-kQn->numero di volte Qn")]
        [Category(catScarico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
        /// <summary>
        /// Read-only here. In this class it is only displayed, for example in the tooltip converted
        /// to l/s.
        /// </summary>
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Quantità scaricata")]
        [Description("")]
        [Category(catScarico)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qs
        {
            get { return getVarD("Qs"); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Livello della vasca")]
        [Category(catAccumulo)]
        public double Livello
        {
            get { return getVarD("Livello"); }
            set { setVar("Livello", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Livello minimo")]
        [Description("Livello minimo della vasca")]
        [Category(catAccumulo)]
        public double LivelloMin
        {
            get { return getVarD("LivelloMin"); }
            set { setVar("LivelloMin", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Livello massimo")]
        [Description("Livello massimo della vasca")]
        [Category(catAccumulo)]
        public double LivelloMax
        {
            get { return getVarD("LivelloMax"); }
            set { setVar("LivelloMax", value); }
        }


        //Risultati-----------------------------
        [DisplayName("Tempo simulazione")]
        [Description("Tempo simulazione")]
        [Category(catRisultati)]
        public string TempoSimul
        {
            // Each read stores the simulation object's current date as text through setVarS and
            // returns what that call gives back.
            get { return setVarS("TempoSimul", component.getSimulObject().DataCorrente.ToString()); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Livello")]
        [Description("Livello massimo")]
        [Category(catRisultati)]
        public double ResLivello
        {
            get { return getVarD("ResLivello"); }
            set { setVar("ResLivello", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Carico")]
        [Description("Carico massimo")]
        [Category(catRisultati)]
        public double ResCarico
        {
            get { return getVarD("ResCarico"); }
            set { setVar("ResCarico", value); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume")]
        [Description("Volume massimo")]
        [Category(catRisultati)]
        public double ResVolume
        {
            get { return getVarD("ResVolume"); }
            set { setVar("ResVolume", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Afflusso laterale")]
        [Description("Afflusso laterale")]
        [Category(catRisultati)]
        public double ResAfflussoLat
        {
            get { return getVarD("ResAfflussoLat"); }
            set { setVar("ResAfflussoLat", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Afflusso totale")]
        [Description("Afflusso totale")]
        [Category(catRisultati)]
        public double ResAfflussoTot
        {
            get { return getVarD("ResAfflussoTot"); }
            set { setVar("ResAfflussoTot", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Overflow")]
        [Description("Overflow")]
        [Category(catRisultati)]
        public double ResOverflow
        {
            get { return getVarD("ResOverflow"); }
            set { setVar("ResOverflow", value); }
        }

		[DisplayName("Forma")]
		[Description("Forma della luce")]
		[Category(catAccumulo)]
		[TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
		public string FormaVasca 
		{ 
			get { return getCheckString("FormaVasca", _ListofForma[0]); } 
			set { setVar("FormaVasca", value); } 
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category(catAccumulo)]
		public double LungVasca 
        { 
            get { return getVarD("LungVasca"); }
            set { setVar("LungVasca", value); }
        }
		[SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [Category(catAccumulo)]
		public double LargVasca 
        { 
            get { return getVarD("LargVasca"); }
            set { setVar("LargVasca", value); }
        }
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Diametro")]
		[Description("Diametro della luce circolare")]
		[Category(catAccumulo)]
		public double DiamVasca 
        { 
            get { return getVarD("DiamVasca"); }
            set { setVar("DiamVasca", value); }
        }
		[SdM(uSdM.mq, uSdM.ftsq)]
		[DisplayName("Superficie")]
		[Description("Superficie della vasca")]
		[Category(catAccumulo)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupVasca 
		{ 
			get { return getVarD("SupVasca"); } 
		}
		[SdM(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume")]
		[Description("Volume della vasca")]
		[Category(catAccumulo)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double VolVasca 
		{ 
			get { return getVarD("VolVasca"); } 
		}
		//--------------------------
		public override string[] getChartList() { return new string[] { "Livello", "Carico", "Volume", "Afflusso laterale", "Afflusso totale","Overflow" }; }
		/// <summary>
		/// Modes 1 to 6 read the result fields in the same order as the names in getChartList. Any
		/// other mode returns null.
		/// </summary>
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData data = null;
			if(mode.mode == 1) data = component.getSimulChartData(mode, this, "ResLivello");
			else if(mode.mode == 2) data = component.getSimulChartData(mode, this, "ResCarico");
			else if(mode.mode == 3) data = component.getSimulChartData(mode, this, "ResVolume");
            else if (mode.mode == 4) data = component.getSimulChartData(mode, this, "ResAfflussoLat");
            else if (mode.mode == 5) data = component.getSimulChartData(mode, this, "ResAfflussoTot");
            else if (mode.mode == 6) data = component.getSimulChartData(mode, this, "ResOverflow");
			//----
			return data;
		}
		//--------------------------
	}
}
