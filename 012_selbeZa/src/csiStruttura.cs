/*
 * Base object for the plane structure. It adds a "Disegna" command, supplies overridable steel
 * constants and reports node and member counts. It also draws its child objects one registered
 * type at a time, while csiStruttura2D adds the analysis on top.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiStruttura : csiObject
	{
		public const string catGenerale = "A) Generale";
		public const string catMateriali = "M) Materiali";
		public const string catStruttura = "S) Struttura";
		public const string catVerifica = "V) Verifica";

		public csiStruttura(csiComponent component) : base(component, 0)
		{
		}

		public csiStruttura(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName() { return "Struttura2D"; }
		public override int csiType() { return 3238; }
		public override int getIcon(int mode) { return 1155; }

		public override bool isSingle() { return true; }

		public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }

		/// <summary>
		/// Adds "Disegna" keyed by its title. Dictionary.Add throws if the base dictionary already
		/// holds that key.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> res = base.getCommands();
			if (Equals(res, null)) res = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = 5;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Disegna";
			ac.icon = 1058;
			ac.bDataEditView = true;
			res.Add(ac.title, ac);
			return res;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmdName = component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Steel defaults that subclasses may override. calculate reports Es in N/mm² and converts
		/// it for the solver.
		/// </summary>
		public virtual double getEs() { return 210000; }
		public virtual double getfyk() { return 275; }
		public virtual double getGammaM() { return 25; }

		#region Properties

		[Description("Numero di nodi"), Category(catStruttura)]
		public int Nodi { get { return setVarI("Nodi", component.getDataCount(3234)); } }
		[Description("Numero di aste"), Category(catStruttura)]
		public int Aste { get { return setVarI("Aste", component.getDataCount(3235)); } }

		#endregion

		public override void draw(csiDrawMode mode)
		{
			// Children are drawn only when the mode asks for them. A registered child type is
			// skipped if it is hidden for the current 2D (drawmode 0) or 3D (drawmode 1) view.
			// Every object of a shown type gets its own layer and a new draw mode carrying that
			// type's children/container flags.
			if (mode.bShowChildreen)
			{
				List<csiObjectAccess> menu = component.getAccessObject(csiType());
				if (!Equals(menu, null))
					for (int j = 1; j <= menu.Count; j++)
					{
						csiObjectAccess item = menu[j - 1];
						if (item.bDrawShow == false && mode.drawmode == 0) continue;  // data object
						if (item.bDraw3DShow == false && mode.drawmode == 1) continue;  // data object
						int c = component.getDataCount(item.ot_type);
						for (int i = 1; i <= c; i++)
						{
							csiObject obj = component.getObject(item.ot_type, i);

							// Changes current layer level
							mode.view.changeLayer(obj.objectListName());

							// A new mode needs to be created to control children levels
							csiDrawMode mode2 = new csiDrawMode(mode.view, mode.drawmode, item.bShowChildreen, item.bShowContainer, mode.viewmode, mode.viewmodeName);

							if (!Equals(mode2, null))
								obj.draw(mode2);   // draw child objects
						}
					}
			}
		}

		/// <summary>
		/// Offers no standard values for any property.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return null;
			}
		}
	}
}
