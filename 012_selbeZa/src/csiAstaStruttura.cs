/*
 * Models one straight member of a plane frame, stored as named variables on a csiElement and shown
 * through a property grid. The member is tied to two node objects by name, Nodo1 and Nodo2. Its
 * drawn geometry, length and rotation are taken from those nodes whenever they can be found. An
 * optional load type is also looked up by name, and the active view mode decides what the tooltip
 * shows and how the member is coloured and drawn. Rows read from a text file become new members,
 * one per valid line, and onUpdateXY copies node coordinates into the stored end points.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.ComponentModel;

namespace selbeZa
{
	/// <summary>
	/// Questa classe definisce un'asta strutturale
	/// </summary>
	public class csiAstaStruttura : csiElement
	{
		public static string[] _ListofVincoli;
		/// <summary>
		/// The letter prefixes give the categories a fixed alphabetical order.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catPosizione = "B) Posizione";
		private const string catGeometria = "G) Geometria";
		private const string catSezione = "I) Sezione";
		private const string catCarichi = "M) Carichi";
		private const string catSollecitazioni = "R) Sollecitazioni";
		private const string catSpostamenti = "S) Spostamenti";
		private const string catVerifiche = "V) verifiche";

		public csiAstaStruttura(csiComponent component)
			: base(component, 0)
		{
		}

		public csiAstaStruttura(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiAstaStruttura(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			// Only this overload runs init, so a new member gets its default Classe here and not
			// in the other two constructors.
			if (bInit) init();
		}

		#region Properties
		#region Generale
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
 Description("Nodo iniziale"), Category(catPosizione), Position(-1, -1, 0)]
		public string Nodo1
		{
			// Holds the node's Nome, not a reference; getNodo1 resolves it each time it is needed.
			get { return getVarS("Nodo1"); }
			set { setVar("Nodo1", value); }
		}

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
 Description("Nodo finale"), Category(catPosizione), Position(-1, -1, 0)]
		public string Nodo2
		{
			get { return getVarS("Nodo2"); }
			set { setVar("Nodo2", value); }
		}

		[Description("Classe del profilato"), Category(catGenerale)]
		public int Classe
		{
			get { return getVarI("Classe"); }
			set { setVar("Classe", value); }
		}

		/// <summary>
		/// Holds the Nome of a load object; getTipoCarico treats an empty string as no load.
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
 DisplayName("Carichi"), Description("Tipo di carico nodale"), Category(catGenerale)]
		public string TipoCarico
		{
			get { return getVarS("TipoCarico"); }
			set { setVar("TipoCarico", value); }
		}
		#endregion

		#region Geometria
		[DisplayName("Lunghezza"), SdM(uSdM.m, uSdM.ft),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Category(catGeometria)]
		public double lunghezza_calc
		{
			// The getter has a side effect: it writes the length from getLunghezza(0) into the
			// variable and returns it. This keeps the stored value and the grid in step on every
			// read.
			get { return setVarD("lunghezza_calc", getLunghezza(0)); }
		}
		#endregion

		#region Sezione
		[DisplayName("Area"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(6), Category(catSezione)]
		public double Area
		{
			get { return getVarD("Area"); }
			set { setVar("Area", value); }
		}

		[DisplayName("Inerzia"), TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(6), Category(catSezione)]
		public double J
		{
			get { return getVarD("J"); }
			set { setVar("J", value); }
		}
		#endregion

		#region Sollecitazioni
		[DisplayName("M1"), Description("Momento alla prima estremità dell'asta"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSollecitazioni)]
		public double M1
		{
			// M1 through N2 have getters only, so the grid shows them read-only; their values are
			// written elsewhere through setVar.
			get { return getVarD("M1"); }
		}

		[DisplayName("T1"), Description("Taglio alla prima estremità dell'asta"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSollecitazioni)]
		public double T1
		{
			get { return getVarD("T1"); }
		}

		[DisplayName("N1"), Description("Sforzo normale alla prima estremità dell'asta"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSollecitazioni)]
		public double N1
		{
			get { return getVarD("N1"); }
		}

		[DisplayName("M2"), Description("Momento alla seconda estremità dell'asta"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSollecitazioni)]
		public double M2
		{
			get { return getVarD("M2"); }
		}

		[DisplayName("T2"), Description("Taglio alla seconda estremità dell'asta"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSollecitazioni)]
		public double T2
		{
			get { return getVarD("T2"); }
		}

		[DisplayName("N2"), Description("Sforzo normale alla seconda estremità dell'asta"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSollecitazioni)]
		public double N2
		{
			get { return getVarD("N2"); }
		}
		#endregion

		#region Carichi
		[Description("Valore iniziale del carico distribuito perpendicolare all'asta"), Category(catCarichi)]
		public double p1
		{
			get { return getVarD("p1"); }
			set { setVar("p1", value); }
		}

		[Description("Valore finale del carico distribuito perpendicolare all'asta"), Category(catCarichi)]
		public double p2
		{
			get { return getVarD("p2"); }
			set { setVar("p2", value); }
		}

		[Description("Forza distribuita tangenziale all'asta"), Category(catCarichi)]
		public double qt
		{
			get { return getVarD("qt"); }
			set { setVar("qt", value); }
		}

		[Description("Forza concentrata perpendicolare all'asta"), Category(catCarichi)]
		public double F
		{
			get { return getVarD("F"); }
			set { setVar("F", value); }
		}
		
		[Description("Distanza della forza perpendicolare all'asta"), Category(catCarichi)]
		public double dist
		{
			get { return getVarD("dist"); }
			set { setVar("dist", value); }
		}
		#endregion

		#region Spostamenti
		[DisplayName("Spostamento iniziale"), Description("Valore dello spostamento lungo x"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSpostamenti)]
		public double u1
		{
			// The six displacement values are read-only in the grid like the stress values.
			get { return getVarD("u1"); }
		}

		[DisplayName("Abbassamento iniziale"), Description("Valore dello spostamento lungo y"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSpostamenti)]
		public double v1
		{
			get { return getVarD("v1"); }
		}

		[DisplayName("Rotazione iniziale"), Description("Valore della rotazione nel piano XY"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSpostamenti)]
		public double fi1
		{
			get { return getVarD("fi1"); }
		}

		[DisplayName("Spostamento finale"), Description("Valore dello spostamento lungo x"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSpostamenti)]
		public double u2
		{
			get { return getVarD("u2"); }
		}

		[DisplayName("Abbassamento finale"), Description("Valore dello spostamento lungo y"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSpostamenti)]
		public double v2
		{
			get { return getVarD("v2"); }
		}

		[DisplayName("Rotazione finale"), Description("Valore della rotazione nel piano XY"),
		TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100), Category(catSpostamenti)]
		public double fi2
		{
			get { return getVarD("fi2"); }
		}
		#endregion
		#endregion

		#region esborda da csiElements
		public override void init()
		{
			base.init();
			// A stored zero counts as unset and becomes 1; any other value is kept.
			if (Classe == 0) Classe = 1;
		}

		public override void setDefault()
		{
			base.setDefault();
			// The name comes from the component's counter for this object type, so each new member
			// gets the next free name.
			Nome = component.getNextName(csiType(), "");
		}

		public override string objectName()
		{
			return "AstaStruttura";
		}

		public override int csiType()
		{
			return (int)eOT.NUL_AS;
		}

		public override int getIcon(int mode)
		{
			return 431;
		}

		public override int csiParent()
		{
			return (int)eOT.NUL_GE;
		}

		public override string[] csiParentRelation()
		{
			return new string[] { "$ID", "1" };
		}
		
		public override string getTooltip(csiDrawMode mode)
		{
			csiCaricoAstaStruttura tip = getTipoCarico();
			csiTipologia tso = getTipologia();
			string t = "Asta." + Nome;
			// A null type or one with an empty Nome gives the fallback line instead of the type
			// name.
			if (tso != null && !tso.Nome.Equals("")) t += "\n" + tso.Nome;
			else t += "\nTipologia non assegnata";
			t += "\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
			if (tip != null && tip.Qy != 0)
				t += "\nQy=" + tip.Qy.ToString("0.##") + " kN/m";
			if (mode.viewmodeName.Equals("Sollecitazioni N"))
			{
				t += "\nN=" + Math.Abs(N1).ToString("0.##") + " kN";
				// The sign of N1 picks the word: positive gives tirante, negative gives puntone,
				// zero gives scarico. For N1 = -12.5 the line reads "N=12.5 kN puntone".
				if (N1 > 0) t += " tirante"; else if (N1 < 0) t += " puntone"; else t += " scarico";
			}
			else if (mode.viewmodeName.Equals("Sollecitazioni M"))
				t += "\nM=" + M1.ToString("0.##") + " kNm";
			else if (mode.viewmodeName.Equals("Sollecitazioni T"))
				t += "\nT=" + T1.ToString("0.##") + " kN";
			return t;
		}

		public override string[] getHideProperties()
		{
			List<string> prop = new List<string>(base.getHideProperties());
			prop.AddRange(new string[] { "rotX", "rotY", "Tipo", "X", "Y", "Z", "rotZ", "ribalta" });
			// The extension decides what is hidden. Capriata hides section, stress and
			// displacement values, while struct2D hides Classe, Tipologia and TipoCarico.
			string ext = getExt();
			if (ext == "capriata")
				prop.AddRange(new string[] { "Area", "J", "M1", "N1", "T1", "M2", "N2", "T2", "u1", "v1", "fi1", "u2", "v2", "fi2" });
			else if (ext == "struct2D")
				prop.AddRange(new string[] { "Classe", "Tipologia", "TipoCarico" });
			return prop.ToArray();
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override string find(object sender, string varname, string value)
		{
			// StartsWith covers both Nodo1 and Nodo2 with one picker. It returns an empty string
			// when nothing is chosen, which clears the reference.
			if (varname.StartsWith("Nodo"))
			{
				csiNodoStruttura obj = (csiNodoStruttura)csiActionCommand.SelectByListEditor(component, this,
					"Seleziona nodo", (int)eOT.NUL_NO, "", true);
				if (!Object.Equals(obj, null)) return obj.Nome;
				return "";
			}
			else if (varname.StartsWith("TipoCarico"))
			{
				csiCaricoAstaStruttura obj = (csiCaricoAstaStruttura)csiActionCommand.SelectByListEditor(component, this,
					"Seleziona carico", (int)eOT.NUL_CA, "", true);
				if (!Object.Equals(obj, null)) return obj.Nome;
				return "";
			}
			return base.find(sender, varname, value);
		}
		#endregion
		#region metodi di geometria
		/// <summary>
		/// Only the plan view gets a line geometry; any other view gets an empty type.
		/// </summary>
		public override string getGeometryType(string viewtype)
		{
			if (viewtype.Equals("pianta")) return "lineare";
			return "";
		}

		public override bool isMultiline()
		{
			return false;
		}

		public override double getLunghezza(int drawmode)
		{
			double d = 0;
			// The ends come from the stored end coordinates for the given draw mode, not from the
			// nodes, so the value is only as current as the last sync.
			point3D pt1 = new point3D(getX(drawmode), getY(drawmode));
			point3D pt2 = new point3D(getX2(drawmode), getY2(drawmode));
			if (pt1 != null && pt2 != null)
				d = geometry.getDist(pt1, pt2, true);
			return d;
		}
		#endregion
		#region metodi esborda da csiObject
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == (int)act.appCmd.runScript)
			{
				// Only mode 0 gets this column list; the check scripts run with modes 1 to 3 keep
				// their own columns.
				if (ac.mode == 0) ac.columns = "Nome;Nodo1;Nodo2;Tipologia;lunghezza_calc;Carichi";
			}
			return ac;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{

			// A null from the base is replaced with an empty dictionary so the Add calls below
			// always have a target.
			Dictionary<string, csiActionCommand> comandi = base.getCommands();
			if (Object.Equals(comandi, null))
				comandi = new Dictionary<string, csiActionCommand>();
			csiActionCommand action;
			// Set parametri tipologia
			csiTipologia tipologia = getTipologia();
			// The typology command is added only when a typology is assigned, and it works on the
			// typology's own component and ID.
			if (!Object.Equals(tipologia, null))
			{
				action = new csiActionCommand(tipologia.component, this);
				action.cmd = (int)act.appCmd.showConfigurationMask;
				action.ot_type = (int)eOT.UTI_FO;
				action.objID = tipologia.ID;
				action.icon = 1057;
				action.bDataEditView = true;
				action.title = "Parametri tipologia";
				action.bMultipleAction = false;
				// Dictionary.Add throws if the key already exists, so titles must not clash with
				// commands the base returned.
				comandi.Add(action.title, action);
			}
			action = new csiActionCommand(component, this);
			action.cmd = (int)act.appCmd.runScript;
			action.ot_type = (int)eOT.NUL_CS;
			action.mode = 1;
			action.icon = 1253;
			action.bDataListView = true;
			action.bListAction = true;
			action.bNoObjAction = true;
			action.title = "Verifica N";
			comandi.Add(action.title, action);

			action = new csiActionCommand(component, this);
			action.cmd = (int)act.appCmd.runScript;
			action.ot_type = (int)eOT.NUL_CS;
			action.mode = 2;
			action.icon = 1254;
			action.bDataListView = true;
			action.bListAction = true;
			action.bNoObjAction = true;
			// This filter limits the instability check to members with Ned<0.
			action.filter = "Ned<0";
			action.title = "Verifica instabilità";
			comandi.Add(action.title, action);

			action = new csiActionCommand(component, this);
			action.cmd = (int)act.appCmd.runScript;
			action.ot_type = (int)eOT.NUL_CS;
			action.mode = 3;
			action.icon = 1255;
			action.bDataListView = true;
			action.bListAction = true;
			action.bNoObjAction = true;
			// This filter limits the NT check to members with q<>0.
			action.filter = "q<>0";
			action.title = "Verifica NT";
			comandi.Add(action.title, action);

			return comandi;
		}

		public override double getRotZ()
		{
			csiNodoStruttura nodo1 = getNodo1();
			csiNodoStruttura nodo2 = getNodo2();
			if (nodo1 != null && nodo2 != null)
			{
				// The angle comes straight from the node coordinates and is turned from radians
				// into degrees. For example, pi/2 becomes 90. Without both nodes the rotation is
				// 0.
				double R = geometry.calcAngle(nodo1.X, nodo1.Y, nodo2.X, nodo2.Y);
				return R * 180 / Math.PI;
			}
			else
				return 0;
		}
		#endregion
		#region metodi propri
		public csiNodoStruttura getNodo1()
		{
			// Looks up a node object of type NUL_NO whose Nome matches Nodo1; the result may be
			// null.
			return (csiNodoStruttura)component.getObject((int)eOT.NUL_NO, "Nome", Nodo1);
		}

		public csiNodoStruttura getNodo2()
		{
			return (csiNodoStruttura)component.getObject((int)eOT.NUL_NO, "Nome", Nodo2);
		}

		public double getQy()
		{
			csiCaricoAstaStruttura tip = getTipoCarico();
			if (tip != null)
			{
				return tip.Qy;
			}
			return 0;
		}

		public csiCaricoAstaStruttura getTipoCarico()
		{
			// An empty name returns null at once and skips the lookup.
			if (TipoCarico.Equals("")) return null;
			return (csiCaricoAstaStruttura)component.getObject((int)eOT.NUL_CA, "Nome", TipoCarico);
		}

		public double getAreaCmq()
		{
			double A = 0;
			csiTipologia tso = getTipologia();
			if (tso != null)
				A = tso.Forma2D.getLunghezza(uSdM_L.cm) * tso.Forma2D.getLarghezza(uSdM_L.cm);
			return A;
		}

		public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
		{
			base.setLocation(mode, X1, Y1, Z1, X2, Y2, Z2);
			// After placing the ends, each end snaps to a node within 0.1 of it. If no node is
			// that close, the old node name stays.
			csiObject obj = csiNodoStruttura.find(component, new point3D(X1, Y1), 0.1);
			if (obj != null) Nodo1 = obj.getVarS("Nome");
			obj = csiNodoStruttura.find(component, new point3D(X2, Y2), 0.1);
			if (obj != null) Nodo2 = obj.getVarS("Nome");
			return true;
		}

		public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
		{
			IEdsCADView curview = req.view as IEdsCADView;
			curview.setColor(csiColor.foreground);
			setVar("Stile", "AstaStruttura");
			// A member drawn interactively starts with this style and this typology.
			Tipologia = "IPE100";
		}
		#endregion
		#region procedure di disegno

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape2D shape = new csiShape2D();
			shape.setTooltip(getTooltip(mode));
			shape.setLink(csiType(), ID);
			csiColor col = csiColor.foreground;
			csiStile stile = component.getStile(Stile);
			if (!Object.Equals(stile, null))
			{
				// The style's plan-line colour replaces the foreground default. The N view below
				// overrides both.
				col = stile.ColoreLineaPianta;
			}
			shape.color = col;
			if (mode.viewmodeName.Equals("Sollecitazioni N"))
			{
				if (N1 > 0) shape.color = csiColor.red;
				else if (N1 < 0) shape.color = csiColor.blue;
				else shape.color = csiColor.grey;
			}
			_curLayer = getSubLayer(str.Level_AstaStruttura);
			csiNodoStruttura nodo1 = getNodo1();
			csiNodoStruttura nodo2 = getNodo2();
			if (nodo1 != null && nodo2 != null)
			{
				point3D[] pt = new point3D[2];
				pt[0] = new point3D(nodo1.X, nodo1.Y);
				pt[1] = new point3D(nodo2.X, nodo2.Y);
				// The stored end points are rewritten from the nodes on each build, so moving a
				// node moves the member on the next draw.
				X = nodo1.X;
				Y = nodo1.Y;
				setX2(mode.drawmode, nodo2.X);
				setY2(mode.drawmode, nodo2.Y);
				// Without both nodes no polyline is drawn, and the shape has only its tooltip,
				// link and colour.
				shape.setPolyline(str.penStyle_continuous, csiColor.byLayer, pt, false, 0, _curLayer);
				//se tipo capriata disegno simboli di carico medio
				string ext = getExt();
				// Capriata always draws its load labels, while struct2D draws loads only in the
				// Carichi view.
				if (ext == "capriata") drawCarichiTravatura(mode, shape);
				else if (ext == "struct2D")
				{
					if(mode.viewmodeName.Equals("Carichi"))
					  drawCarichi(mode, shape);
				}
			}
			return shape;
		}

		public void drawCarichi(csiDrawMode mode, csiShape2D shape)
		{
			//ogni asta puo avere un carico ortogonale di estremità per caso generale
			if (p1 != 0 || p2 != 0)
			{
				// The corners lie in the member's local frame. For p1 = 2, p2 = 5 and a length of
				// 4, they are (0,2), (4,2), (4,5) and (0,5).
				point2D[] pt = new point2D[4];
				pt[0] = new point2D(0, p1);
				pt[1] = new point2D(lunghezza_calc, p1);
				pt[2] = new point2D(lunghezza_calc, p2);
				pt[3] = new point2D(0, p2);
				// The auxiliary reference puts that frame's origin at the first end and turns it
				// to the angle toward the second end.
				shape.setAuxiliaryRif(X, Y, geometry.calcAngle(X, Y, X2, Y2));
				shape.addPolyline(pt, "//", true, "Carico", "", csiColor.yellow);
			}
		}

		/// <summary>
		/// Disegna i carichi di travatura sotto forma di riquadri con etichetta al centro
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="shape"></param>
		public void drawCarichiTravatura(csiDrawMode mode, csiShape2D shape)
		{
			if (!TipoCarico.Equals(""))
			{
				// The load is looked up by name like getTipoCarico; a name with no match draws
				// nothing.
				csiCaricoAstaStruttura cas = (csiCaricoAstaStruttura)component.getObject((int)eOT.NUL_CA, "Nome", TipoCarico);
				if (cas != null)
				{
					double testo = 0.05;
					double spess = 0.10;
					double l = Math.Abs(getX2(mode.drawmode) - X);
					double h = Math.Abs(getY2(mode.drawmode) - Y);
					// The label point is the middle of the bounding box, in coordinates relative
					// to the first end. For ends (0,0) and (4,3), l = 4, h = 3, rifX = 2 and rifY
					// = 1.5.
					double rifX = l / 2;
					double rifY = h / 2;
					// If the second end lies left of or below the first, the offset turns negative
					// so the label stays between the ends.
					if (X > getX2(mode.drawmode)) rifX = 0 - l / 2;
					if (Y > getY2(mode.drawmode)) rifY = 0 - h / 2;
					if (cas.Qy != 0)
					{
						shape.addText(rifX, rifY + spess / 4, cas.Qy.ToString("0.##") + " kN/m", testo, 0, _curLayer);
						shape.addRect(0, rifY, cas.Qy.ToString("0.##") + " kN/m", l, spess, 0, _curLayer);
						// Four dividers at 0.2, 0.4, 0.6 and 0.8 of l split the box into five
						// parts. With l = 4 they fall at 0.8, 1.6, 2.4 and 3.2.
						for (int i = 1; i <= 4; i++) shape.addLine(l * i *0.2, rifY, l * i*0.2, rifY + spess, PenStyle.solid, "", _curLayer);
					}
				}
			}
		}

		public override void draw(csiDrawMode mode)
		{
			if (Disabilitato) return;
			// The typology is cached before drawing so the shape builders can read it.
			_tipologia = getTipologia();
			// Layers are built before the modified-only check, so they exist even when drawing is
			// skipped.
			component.makeLayers(mode.view, this);
			if (mode.bOnlyModified && !UpdateDraw) return;
			// Before an updated member is redrawn, the entities linked by its type and ID are
			// removed. This is the same pair that getShape2D sets with setLink.
			if (mode.bOnlyModified && UpdateDraw) mode.view.removeLink(csiType(), ID);
			csiObject orto = component.getDrawObject(mode.view);
			// Only the 2D and 3D draw modes draw anything; any other mode draws nothing.
			if (mode.drawmode == (int)csiDrawMode.eDrawMode.d2)
			{
				csiRifInfo rif = getRif(orto);
				csiShape2D shape = getShape2D(mode, rif);
				if (shape != null) shape.draw(mode.cadView());
			}
			else if (mode.drawmode == (int)csiDrawMode.eDrawMode.d3)
			{
				csiShape3D shape = getShape3D(mode, getRif(orto));
				if (shape != null) shape.drawSolid(mode.cadView());
			}
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public override string getFilterImportData(int mode)
		{
			return "Aste (Nome;Nodo1;Nodo2;Tipologia)|*.csv;*.dat;*.txt";
		}

		public override bool loadExternalData(string filename)
		{
			// False is returned only when the file is missing; lines that cannot be used are
			// skipped quietly.
			if (!File.Exists(filename)) return false;
			FileInfo f = new FileInfo(filename);
			long s = f.Length;
			using StreamReader sfile = new StreamReader(filename);
			string riga = sfile.ReadLine();
			int i = 0;
			while (!Object.Equals(riga, null))
			{
				// The empty check comes first, so riga[0] is never read on an empty line. Lines
				// starting with # are comments.
				if (riga.Equals("") || riga[0] == '#')
				{
					riga = sfile.ReadLine();
					continue;
				}
				// Commas and semicolons both split fields. For example, "A1;N1;N2;IPE200" gives
				// the name, both nodes and a typology.
				string[] valori = riga.Split(new char[] { ',', ';' });
				string Nome = "";
				string nodo1 = "";
				string nodo2 = "";
				string tipo = "";
				if (valori.Length >= 3)
				{
					Nome = valori[0];
					nodo1 = valori[1];
					nodo2 = valori[2];
				}
				if (valori.Length >= 4) tipo = valori[3];
				// A line with fewer than three fields creates nothing. A fourth field sets
				// Tipologia only when it is not empty.
				if (valori.Length >= 3)
				{
					csiAstaStruttura asta = (csiAstaStruttura)component.getObject((int)eOT.NUL_AS, 0);
					asta.createDataRow();
					asta.setDefault();
					asta.Nome = Nome;
					asta.Nodo1 = nodo1;
					asta.Nodo2 = nodo2;
					if(!tipo.Equals(""))asta.setVar("Tipologia", tipo);
					component.addNewObject(asta);
					// The progress label shows how many members have been added so far, counting
					// from 1.
					component.executeProcessLabel = (i + 1).ToString();
					i++;
				}
				riga = sfile.ReadLine();
			}
			return true;
		}

		
		#endregion
		#region aggiornamento proprietà
		public void onUpdateXY(int nodo)
		{
			csiNodoStruttura n = null;
			// Only 1 or 2 update anything; any other value, or a node that cannot be found, leaves
			// the stored ends unchanged.
			if (nodo == 1)
			{
				n = getNodo1();
				if (n != null)
				{
					setVar("X", n.X);
					setVar("Y", n.Y);
				}
			}
			else if (nodo == 2)
			{
				n = getNodo2();
				if (n != null)
				{
					setVar("X2", n.X);
					setVar("Y2", n.Y);
				}
			}
		}
		#endregion
	}
}
