/*
 * Models one node of a pressure network and lets the CAD, GIS and table views create, edit, move
 * and draw it. Every value is read and written by name through getVarS, getVarD and setVar, and
 * Tipo decides which properties are hidden, what the tooltip shows and which list columns appear.
 * Interactive creation runs in a fixed order: newGraphObject sets up a fresh row and defaults,
 * onBeforeGraphCreate sets Tipo and Stile from the menu text, the view places the node, and
 * onAfterGraphCreate prompts for a value. Moving a node drags the end points of linked objects of
 * type 1104 whose Origine or Recapito equals its Nome. Commands, hidden fields and list columns
 * change when the csiRetiPressione component is in simulation mode.
 */
#region "Header"

using System.Windows.Forms;
using csiSdF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using Microsoft.Win32;

#endregion

namespace selbeZa
{
	/// <summary>
	/// Node object of type 1101. It has no instance fields of its own: all per-node state sits
	/// behind the base accessors, and the two string lists are static and shared by every node.
	/// </summary>
	public class csiRPNodo : csiObject
	{
		#region "Variabili e strutture per categorie e tipi"

		/// <summary>
		/// The letter prefixes make a grid that sorts categories by name show them in the order A,
		/// B, C, D, R, S, T, V.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catPositione = "B) Posizione";
		public const string catGeometria = "C) Geometria";
		public const string catIdrauliche = "D) Caratteristiche idrauliche";
		public const string catRisultati = "R) Risultati";
		public const string catSorgente = "S) Sorgente";
		public const string catSerbatoio = "T) Serbatoio";
		public const string catVincoli = "V) Vincoli";

        /// <summary>
        /// Node types offered by objStringConverter for Tipo. Entry 0, "giunzione", is the fallback
        /// for the Tipo getter and the type forced by add. These exact strings are compared in
        /// getTooltip, getHideProperties and the list filters, so a changed spelling must be
        /// changed everywhere.
        /// </summary>
        public static string[] _ListofTipo = { "giunzione", "sorgente", "serbatoio", "erogatore", "idrante" };

		/// <summary>
		/// Shared by all nodes and null until some node runs init. While it is null, Stile reads as
		/// "(non assegnato)" and the Stile drop-down gets a null list.
		/// </summary>
		public static string[] _ListofStili = null;

		#endregion

		#region "Costruzione, inizializzazione e tipo"

		/// <summary>
		///     Create a csiRPNodo component
		/// </summary>
		/// <param name= "component">csiComponent component to connect</param>
		/// <remarks>
		///     This method create a csiRPNodo item and connect it to the csiComponent given as input.
		/// </remarks>
		public csiRPNodo(csiComponent component) : base(component)
		{
		}

		/// <summary>
		///     Create a csiRPNodo component and load a data row
		/// </summary>
		/// <param name= "component">csiComponent component to connect</param>
		/// <param name= "index">index of data row to load</param>
		/// <remarks>
		///     This method create a csiRPNodo item and load selected data row/>.
		/// </remarks>
		public csiRPNodo(csiComponent component, int index) : base(component, index)
		{
			// Only the constructors that load a row can call init. The single-argument constructor
			// leaves the shared style list and the Pattern cleanup to later calls.
			init();
		}

		/// <summary>
		///     Create a csiRPNodo component and load or initialize a data row
		/// </summary>
		/// <param name= "component">csiComponent component to connect</param>
		/// <param name= "index">index of data row to load</param>
		/// <param name= "bInit">load or initialize</param>
		/// <remarks>
		///     This method create a csiRPNodo item and load or initialize a data row
		/// </remarks>
		public csiRPNodo(csiComponent component, int index, bool bInit) : base(component, index)
		{
			// Passing false loads the row without init, so a Pattern of "0" stays as stored and a
			// missing style is not filled in.
			if (bInit) init();
		}

		/// <summary>
		///     Set default value
		/// </summary>
		public override void setDefault()
		{
			// The base defaults go first so the node-specific values below are not overwritten by
			// them.
			base.setDefault();
			HasCoords = true;
			// While the component is loading, rows bring their own names, so no new name is
			// generated.
			if (!csiComponent.bLoading)
			{
				// Asks the component for the next free name among type 1101 objects on column
				// Nome. add later overwrites it with the caller's name.
				Nome = component.getNextName(1101, "Nome", "");
			}
            // The default style is the object name "RPNodo", the same value init uses when the
            // style is empty.
            Stile = objectName();
		}

		/// <summary>
		///     Inizializza l'oggetto
		/// </summary>
		public override void init()
		{
			base.init();
            // A stored "0" counts as no pattern, so the tooltip and the grid show it as empty.
            if (Pattern == "0")
                Pattern = "";
            // Rebuilds the shared style list on every init, passing type 258, columns Nome and
            // Elemento, and this object's name. The result replaces the list for all nodes.
            _ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", this.objectName(), true);
            // Writes through setVar and not the Stile setter, so this repair does not trigger a
            // redraw during initialization.
            if (Stile.Equals("") || Stile.Equals("(non assegnato)"))
                setVar("Stile", objectName());
        }

		/// <summary>
		///     Object name
		/// </summary>
		/// <returns>Object name.</returns>
		public override string objectName()
		{
			return "RPNodo";
		}

		/// <summary>
		///     Object list name (Plurar of Object name)
		/// </summary>
		/// <returns>Object list name.</returns>
		public override string objectListName()
		{
			return "Nodi";
		}

		/// <summary>
		///     Object type number
		/// </summary>
		/// <returns>CSI type.</returns>
		public override int csiType()
		{
			// 1101 is also written as a literal in setDefault and in find by name. Keep them in
			// step if this code changes.
			return 1101;
        }

        public override int getIcon(int mode)
        {
            return 15;
        }

        /// <summary>
        /// Builds a multi-line text that depends on Tipo. "erogatore" and any unknown Tipo return
        /// an empty string. Example: a giunzione "N1" with Z=12.5, Qm=0 and H=40 gives
        /// "Nodo.N1\nQuota: 12.5 m\nH: 40 m", because the "0.##" format drops trailing zeros.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            String tip = "";
            if (Tipo == "giunzione")
            {
                tip = ("Nodo." + Nome);
                tip += ("\nQuota: " + Z.ToString("0.##") + " m");
                // The flow line, and the pattern name after it, appear only when a demand is set.
                // A node with Qm=0 never shows its Pattern.
                if (Qm != 0)
                {
                    tip += ("\nQ: " + Qm.ToString("0.##") + " l/s");
                    if (!Pattern.Equals(""))
                        tip += (" Distrizuzione: " + Pattern);
                }
                tip += ("\nH: " + H.ToString("0.##") + " m");
            }
            else if (Tipo == "sorgente")
            {
                // Sources show Ht as their head instead of Z, which getHideProperties hides for
                // them.
                tip = ("Sorgente." + Nome + " (H=" + Ht.ToString("0.##") + " m)");
            }
            else if (Tipo == "serbatoio")
            {
                tip = ("Serbatoio." + Nome);
            }
            else if (Tipo == "idrante")
            {
                tip = ("Idrante." + Nome + " (H=" + Ht.ToString("0.##") + " m)");
                tip += ("\nQuota: " + Z.ToString("0.##") + " m");
                // The limits line appears when either limit is nonzero. The units printed are
                // l/min for Qmin and mca for Pmin.
                if (Qmin != 0 || Pmin != 0)
                {
                    tip += ("\nQmin: " + Qmin.ToString("0.##") + " l/min Pmin: " + Pmin.ToString("0.##") +  " mca");
                }
                tip += ("\nH: " + H.ToString("0.##") + " m");
            }
            return tip;
        }

		/// <summary>
		///     Set node elevation
		/// </summary>
		public void setZ(double z)
		{
			// setZ and getZ are method wrappers over Z, used by setLocation and getShape3D.
			Z = z;
		}

		/// <summary>
		///     Get node elevation
		/// </summary>
		/// <returns>Elevation.</returns>
		public double getZ()
		{
			return Z;
		}

		/// <summary>
		/// Starts from the base list and always adds Qh2o, Lat and Lng. It then hides the hydraulic
		/// fields that do not apply to the current Tipo. An "idrante" hides only Ke, so Ki, Qmin
		/// and Pmin stay visible.
		/// </summary>
		public override string[] getHideProperties()
		{
            List<string> ll = new List<string>(base.getHideProperties());
            ll.AddRange(new string[] { "Qh2o", "Lat", "Lng" });
            if (Tipo == "giunzione")
                ll.AddRange(new string[] { "Ke", "Ht", "Ki","Qmin","Hmin" });
            else if (Tipo == "sorgente")
                ll.AddRange(new string[] { "Ke", "Qm", "Z", "Pr", "Ki","Qmin","Hmin" });
            else if (Tipo == "serbatoio")
                ll.AddRange(new string[] { "Ke", "Ht", "Qm" , "Ki","Qmin","Hmin" });
            else if (Tipo == "erogatore")
                ll.AddRange(new string[] { "Ht", "Qm", "Ki","Qmin","Hmin" });
            else if (Tipo == "idrante")
                ll.AddRange(new string[] { "Ke"});

            // The component must be a csiRetiPressione. With any other component the as-cast gives
            // null and the call throws. Outside simulation, Pattern is hidden for every Tipo.
            if (!(component as csiRetiPressione).IsSimulation())
                ll.AddRange(new string[] { "Pattern" });

            return ll.ToArray();
		}

		/// <summary>
		///     Get list of name for NEW action commad (left button)
		/// </summary>
		/// <returns>List of action command.</returns>
		/// <remarks>
		///     The implementation should be like this:<br></br>
		///     <code>
		///         return new string() {"Crea_prima_options", "Crea_seconda_options"};
		///     </code>
		/// </remarks>
		public override string getNewObjectName()
		{
			// This text, and each one in getNewObjectList, is later compared word for word as
			// req.query in onBeforeGraphCreate and onAfterGraphCreate.
			return "Crea nodo giunzione";
		}

		/// <summary>
		///     Get list of name for NEW action commad (left button)
		/// </summary>
		/// <returns>List of action command.</returns>
		/// <remarks>
		///     The implementation should be like this:<br></br>
		///     <code>
		///         return new string() {"Crea_prima_options", "Crea_seconda_options"};
		///     </code>
		/// </remarks>
		public override string[] getNewObjectList(Int32 drawmode)
		{
			// Each entry needs a matching branch in both creation hooks. Without one, the node is
			// created as a giunzione with the "Nodo" style.
			return new[] { "Crea nodo sorgente", "Crea nodo serbatoio", "Crea nodo erogatore", "Crea nodo idrante" };
		}

		/// <summary>
		///     Onatclick event to find object as action editor
		/// </summary>
		/// <param name="sender">Object (Component or ComponentView) source of event.</param>
		/// <param name="varname">name of object variable</param>
		/// <param name="value">SdF code of datarow as string</param>
		/// <returns>SdF code of selected datarow as string</returns>
		/// <remarks>
		///     The implementation should be like this:<br></br>
		///     <code>
		///         /* example: */
		///         if (varname.Endwith("Shape"))
		///         {
		///         csiShape obj = csiActionCommand.SelectByListEditor(component, sender, "Choose Shape", csiConstants.csiShape, value);
		///         if (obj != null) return (obj.getVarS("Code"));
		///         return value;
		///         }
		///         else
		///             return base.find(sender, varname, value);
		///     </code>
		/// </remarks>
		public override string find(object sender, string varname, string value)
		{
            // Any variable whose name ends in "Pattern" opens a list of type 1111 objects and
            // returns the chosen one's Nome. If the user cancels, the current value is kept. All
            // other variables go to the base finder.
            if (varname.EndsWith("Pattern"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona distribuzione", 1111, "", true);

                if (obj != null) return (obj.getVarS("Nome"));
                return value;
            }
            return base.find(sender, varname, value);
		}

		public override string getName()
		{
			return Nome;
		}

		public override string getPropKeyName()
		{
			return "Nome";
		}

		/// <summary>
		///     check data inserted
		/// </summary>
		/// <remarks>
		///     return a structure with 'flag' field=true if data are ok, and a 'text' field with string to show in warning.
		/// </remarks>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// The duplicate check runs only on insert and before the empty-name check. For
			// example, inserting "N1" when a type 1101 row named "N1" exists fails with "Nome già
			// presente". An empty name fails in every mode.
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
				return csiCheck.getFalse("Nome già presente");
			if (Nome.Equals(""))
				return csiCheck.getFalse("Nome non presente");
			return csiCheck.getTrue();
		}

		/// <summary>
		///     Get RPNodo object based on point location and near distance
		/// </summary>
		/// <param name="component">Project component</param>
		/// <param name="ot_type">SdM Datatype</param>
		/// <param name="pt">Location point (X,Y)</param>
		/// <param name="prec">Distance in meter for search</param>
		/// <returns>Null if object not find.</returns>
		public static csiRPNodo find(csiComponent component, int ot_type, point3D pt, double prec)
		{
			// Returns the first node, in list order, whose plane distance to pt is strictly less
			// than prec. It is not necessarily the nearest node, and Z is ignored. Example: pt
			// (0,0), prec 1 and a node at (0.6,0.8) gives distance 1.0, so that node is not
			// returned.
			csiObject[] objs;
			csiRPNodo pNodo;
			double dist;

			objs = component.getObjects(ot_type);
			if (!object.Equals(objs, null))
			{
				// The loop runs from 1 to Length and reads objs[i - 1], so it covers every element
				// once.
				for (int i = 1; i <= objs.Length; i++)
				{
					// Every object returned for ot_type is cast to csiRPNodo. Any other type
					// throws InvalidCastException.
					pNodo = (csiRPNodo) objs[i - 1];
					dist = Math.Sqrt(Math.Pow(pNodo.X - pt.x, 2) + Math.Pow(pNodo.Y - pt.y, 2));
					if (dist < prec)
						return pNodo;
				}
			}

			return null;
		}
        
        /// <summary>
        /// Looks up the type 1101 object whose Nome equals the argument. It returns null when no
        /// such row exists.
        /// </summary>
        public static csiRPNodo find(csiComponent component,  string Nome)
        {
            csiObject obj = component.getObject(1101, "Nome", Nome);

            if (obj != null)
                return (csiRPNodo)obj;

            return (csiRPNodo)obj;
        }

        /// <summary>
        /// A name is stored only if checkPrimaryKey accepts it. Otherwise showPrimaryKey is called
        /// and the old name stays.
        /// </summary>
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }

        /// <summary>
        /// While the shared list exists, the first list entry is passed to getCheckString as the
        /// fallback, so the list must hold at least one entry. The setter redraws the node so the
        /// new style shows at once.
        /// </summary>
        [Description("Stile")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stile { get { if (_ListofStili != null) return getCheckString("Stile", _ListofStili[0]); else return "(non assegnato)"; } set { setVar("Stile", value); this.redraw(); } }
        

        /// <summary>
        /// The style name used by getShape2D, getShape3D and draw to look up the csiStile.
        /// </summary>
        public override string getStyle()
        {
            return Stile;
        }

        /// <summary>
        /// GIS handling needs two things: the application flag for this object's extension and a
        /// component that can be georeferenced.
        /// </summary>
        public virtual bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(this.getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }

        /// <summary>
        /// A node is a point in the plan, schema, 3D and section views. Any other view gets an
        /// empty geometry type.
        /// </summary>
        public override string getGeometryType(String viewtype)
        {
            if (viewtype.Equals("pianta") || viewtype.Equals("schema") || viewtype.Equals("3D") || viewtype.Equals("sezione"))
                return "puntuale";
            return "";
        }


        /// <summary>
        /// After the base copy, only Tipo, Z and the hydraulic values are copied here, so Ht and
        /// Pattern are not copied by this method. csiObj must be a csiRPNodo, otherwise temp is
        /// null and the first assignment throws.
        /// </summary>
        public virtual void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiRPNodo temp = csiObj as csiRPNodo;

            this.Tipo = temp.Tipo;
            this.Z = temp.Z;
            this.Qm = temp.Qm;
            this.Ke = temp.Ke;
            this.Ki = temp.Ki;
            this.Qmin = temp.Qmin;
            this.Pmin = temp.Pmin;
        }


        /// <summary>
        /// setDefault turns this on for every new node.
        /// </summary>
        [DisplayName("Coordinate?")]
        [Description("Ha le corrdinate")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [Extended(true)]
        public bool HasCoords
        {
            get
            {
                return getVarB("HasCoords");
            }
            set
            {
                setVar("HasCoords", value);
            }
        }
            
        /// <summary>
        /// X and Y are the named columns that moveLocation shifts, getShape2D translates to and the
        /// nearest-node search measures.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("X")]
        [Description("Coordinata X")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            get
            {
                return getVarD("X");
            }
            set
            {
                setVar("X", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Y")]
        [Description("Coordinata Y")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get
            {
                return getVarD("Y");
            }
            set
            {
                setVar("Y", value);
            }
        }

        /// <summary>
        /// Lat and Lng read slot 10, the same slot that setLocation writes in GIS mode and draw
        /// uses for the GIS point. getHideProperties always hides them from the grid.
        /// </summary>
        [DisplayName("Latitudine")]
        [Description("Latitudine")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lat
        {
            get
            {
                return getX(10);
            }
            set
            {
                setX(10, value);
            }
        }

        [DisplayName("Longitudine")]
        [Description("Longitudine")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lng
        {
            get
            {
                return getY(10);
            }
            set
            {
                setY(10, value);
            }
        }

        [Description("Descrizione")]
        [Category(catGenerale)]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [Description("Tag")]
        [Category(catGenerale)]
        public string Tag
        {
            get
            {
                return getVarS("Tag");
            }
            set
            {
                setVar("Tag", value);
            }
        }


        /// <summary>
        /// Read-only result. It appears in the list columns and as the "Pr" chart.
        /// </summary>
        [DisplayName("Pressione")]
        [Description("Pressione")]
        [Category(catRisultati)]
        public double Pr
        {
            get
            {
                return getVarD("Pr");
            }
        }

        /// <summary>
        /// Read-only result that getHideProperties always hides.
        /// </summary>
        [DisplayName("Qualità")]
        [Description("Qualità")]
        [Category(catRisultati)]
        public double Qh2o
        {
            get
            {
                return getVarD("Qh2o");
            }
        }

        /// <summary>
        /// The getter returns "giunzione" through getCheckString as the fallback. The setter stores
        /// any string, and only the grid's exclusive drop-down limits the choices to _ListofTipo.
        /// </summary>
        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value);} }


        /// <summary>
        /// Elevation in metres. It is hidden for sources, prompted for in onAfterGraphCreate and
        /// reset by setLocation unless the placement keeps it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Quota")]
        [Description("Quota")]
        [Category(catPositione)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [FilterColor(true)]
        public double Z { get { return getVarD("Z"); } set { setVar("Z", value); } }

        /// <summary>
        /// The tooltip shows it in l/s. It is hidden for sources, tanks and emitters.
        /// </summary>
        [DisplayName("Portata richiesta")]
        [Description("Portata media richiesta")]
        [Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qm { get { return getVarD("Qm"); } set { setVar("Qm", value);} }

        /// <summary>
        /// Sources show it in the tooltip. Junctions, tanks and emitters hide it.
        /// </summary>
        [DisplayName("Carico totale")]
        [Description("Carico totale")]
        [Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ht { get { return getVarD("Ht"); } set { setVar("Ht", value);} }

        /// <summary>
        /// Chosen through the find override, which stores the selected object's Nome. A stored "0"
        /// is cleared by init.
        /// </summary>
        [DisplayName("Modello di distribuzione")]
        [Description("Modello di distribuzione della domanda, del carico totale")]
        [Category(catIdrauliche)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Pattern { get { return getVarS("Pattern"); } set { setVar("Pattern", value);} }

        /// <summary>
        /// Visible only for emitters. It is one of the emitter list columns.
        /// </summary>
        [DisplayName("Coefficiente erogatore")]
        [Description("Coefficiente di pressione dell'erogatore")]
        [Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ke { get { return getVarD("Ke"); } set { setVar("Ke", value);} }

        /// <summary>
        /// Read-only result, drawn as chart mode 1.
        /// </summary>
        [DisplayName("Portata")]
        [Description("Portata")]
        [Category(catRisultati)]
        public double Q { get { return getVarD("Q"); } }

        /// <summary>
        /// Read-only result, shown in the tooltip and drawn as chart mode 2.
        /// </summary>
        [DisplayName("Quota piezometrica")]
        [Description("Quota piezometrica")]
        [Category(catRisultati)]
        public double H { get { return getVarD("H"); } }

        /// <summary>
        /// Hidden for every Tipo except idrante.
        /// </summary>
        [DisplayName("Coefficiente idrante")]
        [Description("Coefficiente di pressione dell'idrante in l/min")]
        [Category(catIdrauliche)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ki { get { return getVarD("Ki"); } set { setVar("Ki", value); } }

        /// <summary>
        /// Qmin and Pmin are shown on the hydrant tooltip when either one is nonzero.
        /// </summary>
        [DisplayName("Portata minima")]
        [Description("Portata minima dell'idrante im l/min")]
        [Category(catVincoli)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmin { get { return getVarD("Qmin"); } set { setVar("Qmin", value);} }

        [DisplayName("Pressione minima")]
        [Description("Pressione minima all'idrante im mca")]
        [Category(catVincoli)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmin { get { return getVarD("Pmin"); } set { setVar("Pmin", value);} }


		/// <summary>
		///     Add new object on database (Graphic + Info)
		/// </summary>
		/// <param name="component">Project data</param>
		/// <param name="Name">Object name</param>
		/// <param name="X">Location X</param>
		/// <param name="Y">Location Y</param>
		/// <param name="Description">Description</param>
		/// <param name="Tag">Tag</param>
		/// <param name="Z">Elevation in meter</param>
		/// <param name="Qm">Demand</param>
		/// <param name="Pattern">Pattern name</param>
		/// <param name="Ke">Ke coefficient</param>
		/// <returns>Return csiRPNodo object</returns>
		public static csiRPNodo add(csiComponent component, string Name, double X, double Y,
			string Description, string Tag, double Z, double Qm, string Pattern, double Ke)
		{
			// The row must exist before setDefault and the setters below, because each of them
			// writes into it.
			csiRPNodo pNodo = new csiRPNodo(component);
			pNodo.createDataRow();
			pNodo.setDefault();
			// If the name is rejected as a duplicate, the generated name from setDefault stays on
			// the node.
			pNodo.Nome = Name;
			pNodo.X = X;
			pNodo.Y = Y;
			// add always creates a junction, whatever the other arguments.
			pNodo.Tipo = csiRPNodo._ListofTipo[0];
			pNodo.Descrizione = Description;
			pNodo.Tag = Tag;
			pNodo.Z = Z;
			pNodo.Qm = Qm;
			pNodo.Pattern = Pattern;
			pNodo.Ke = Ke;
			// The object is registered with the component only after every value is set.
			component.addNewObject(pNodo);
			return pNodo;
		}

		/// <summary>
		///     Function called on CAD disegn for set SdF variable before create CAD graph
		/// </summary>
		/// <param name= "req">Request to create graph element.</param>
		public override void onBeforeGraphCreate(csiNewObjectRequest req) 
		{
			// Starts with the junction style. Each matching query then replaces both Tipo and
			// Stile. The values go through setVar, so no redraw happens before the graphic exists.
			setVar("Stile", "Nodo");
			if (req.query != null && req.query.Equals("Crea nodo sorgente"))
			{
                setVar("Tipo", "sorgente");
                setVar("Stile", "Sorgente");
            }
			if (req.query != null && req.query.Equals("Crea nodo serbatoio"))
            {
                setVar("Tipo", "serbatoio");
                setVar("Stile", "Serbatoio");
            }
			if (req.query != null && req.query.Equals("Crea nodo erogatore"))
            {
                setVar("Tipo", "erogatore");
                setVar("Stile", "Erogatore");
            }
            if (req.query != null && req.query.Equals("Crea nodo idrante"))
            {
                setVar("Tipo", "idrante");
                setVar("Stile", "Idrante");
            }
        }

		/// <summary>
		///     Function called on CAD disegn after create CAD graph for set Features
		/// </summary>
		/// <param name= "req">Request to create graph element.</param>
		public override void onAfterGraphCreate(csiNewObjectRequest req)
		{
			// After placement, a junction is asked for its demand Qm and every other type for its
			// elevation Z. Each prompt shows the current value. An empty answer leaves the value
			// unchanged; for example, entering "12.5" sets it to 12.5.
			if (req.query != null && req.query.Equals("Crea nodo giunzione"))
			{
				string qm = ExtConvert.ToString(Qm);
				qm = csiActionCommand.getInputNumber(component, this, "Erogazione", "", qm, 250);
				if (!qm.Equals("")) Qm = ExtConvert.ToDouble(qm);
			}
			else if (req.query != null && req.query.Equals("Crea nodo sorgente"))
			{
				string z = ExtConvert.ToString(Z);
				z = csiActionCommand.getInputNumber(component, this, "Quota", "", z, 250);
				if (!z.Equals("")) Z = ExtConvert.ToDouble(z);
			}
			else if (req.query != null && req.query.Equals("Crea nodo serbatoio"))
			{
				string z = ExtConvert.ToString(Z);
				z = csiActionCommand.getInputNumber(component, this, "Quota", "", z, 250);
				if (!z.Equals("")) Z = ExtConvert.ToDouble(z);
			}
			else if (req.query != null && req.query.Equals("Crea nodo erogatore"))
			{
				string z = ExtConvert.ToString(Z);
				z = csiActionCommand.getInputNumber(component, this, "Quota", "", z, 250);
				if (!z.Equals("")) Z = ExtConvert.ToDouble(z);
			}
			else if (req.query != null && req.query.Equals("Crea nodo idrante"))
			{
				string z = ExtConvert.ToString(Z);
				z = csiActionCommand.getInputNumber(component, this, "Quota", "", z, 250);
				if (!z.Equals("")) Z = ExtConvert.ToDouble(z);
			}
		}

		#endregion

		#region "Metodi overridden per visualizzazione dell'oggetto"

		/// <summary>
		///     Move object
		/// </summary>
		/// <remarks>
		///     If object contain more variable with XY coordinates, This function must be overridden to move it.
		/// </remarks>
		public override void moveLocation(csiDrawMode mode, double dx, double dy)
		{
			// The coordinates must change before updateLink, because updateLink reads the node's
			// new position to move the linked end points.
			X += dx;
			Y += dy;
			updateLink(mode);
		}

		/// <summary>
		///     Overridden New with help values for new csiRPNodo
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public override bool newGraphObject(csiNewObjectRequest req)
		{
			// Builds command 8 for the view. A fresh object from getObject(csiType(), 0) gets its
			// own row and defaults before any hook runs.
			req.ac = new csiActionCommand();
			req.ac.cmd = 8;
			req.ac.target = req.view;
			req.ac.csiObj = component.getObject(csiType(), 0);

			req.ac.csiObj.createDataRow();
			req.ac.csiObj.setDefault();
			req.ac.ot_type = csiType();
			req.ac.req = req;
			req.ac.component = component;

			// Runs before switchCommand so that Tipo and Stile are set before the graphic is
			// created.
			if ((req.ac != null) && (req.ac.csiObj != null)) req.ac.csiObj.onBeforeGraphCreate(req);

			// Only a non-null result from switchCommand runs the after-creation prompt and returns
			// false. A null result returns true.
			if (!Equals(component.switchCommand(req.view, req.ac), null))
			{
				if ((req.ac != null) && (req.ac.csiObj != null)) req.ac.csiObj.onAfterGraphCreate(req);

				return false;
			}

			return true;
		}


		/// <summary>
		/// Drawmode 0 writes the CAD position and, when isGis holds, updates the GIS side from it.
		/// Drawmode 10 writes the GIS position and always updates from GIS.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, Int32 index)
		{
			csiObject drawObj = component.getDrawObject(mode.view);

			csiRifInfo rif = null;

			if (mode.drawmode == 0)
			{
				// se draw su CAD posiziona il nodo alla location di CAD
				this.setX(mode.drawmode, X);
				this.setY(mode.drawmode, Y);

				double z = 0;
					z = 0;

				this.setZ(z);

				if (this.isGis())
					csiGeoreferenziazione.updateObjByCAD(component, this, new point3D(X, Y, Z));
			}
			if (mode.drawmode == 10)
			{
				// se draw su GIS posiziona il nodo alla location di GIS
				this.setX(mode.drawmode, X);
				this.setY(mode.drawmode, Y);

				double z = 0;
					z = 0;
				
				this.setZ(z);

				csiGeoreferenziazione.updateObjByGIS(component, this, new point3D(X, Y, Z));
			}
            // The incoming Z survives only for the "Crea da entità" and "Crea da layer" queries.
            // Every other placement resets the elevation to 0.
            if (req != null && req.bQuery && (req.query.Equals("Crea da entità") || req.query.Equals("Crea da layer")))
				this.setZ(Z);
			else
			{
				double z = 0;
					z = 0;

				this.setZ(z);
			}

            // With "Crea con quota", the user is asked for the elevation, starting from the
            // current value. An empty answer keeps it.
            if (req != null && req.bQuery && req.query.Equals("Crea con quota"))
            {
                string qm = ExtConvert.ToString(this.getZ());
                qm = csiActionCommand.getInputNumber(component, this, "Quota[m.s.l.m.]", "", qm, 100);
                if (!qm.Equals("")) this.setZ(ExtConvert.ToDouble(qm));
            }

            return true;
		}


        /// <summary>
        /// Moves the end points of linked objects so that they follow the node.
        /// </summary>
        public void updateLink(csiDrawMode mode)
        {
            string Nome = this.Nome;
            // Single quotes are doubled so the name fits inside the quoted filter. For example,
            // Nome A'1 gives "Origine='A''1' OR Recapito='A''1'".
            string NomeFiltro = (Nome ?? "").Replace("'", "''");
            Int32[] objTypes =
            {
                1104
            };

            for (Int32 i = 1; i <= objTypes.Length; i++)
            {
                csiObject[] objs = component.getObjectsFS(objTypes[i - 1], "Origine='" + NomeFiltro + "' OR Recapito='" + NomeFiltro + "'", "");
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                    {
                        // The match uses the unescaped name. The Origine test comes first, so an
                        // object with both ends on this node has only its first point moved.
                        if (obj.getVarS("Origine").Equals(Nome))
                        {
                            point3D[] pts = obj.loadCoords(mode.drawmode);
                            // Only objects with at least two stored points are changed. The first
                            // point follows an origin and the last point follows a destination.
                            if (pts != null && pts.Length >= 2)
                            {
                                pts[0] = new point3D(this.getX(mode.drawmode), this.getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, pts);
                                obj.redraw();
                            }
                        }
                        else if (obj.getVarS("Recapito").Equals(Nome))
                        {
                            point3D[] pts = obj.loadCoords(mode.drawmode);
                            if (pts != null && pts.Length >= 2)
                            {
                                pts[pts.Length - 1] = new point3D(this.getX(mode.drawmode), this.getY(mode.drawmode));
                                obj.saveCoords(mode.drawmode, pts);
                                obj.redraw();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The default block is "EpanetNode.dwg" at scale 1. A style whose plan view is "Blocco"
        /// replaces both the name and the scale. An empty or placeholder name returns null.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiStile stile = component.getStile(this.Stile);

			string name = "EpanetNode.dwg";
			double scala = 1.0;
			if (stile != null)
			{
				if (stile.VistaPianta.Equals("Blocco"))
				{
					name = stile.BloccoPianta;
					scala = stile.ScalaBloccoPianta;

				}
			}

			csiShape2D p = new csiShape2D(this);
			if (name.Equals("") || name.Equals("(non assegnato)")) return null;
			
			// Only drawmode 0 loads a block. In other modes the shape is returned without any
			// geometry.
			if (mode.drawmode == 0)
				{
					String fname = component.getBlocksPath() + name;

					// A name without an extension is read as a folder holding a .xy.dwg file. For
					// example, "Nodo" gives blocksPath + "Nodo\Nodo.xy.dwg".
					if (System.IO.Path.GetExtension(name).Equals(""))
						fname = (component.getBlocksPath() + name + "\\" + name + ".xy.dwg"); // se non è impostata l'estensione mette xy.dwg

					// If the block file is missing, null is returned, and draw then skips the node
					// in the CAD view.
					if (!System.IO.File.Exists(fname)) return null;

					p.setBlock(fname, scala, scala, 0, "");
					p.setTooltip(getTooltip(mode));
					p.setLink(csiType(), ID);
					// The block is placed at the origin first and then moved to the node's X and
					// Y.
					p.translate(X, Y);
				}
                return p;
			}


            /// <summary>
            /// Returns null when the style is missing. Only a Forma3D of type "Cubo" gives a box.
            /// Any other style returns a shape with colour, tooltip and link but no solid.
            /// </summary>
            public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
		{
			csiStile stile = component.getStile(this.Stile);
			if (stile == null) return null;
			csiShape3D p = new csiShape3D();

			p.setTooltip(getTooltip(mode));
			p.setLink(csiType(), ID);
			string tipo = "";
			double lung = 0.0;
			double larg = 0.0;
			double altez = 0.0;
			if (stile != null)
			{
				if (stile.Vista3D.Equals("Forma3D") && stile.Forma3D != null)
				{
					tipo = stile.Forma3D.Tipo;
					lung = stile.Forma3D.Lunghezza;
					larg = stile.Forma3D.Larghezza;
					altez = stile.Forma3D.Altezza;

				}

				p.setColor(stile.Colore3D.Red, stile.Colore3D.Green, stile.Colore3D.Blue);
			}

			if (tipo.Equals("Cubo")) p.makeBoxXY(lung, larg, altez);

			// rif must not be null. The shape is offset by the reference point plus the node's
			// coordinates for this drawmode and its elevation.
			p.translate(rif.x + this.getX(mode.drawmode), rif.y + this.getY(mode.drawmode), (rif.z + getZ()));

			return p;
		}

		/// <summary>
		///     Overridden draw to draw node features
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			csiObject drawObj = component.getDrawObject(mode.view);

			// Drawing happens on the node's own layer, and the previous layer is restored at the
			// end so later objects are not drawn on this one.
			mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
			String oldLayer = mode.view.changeLayer(this.getLayerName(mode));

			component.drawReferences(mode, this.getLink());

			// Drawmode 0 draws the 2D block, 1 draws the 3D solid and 10 draws a GIS point. Any
			// other mode draws only the references.
			if (mode.drawmode == 0)
			{
				csiRifInfo rif = this.getRif(drawObj);

				csiShape2D p = this.getShape2D(mode, rif);
				if (p != null) p.draw(mode.cadView());
			}
			if (mode.drawmode == 1)
			{
				csiRifInfo rif = this.getRif(drawObj);

				csiShape3D p = this.getShape3D(mode, rif);
				if (p != null) p.drawSolid(mode.cadView());
			}
			else if (mode.drawmode == 10)
			{
				mode.view.setTooltip(getTooltip(mode));
				mode.view.setLink(getLink());
				Bitmap bitmap = null;

				csiStile stile = component.getStile(Stile);
				if (stile != null && !stile.ImmagineMappa.Equals(""))
				{
					// If the map image cannot be loaded, the error is ignored and bitmap stays
					// null, so addPoint gets no image.
					try
					{
						System.Drawing.Image img = System.Drawing.Image.FromFile(component.getMapImagesPath() + stile.ImmagineMappa);

						bitmap = (Bitmap) img;
					}
					catch
					{
					}
				}

				mode.gisView().addPoint(getX(10), getY(10), bitmap);
			}

			mode.view.changeLayer(oldLayer);
		}

		#endregion

		#region "Actions, grafici e listini"

		/// <summary>
		///     Return a Dictionary set of actioncommand for this component
		/// </summary>
		/// <returns>Null if nothing to add</returns>
		/// <remarks>
		///     If nothing to add return null,
		///     else think that dictionary in input can be null,
		///     example:
		///     if (Object.Equals(d, null))
		///     d = new Dictionary&lt;string, csiActionCommand&gt;
		///     Think that if item in dictionary are present you MUST reasign it,
		///     because actioncommand is a structure (pass by value)
		///     example:
		///     csiActionCommand ac = d["One"];
		///     ac.title = "New title";
		///     d["One"] = ac;
		/// </remarks>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Entries are added by title. If the base dictionary already has one of these titles,
			// Add throws.
			Dictionary<string, csiActionCommand> d = base.getCommands();
			if (Object.Equals(d, null))
				d = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = 14;
			ac.bCADView = true;
			ac.bDataListView = true;
			ac.bGISView = true;
			d.Add(ac.title, ac);


			ac = new csiActionCommand(component, this);
			ac.cmd = 17;
			ac.cmd_cad = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Aggiorna";
			ac.icon = 1087;
			ac.bCADView = true;
			ac.bDataEditView = true;
			ac.bGISView = true;
			ac.drawmode = 1;
			d.Add(ac.title, ac);


			ac = new csiActionCommand(component, this);
			ac.cmd = 17;
			ac.cmd_cad = 15;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Localizza";
			ac.icon = 320;
			ac.bDataEditView = true;
			ac.bDataListView = true;
			d.Add(ac.title, ac);

			// The chart command exists only in simulation mode, which matches getChartData having
			// results to show.
			if ((component as csiRetiPressione).IsSimulation())
			{
				ac = new csiActionCommand(component, this);
				ac.cmd = 12;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Grafico";
				ac.icon = 250;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.bDataListView = true;
				ac.bGISView = true;
				d.Add(ac.title, ac);
			}


            // The five table commands use mode 0 to 4. checkActionCommand picks the columns from
            // the same numbers, so both must change together.
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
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
            d.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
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
            d.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Nodi sorgente";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='sorgente'";
            d.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 3;
            ac.title = "Nodi serbatoio";
            ac.menu_group = "Tabelle";
            ac.icon = 264;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='serbatoio'";
            d.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 4;
            ac.title = "Nodi erogatori";
            ac.menu_group = "Tabelle";
            ac.icon = 1334;
            ac.bDataListView = true;
            ac.bListAction = true;
            ac.bNoObjAction = true;
            ac.filter = "Tipo='erogatore'";
            d.Add(ac.title, ac);


			return d;
		}


		/// <summary>
		///     Check or change varlist of actioncomand, 
		/// </summary>
		/// <param name="ac"></param>
		/// <returns></returns>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only list commands, cmd 1, are changed. In simulation mode, Pattern is added to
			// every table except the emitter table, mode 4. Any other mode keeps its columns.
			if (ac.cmd == 1)
			{
                if (!(component as csiRetiPressione).IsSimulation())
                {
                    if (ac.mode == 0)
                        ac.columns = "Nome;X;Y;Tipo;Z";
                    else if (ac.mode == 1)
                        ac.columns = "Nome;X;Y;Z;Qm;H;Pr";
                    else if (ac.mode == 2)
                        ac.columns = "Nome;X;Y;Ht;H;Pr";
                    else if (ac.mode == 3)
                        ac.columns = "Nome;X;Y;Z;H;Pr";
                    else if (ac.mode == 4)
                        ac.columns = "Nome;X;Y;Ke;H;Pr";
                }
                else
                {
                    if (ac.mode == 0)
                        ac.columns = "Nome;X;Y;Tipo;Z;Pattern";
                    else if (ac.mode == 1)
                        ac.columns = "Nome;X;Y;Z;Qm;H;Pr;Pattern";
                    else if (ac.mode == 2)
                        ac.columns = "Nome;X;Y;Ht;H;Pr;Pattern";
                    else if (ac.mode == 3)
                        ac.columns = "Nome;X;Y;Z;H;Pr;Pattern";
                    else if (ac.mode == 4)
                        ac.columns = "Nome;X;Y;Ke;H;Pr";
                }
			}

			return ac;
		}

		
		/// <summary>
		///     Return informations about charts avalable in object (for 3D display or tables)
		/// </summary>
		/// <returns>Names</returns>
		public override string[] getChartList()
		{
				// The names "Q", "H" and "Pr" are answered by getChartData modes 1, 2 and 3.
				return new[] {"Q", "H", "Pr"};
		}


		/// <summary>
		///     Return chart data for selected mode
		/// </summary>
		/// <param name="mode">mode for selected chart</param>
		/// <returns>ChartData or null if no chart</returns>
		public override csiChartData getChartData(csiChartMode mode)
		{
			csiChartData chart = null;

			// Modes 1, 2 and 3 read the simulated series Q, H and Pr. Any other mode returns null.
			if (mode.mode == 1)
				chart = component.getSimulChartData(mode, this, "Q");
			else if (mode.mode == 2)
				chart = component.getSimulChartData(mode, this, "H");
			else if (mode.mode == 3)
				chart = component.getSimulChartData(mode, this, "Pr");

			return chart;
		}

		#endregion

		#region "Classi di supporto"

		// - LIST FOR GRID CONVERTER - ------------------------------------------
		class objStringConverter : StringConverter
		{
			/// <summary>
			/// Standard values are supported and exclusive, so the grid shows a drop-down and
			/// accepts only the listed values.
			/// </summary>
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
				// Tipo gets the fixed type list and Stile the shared style list, which is null
				// until some node runs init. Any other property gets null.
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return (new StandardValuesCollection(csiRPNodo._ListofTipo));
				if (context.PropertyDescriptor.Name.Equals("Stile"))
				{
					return (new StandardValuesCollection(_ListofStili));
					
				}
				return null;
			}
		}

		#endregion
	}
}
