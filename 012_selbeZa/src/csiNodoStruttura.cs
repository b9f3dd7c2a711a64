/*
 * Represents one node of a plane structural model: its position, its restraint, the name of a
 * nodal load, and the displacements that the solver writes back. New nodes come either from the
 * static add, which reuses any node within 0.1 of the requested point, or from the loader. The
 * loader clears all nodes and nodal loads and rebuilds them from a delimited text file. When
 * drawing, the node looks up its nodal load by name and adds a force symbol for each non-zero
 * component. getExt() decides which properties are hidden and which import format applies, with
 * "capriata", "struct2D" and "edimur" handled separately.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiNodoStruttura : csiElement
	{
		const string catGenerale = "A) Generale";
		const string catCarichi = "C) Carichi";
		const string catSpostamenti = "S) Spostamenti";

		/// <summary>
		/// Parent structure, set only by init from the structure object at index 1; both getRif
		/// overloads delegate to it.
		/// </summary>
		csiStruttura struttura = null;

		/// <summary>
		/// Index-0 form used by registration and by add; it does not call init, so struttura and
		/// Tipologia are not set here.
		/// </summary>
		public csiNodoStruttura(csiComponent component) : base(component, 0)
		{
		}

		public csiNodoStruttura(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiNodoStruttura(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		public override void init()
		{
			base.init();
			// 3236 is the type code csiStruttura2D returns from csiType, so the parent is fetched
			// as that class.
			struttura = (csiStruttura2D)component.getObject(3236, 1);
			Tipologia = "";
		}

		public override void setDefault()
		{
			base.setDefault();
			// The default name is the next free name for this class's own type code, 3234.
			Nome = component.getNextName(csiType(), "");
			Stile = "NodoStruttura";
		}

		public override string objectName() { return "NodoStruttura"; }
		public override int csiType() { return 3234; }
		public override int getIcon(int mode) { return 1072; }

		public override int csiParent() { return 3236; }
		public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }

		public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }

		public override string getTooltip(csiDrawMode drawmode)
		{
			string res = "Nodo " + Nome;
			// The tooltip label follows the restraint. An exact "Appoggio" match wins; otherwise
			// any value containing "Y" counts as a roller blocking Y; anything else gives the
			// plain node label.
			if (TipoVincolo.Equals("Appoggio")) res = "Appoggio" + Nome;
			else if (TipoVincolo.Contains("Y")) res = "Carrello blocca Y " + Nome;
			return res;
		}

		public override csiRifInfo getRif()
		{
			return struttura.getChildRif();
		}

		public override csiRifInfo getRif(double x, double y)
		{
			return struttura.getChildRif(x, y);
		}

		public override string[] getHideProperties()
		{
			List<string> lst = new List<string>(base.getHideProperties());
			// These seven properties are always hidden for a node. The extension checks below hide
			// one of the two restraint/load sets: "capriata" keeps TipoVincolo and TipoCarico,
			// while "struct2D" keeps TipoDiVincolo, Fx and Fy.
			lst.AddRange(new string[] { "rotX", "rotY", "Tipo", "Tipologia", "Z", "rotZ", "ribalta" });
			string ext = getExt();
			if (ext == "capriata") lst.AddRange(new string[] { "TipoDiVincolo", "Fx", "Fy" });
			if (ext == "struct2D") lst.AddRange(new string[] { "TipoVincolo", "TipoCarico" });
			return lst.ToArray();
		}

		public override string find(object sender, string varname, string value)
		{
			// Only the TipoCarico field gets a picker. It lists nodal loads (type 3242) and
			// returns the chosen load's Nome, or an empty string when nothing is picked; every
			// other field keeps its value.
			if (varname.StartsWith("TipoCarico"))
			{
				csiCaricoNodoStruttura car = (csiCaricoNodoStruttura)csiActionCommand.SelectByListEditor(component, this, "Seleziona carico", 3242, "", true);
				if (car != null) return car.Nome;
				return "";
			}
			else
				return value;
		}

		public override string getNewObjectName() { return "Crea nodo"; }
		public override string[] getNewObjectList(int drawmode)
		{
			return new string[] { "Crea appoggio", "Crea carrello blocca Y" };
		}

		public override bool isInPiano(csiObject piano) { return true; }

		public override point3D getBasePoint()
		{
			return new point3D(getX(0), getY(0), getZ(0));
		}

		/// <summary>
		/// Linear scan over every node that compares X and Y only (Z is ignored), within prec on
		/// each axis. For example, with prec 0.1 a request at (1.05, 2.0) returns an existing node
		/// at (1.0, 2.0). Returns the first match, or null.
		/// </summary>
		public static csiNodoStruttura find(csiComponent component, point3D pt, double prec)
		{
			csiObject[] objs = component.getObjects(3234);
			if (objs != null) foreach (csiObject obj in objs)
				{
					point3D pt2 = new point3D(((obj as csiElement).getX(0)), (obj as csiElement).getY(0));
					if (Math.Abs(pt2.x - pt.x) <= prec && Math.Abs(pt2.y - pt.y) <= prec) return (csiNodoStruttura)obj;
				}
			return null;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For the list command (cmd 1, mode 0) the grid shows these columns.
			if (ac.cmd == 1) { if (ac.mode == 0) ac.columns = "Nome;X;Y;TipoVincolo;Carichi"; }
			return ac;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> res = base.getCommands();
			if (Equals(res, null)) res = new Dictionary<string, csiActionCommand>();
			return res;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmdName = component.getCommandKey(getCommands(), action);
			return false;
		}

		/// <summary>
		/// Deduplicating factory: the 0.1 tolerance means a point close to an existing node returns
		/// that node instead of creating a second one. An empty Name keeps the generated default
		/// name.
		/// </summary>
		public static csiNodoStruttura add(csiComponent component, string Name, point3D pt)
		{
			csiNodoStruttura res;
			res = find(component, pt, 0.1);
			if (res != null) return res;  // punto already exist return object reference
			res = new csiNodoStruttura(component);
			// The data row is created before setDefault and the coordinate setters, which write
			// into it.
			res.createDataRow();
			res.setDefault();
			if (!Name.Equals("")) res.Nome = Name;
			res.setX(0, pt.x);
			res.setY(0, pt.y);
			res.setZ(0, pt.z);
			component.addNewObject(res);
			return res;
		}

		public override void onBeforeGraphCreate(csiNewObjectRequest req)
		{
			if (req.ac.csiObj != null)
			{
				Stile = "NodoStruttura";
				// The query is the entry chosen from getNewObjectList. "Crea appoggio" contains
				// "appoggio" and "Crea carrello blocca Y" contains "blocca Y"; an empty query also
				// gives a hinged support. Stile is reset first, so any other query leaves a plain
				// node.
				if (req.query.Equals("") || req.query.Contains("appoggio"))
				{
					TipoVincolo = "Appoggio";
					Stile = "Appoggio";
				}
				else if (req.query.Contains("blocca Y"))
				{
					TipoVincolo = "Carrello blocca Y";
					Stile = "CarrelloBloccaY";
				}
			}
		}

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape2D res = base.getShape2D(mode, rif);
			// Force symbols are added only when a shape exists and a load name is set; the load is
			// found by Nome among type-3242 objects.
			if (!Equals(res, null) && !TipoCarico.Equals(""))
			{
				double scale = 0.05;
				double decf = 0.5;
				csiCaricoNodoStruttura obj = (csiCaricoNodoStruttura)component.getObject(3242, "Nome", TipoCarico);
				if (obj != null)
				{
					if (obj.Fx != 0)
					{
						// The x force uses the block at rotation 0 and the y force the same block
						// rotated by -90; both are scaled by 0.5 and labelled in kN.
						res.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", decf, decf, 0, "", obj.Fx.ToString() + " kN");
						res.addText(scale, scale, obj.Fx.ToString() + " kN", scale, 0, "");
					}
					if (obj.Fy != 0)
					{
						res.addAuxiliaryBlock(0, 0, component.getBlocksPath() + "forza.dwg", decf, decf, -90, "", obj.Fy.ToString() + " kN");
						res.addText(scale, scale, obj.Fy.ToString() + " kN", scale, 0, "");
					}
				}
			}
			return res;
		}

		public override bool canLoadExternalData(int mode) { return true; }
		public override bool canSaveExternalData(int mode) { return getExt() == "edimur"; }

		public override string getFilterImportData(int mode)
		{
			if (getExt() == "edimur") return "Fili fissi (Nome;X;Y)|*.txt";
			return "Nodi (Nome;X;Y;TipoVincolo;TipoCarico)|*.csv;*.dat;*.txt";
		}

		public override string getFilterExportData(int mode)
		{
			if (getExt() == "edimur") return "Fili fissi (Nome;X;Y)|*.txt";
			return "";
		}

		/// <summary>
		/// For "edimur" the base loader reads the fixed-point file; any other extension uses the
		/// node/load format below.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			if (getExt() != "edimur")
				return loadExternalDataStruttura(filename);
			else
				return base.loadExternalData(filename);
		}

		/// <summary>
		/// Replaces the whole node and nodal-load sets, since both are cleared before reading.
		/// Blank lines and lines starting with # are skipped, and reading continues to end of file.
		/// </summary>
		public bool loadExternalDataStruttura(string filename)
		{
			if (!System.IO.File.Exists(filename)) return false;
			component.clearData(3234);
			component.clearData(3242);

			using System.IO.StreamReader sr = new System.IO.StreamReader(filename);
			string line = sr.ReadLine();
			int lineCount = 0;
			while (!Equals(line, null))
			{
				if (line.Equals("") || line[0] == '#') { line = sr.ReadLine(); continue; }
				// Fields may be separated by comma or semicolon. Example: "N1;0;0;11;5;-10" gives
				// node N1 at (0,0) with restraint code "11" (Appoggio), plus a new load with Fx 5
				// and Fy -10.
				string[] values = line.Split(',', ';');
				string name = "";
				double x = 0, y = 0;
				string vincolo = "";
				double Fx = 0, Fy = 0;
				if (values.Length >= 3)
				{
					name = values[0];
					// A line whose X or Y does not convert is skipped entirely; a line with fewer
					// than three fields creates nothing.
					try
					{
						x = Convert.ToDouble(values[1]);
						y = Convert.ToDouble(values[2]);
					}
					catch { line = sr.ReadLine(); continue; }
				}
				if (values.Length >= 4) vincolo = values[3];
				if (values.Length >= 6)
				{
					Fx = ExtConvert.ToDouble(values[4]);
					Fy = ExtConvert.ToDouble(values[5]);
				}
				if (values.Length >= 3)
				{
					// read data
					csiNodoStruttura n = (csiNodoStruttura)component.getObject(3234, 0);
					n.createDataRow();
					n.setDefault();
					n.Nome = name;
					n.X = x;
					n.Y = y;
					// Two-digit restraint code: "00" free, "11" hinged support, "01" roller
					// blocking Y, "10" roller blocking X. Any other value keeps the default from
					// setDefault.
					if (vincolo.Equals("00")) n.TipoVincolo = "Libero";
					else if (vincolo.Equals("11")) n.TipoVincolo = "Appoggio";
					else if (vincolo.Equals("01")) n.TipoVincolo = "Carrello blocca Y";
					else if (vincolo.Equals("10")) n.TipoVincolo = "Carrello blocca X";
					// Loads are read only when all six fields are present. Each loaded line gets
					// its own load object with the next free load name, linked to the node through
					// TipoCarico.
					if (Fx != 0 || Fy != 0)
					{
						csiCaricoNodoStruttura car = (csiCaricoNodoStruttura)component.getObject(3242, 0);
						car.createDataRow();
						car.setDefault();
						car.Nome = component.getNextName(3242, "");
						car.Fx = Fx;
						car.Fy = Fy;
						component.addNewObject(car);
						n.TipoCarico = car.Nome;
					}
					component.addNewObject(n);
					// The progress label shows how many nodes have been created so far.
					component.executeProcessLabel = (lineCount + 1).ToString();
					lineCount++;
				}
				line = sr.ReadLine();
			}
			return true;
		}

		#region Properties

		[DisplayName("Vincolo"), Description("Tipo di vincolo\nLa struttura deve essere isostatica ed avere ad esempio: un appoggio ed un carrelloY\nI nodi interni alla struttura non devono essere vincolati (liberi)"), Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoVincolo
		{
			// The first entry of Struct2D._ListofTipiVincolo is passed as the default.
			get { return getCheckString("TipoVincolo", Struct2D._ListofTipiVincolo[0]); }
			set { setVar("TipoVincolo", value); }
		}


		[DisplayName("Vincolo"), Description("Tipo di vincolo")]
		[Category(catGenerale)]
		[Editor(typeof(edsVincolo2DEditor), typeof(UITypeEditor))]
		public Vincolo2D TipoDiVincolo
		{
			// Stored as a string and rebuilt into a Vincolo2D on each read;
			// csiStruttura2D.calculate turns it into a Struct2D.tVincolo through ToStringStruct2D.
			get { return new Vincolo2D(getVarS("TipoDiVincolo")); }
			set { setVar("TipoDiVincolo", value.ToString()); }
		}


		[DisplayName("Carichi"), Description("Tipo di carico nodale")]
		[Category(catGenerale)]
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string TipoCarico
		{
			get { return getVarS("TipoCarico"); }
			set { setVar("TipoCarico", value); }
		}

		/// <summary>
		/// u, v and fi are read-only here; csiStruttura2D.calculate writes them with setVar after
		/// solving.
		/// </summary>
		[DisplayName("u"), Description("Valore dello spostamento lungo x"), Category(catSpostamenti)]
		[TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100)]
		public double u { get { return getVarD("u"); } }

		[DisplayName("v"), Description("Valore dello spostamento lungo y"), Category(catSpostamenti)]
		[TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100)]
		public double v { get { return getVarD("v"); } }

		[DisplayName("fi"), Description("Valore della rotazione nel piano XY"), Category(catSpostamenti)]
		[TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(100)]
		public double fi { get { return getVarD("fi"); } }

		/// <summary>
		/// csiStruttura2D.calculate reads these nodal forces directly when it builds the solver's
		/// nodal loads.
		/// </summary>
		[Description("Forza concentrata lungo x"), Category(catCarichi)]
		public double Fx { get { return getVarD("Fx"); } set { setVar("Fx", value); } }

		[Description("Forza concentrata lungo y"), Category(catCarichi)]
		public double Fy { get { return getVarD("Fy"); } set { setVar("Fy", value); } }

		#endregion

		/// <summary>
		/// Makes TipoVincolo an exclusive drop-down of Struct2D._ListofTipiVincolo; any other
		/// property gets no standard values.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("TipoVincolo"))
					return new StandardValuesCollection(Struct2D._ListofTipiVincolo);
				else
					return null;
			}
		}
	}
}
