/*
 * Plane frame model that registers and builds its node, member, load and check object types, and
 * runs a matrix analysis through Struct2D. The "Check" command runs check, which validates
 * restraints, loads and how nodes connect to members. "Verifica" runs calculate, which passes
 * nodes, sections, members and loads to Struct2D, solves, and writes displacements back to nodes
 * and end forces back to members. AssegnaCarichiNodali converts distributed member loads into
 * equivalent nodal loads. Node and member names double as solver numbers.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiStruttura2D : csiStruttura, ICsiViewObject
	{
		public csiStruttura2D(csiComponent component) : base(component, 0)
		{
		}

		public csiStruttura2D(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiStruttura2D(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		/// <summary>
		/// Registers every type the factory below can build; the node and member types also get a
		/// library path and a default entry.
		/// </summary>
		public static void registerObjects(csiComponent component)
		{
			component.registerObject(new csiStruttura2D(component));
			component.registerObject(new csiNodoStruttura(component), "Modelli.strutture.nodi", "Nodo.default");
			component.registerObject(new csiAstaStruttura(component), "Modelli.profilati", "IPE80");
			component.registerObject(new csiCaricoNodoStruttura(component));
			component.registerObject(new csiCaricoAstaStruttura(component));
			component.registerObject(new csiVerificaAstaStruttura(component));
		}

		/// <summary>
		/// Factory keyed by type code: unknown codes return null, and any other code gets its data
		/// row created. Only csiAstaStruttura receives bInit; the structure and node constructors
		/// used here always call init.
		/// </summary>
		public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
		{
			csiObject res;
			switch (ot_type)
			{
				case 3236:
					res = new csiStruttura2D(component, index);
					break;
				case 3234:
					res = new csiNodoStruttura(component, index);
					break;
				case 3235:
					res = new csiAstaStruttura(component, index, bInit);
					break;
				case 3242:
					res = new csiCaricoNodoStruttura(component, index);
					break;
				case 3247:
					res = new csiCaricoAstaStruttura(component, index);
					break;
				case 3248:
					res = new csiVerificaAstaStruttura(component, index);
					break;
				default:
					return null;
			}
			if (!Equals(res, null)) res.createDataRow();
			return res;
		}

		public override string objectName() { return "Struttura2D"; }
		public override int csiType() { return 3236; }
		public override int getIcon(int mode) { return 1155; }

		public virtual bool includiInTavola() { return false; }

		/// <summary>
		/// View modes offered in every draw mode: model, loads, N/M/T internal forces, and deformed
		/// shape.
		/// </summary>
		public override List<string> getViewMode(int drawmode)
		{
			List<string> res = new List<string>();
			res.Add("Modello"); res.Add("Carichi");
			res.Add("Sollecitazioni N"); res.Add("Sollecitazioni M"); res.Add("Sollecitazioni T");
			res.Add("Deformazioni");
			return res;
		}

		/// <summary>
		/// Proprietà has the fixed cmd 6, while Check and Verifica take the current count + 1. For
		/// example, if the base returns one entry, Proprietà brings the count to two, so Check gets
		/// 3 and Verifica 4.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> res = base.getCommands();
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = 6;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Proprietà";
			ac.icon = 14;
			ac.bCADView = true;
			ac.bDataListView = true;
			res.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = res.Count + 1;
			ac.ot_type = csiType();
			ac.icon = 1135;
			ac.bDataEditView = true;
			ac.title = "Check";
			ac.bCADView = true;
			res.Add(ac.title, ac);
			ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			ac.cmd = res.Count + 1;
			ac.ot_type = csiType();
			ac.icon = 1055;
			ac.bDataEditView = true;
			ac.bCADView = true;
			ac.title = "Verifica";
			res.Add(ac.title, ac);
			return res;
		}

		/// <summary>
		/// The action number is mapped back to a command title. Check and Verifica run through
		/// CalculateProcess; any other action goes to the base.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmdName = component.getCommandKey(getCommands(), action);
			if (cmdName.Equals("Check"))
			{
				csiActionCommand ac = new csiActionCommand(component, sender);
				ac.CalculateProcess("Check struttura", new executeProcess2DelegateI(check), 0);
				return true;
			}
			else if (cmdName.Equals("Verifica"))
			{
				csiActionCommand ac = new csiActionCommand(component, sender);
				ac.CalculateProcess("Verifica struttura", new executeProcess2DelegateI(calculate), 0);
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Lumps each loaded member's uniform load Qy onto its end nodes using the horizontal
		/// projection. A member from x=0 to x=4 with Qy=10 gives fh=4 and adds 10·4/2=20 to the y
		/// total of each end node. Totals are stored at node index−1, so node indexes must run from
		/// 1 to the node count.
		/// </summary>
		public virtual void AssegnaCarichiNodali()
		{
			int nnodi = component.getDataCount(3234);
			int naste = component.getDataCount(3235);
			if (nnodi == 0 || naste == 0) return;

			point2D[] fnodo = new point2D[nnodi];
			csiObject[] aste = component.getObjects(3235);
			foreach (csiObject asta1 in aste)
				if (!asta1.getVarS("TipoCarico").Equals(""))
				{
					csiAstaStruttura asta = (csiAstaStruttura)asta1;
					csiObject cq = component.getObject(3247, "Nome", asta.TipoCarico);
					if (!Equals(cq, null))
					{
						double qz = cq.getVarD("Qy");
						csiNodoStruttura n1 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo1);
						csiNodoStruttura n2 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo2);
						if (n1 != null && n2 != null)
						{
							double fh = Math.Round(Math.Abs(n2.getX(0) - n1.getX(0)),2);
							if (fnodo[n1.index - 1] == null) fnodo[n1.index - 1] = new point2D(0, 0);
							if (fnodo[n2.index - 1] == null) fnodo[n2.index - 1] = new point2D(0, 0);
							fnodo[n1.index - 1].y += Math.Round(qz * fh / 2, 2);
							fnodo[n2.index - 1].y += Math.Round(qz * fh / 2, 2);
						}
					}
				}
			// For each node with a non-zero y total, an existing nodal load with the same
			// components is reused or a new one is created, and the node points to it by name; x
			// stays 0 because only y is accumulated.
			for (int i = 1; i <= fnodo.Length; i++)
			{
				if (!Equals(fnodo[i-1], null) && fnodo[i-1].y != 0)
				{
					double x = Math.Round(fnodo[i - 1].x,2), y = Math.Round(fnodo[i - 1].y,2);
					// cerca il carico tra i carichi esistenti o lo crea
					csiCaricoNodoStruttura cn = csiCaricoNodoStruttura.find(component, x,y);
					if (Equals(cn, null)) cn = csiCaricoNodoStruttura.add(component, "", x, y);
					if (!Equals(cn, null))
					{
						csiNodoStruttura n = (csiNodoStruttura)component.getObject(3234, i); 
						if (!Equals(n, null)) n.TipoCarico = cn.Nome;
					}
				}
			}
		}
		
		public virtual List<csiObjectMsgLink> check(int mode)
		{
			// Messages are cleared first; errors and warnings then collect in component.messages,
			// which is returned.
			component.clearMessages();
			csiObject[] nodi = component.getObjects(3234);
			if (Equals(nodi, null) || nodi.Length < 3) component.addError("Nodi insufficienti");
			else
			{
				int idc1 = 0, idc2 = 0, carrY = 0, incastro = 0;
				int gradv;
				int ncarich = 0;
				foreach (csiObject n in nodi)
				{
					if (n.getVarS("TipoVincolo").Equals("Appoggio")) idc1++;
					else if (n.getVarS("TipoVincolo").Contains("blocca X")) idc2++;
					else if (n.getVarS("TipoVincolo").Contains("blocca Y")) carrY++;
					else if (n.getVarS("TipoVincolo").Contains("Incastro")) incastro++;
					if (!n.getVarS("TipoCarico").Equals("")) ncarich++;
				}
				// Restraint degree: hinged support 2, each roller 1, fixed 3. One support plus one
				// Y roller gives 2+1=3 and passes; a total below 3, or more than one fixed node,
				// is reported.
				gradv = 2 * idc1 + idc2 + carrY + 3*incastro;
				if (gradv<3 || incastro>1) component.addMessage("La struttura non è vincolata correttamente");
				if (ncarich == 0) component.addMessage("La struttura non è caricata");
			}
			csiObject[] aste = component.getObjects(3235);
			if (Equals(aste, null) || aste.Length < 1) component.addError("Aste insufficienti");
			else
			{
				// Counts members per node name: every node starts at 0 and each member end adds 1.
				// Node names must be unique, since Dictionary.Add throws on a repeated key. A
				// member end that names no node is added with count 1 and is then reported as
				// linked to only one member.
				Dictionary<string, int> lgr = new Dictionary<string, int>();
				if (!Equals(nodi, null))
					foreach (csiObject nodo in nodi)
						lgr.Add(nodo.getName(),0);
				foreach (csiObject asta in aste)
				{
					string n1 = asta.getVarS("Nodo1");
					string n2 = asta.getVarS("Nodo2");
					if (n1.Equals(n2)) component.addError("L'asta: #" + asta.getName() + " ha i nodi uguali");

					//  controlla grado relazione per nodo
					int ic;
					if (lgr.TryGetValue(n1, out ic))
						lgr[n1] = ic + 1;
					else
						lgr.Add(n1, 1);
					if (lgr.TryGetValue(n2, out ic))
						lgr[n2] = ic + 1;
					else
						lgr.Add(n2, 1);
				}
				// A node with 0 members is reported as unconnected and one with 1 as linked to a
				// single member; two or more are accepted.
				foreach (KeyValuePair<string, int> t in lgr)
				{
					if (t.Value == 0) component.addError("Il nodo: #" + t.Key + " non è collegato a nessuna asta");
					else if (t.Value == 1) component.addError("Il nodo: #" + t.Key + " è collegato ad una sola asta");
				}
			}
			return component.messages;
		}

		public virtual List<csiObjectMsgLink> calculate(int mode)
		{
			component.clearMessages();
			component.addMessage("VERIFICA STRUTTURA");
			Struct2D st = new Struct2D(true);
			double es=getEs();
			st.FE = es / 1000 * Math.Pow(1000, 2); // resistenza acciaio: 210000N/mmq = 210 x 1000 / 1000^2  kN/m^2  -> E=210000000
			component.addMessage("Materiale: acciaio E=" + es.ToString()+" N/mmq");
			// A single load combination, number 1; every nodal and member load below is assigned
			// to it.
			st.AddCombinazioneCarico(1, 0, 0, 0, 0, 0, 0, 0, 0, 0);
			component.addMessage("Singola combinazione di carico");
			csiObject[] os = component.getObjects(3234);
			if (!Equals(os, null))
			{
				component.addMessage("Numero di nodi: " + os.Length.ToString());
				foreach (csiObject o in os)
				{
					csiNodoStruttura nodo = (csiNodoStruttura)o;
					// Node names become the solver's node numbers, so they must be integers within
					// Int16 range.
					int nn = Convert.ToInt16(nodo.Nome);
					// TipoDiVincolo, not TipoVincolo, sets the solver restraint; its Struct2D text
					// must match a tVincolo member name for Enum.Parse.
					Struct2D.tVincolo ret = (Struct2D.tVincolo)Enum.Parse(typeof(Struct2D.tVincolo), nodo.TipoDiVincolo.ToStringStruct2D());
					st.AddNodo(nn, nodo.getX(0), nodo.getY(0), ret);
					if (nodo.Fx != 0 || nodo.Fy != 0)
						st.AddCaricoNodo(nn, nodo.Fx, nodo.Fy, 0, 1);
				}
			}
			else { component.addError("Non sono presenti nodi"); return component.messages; }

			csiObject[] aste = component.getObjects(3235);
			if (!Equals(aste, null))
			{
				foreach (csiObject a in aste)
				{
					csiAstaStruttura asta = (csiAstaStruttura)a;
					int na = Convert.ToInt16(asta.Nome);
					double j = asta.J;
					double ar = asta.Area;
					// Each member gets its own section entry from its J and Area, and the returned
					// id ties the member to it.
					int sz = st.AddSezione(j, ar);
					csiNodoStruttura n1 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo1);
					csiNodoStruttura n2 = (csiNodoStruttura)component.getObject(3234, "Nome", asta.Nodo2);
					if (n1 != null && n2 != null)
					{
						st.AddAsta(Convert.ToInt16(n1.Nome), Convert.ToInt16(n2.Nome), sz);
						// A member load is added under the member's own number only when at least
						// one of its load values is non-zero.
						if (asta.p1 != 0 || asta.p2 != 0 || asta.F != 0 || asta.qt!=0)
							st.AddCaricoAsta(na, asta.p1, asta.p2, asta.qt, asta.dist, asta.F, 1);
					}
					else
					{
						component.addError("L'asta: " + asta.Nome + " non è collegata correttamente ai nodi");
					}
				}
				component.addMessage("Numero di aste: " + aste.Length.ToString());
			}
			else { component.addError("Non sono presenti aste"); return component.messages; }

			component.addMessage("Calcolo matriciale");
			// The log goes to the temp folder and is named after the active file and the
			// extension.
			st.logfile = component.getTempPath() + component.getActiveFileName(2) + "." + getExt() + ".log";
			try
			{
				// If the solver throws, the failure is reported as an error and the method returns
				// before any results are written back.
				st.Calcola(1);
			}
			catch (Exception err) { component.addError("Impossibile eseguire il calcolo: " + err.Message); return component.messages; }
			st.saveLog();
			// salva spostamenti dei nodi
			for (int i = 1; i <= st.GetNumNodi(); i++)
			{
				Struct2D.Nodo nodo = st.Nodi[i - 1];
				// Node results are matched back by turning the solver node number into text and
				// comparing it with Nome; member results are matched on Nodo1 and Nodo2 in that
				// order.
				csiNodoStruttura n = (csiNodoStruttura)component.getObject(3234, "Nome", nodo.num.ToString());
				if (!Equals(n, null))
				{
					n.setVar("u", nodo.u);  // spostamento x [m]
					n.setVar("v", nodo.v);  // spostamento y [m]
					n.setVar("fi", nodo.fi);  // rotazione z [rad]
				}
			}
			// salva sforzi aste
			for (int i = 1; i <= st.GetNumAste(); i++)
			{
				Struct2D.Asta asta = st.Aste[i - 1];
				csiAstaStruttura a = (csiAstaStruttura)component.getObject(3235, "Nodo1", asta.nodo1.ToString(), "Nodo2", asta.nodo2.ToString());
				if (!Equals(a, null))
				{
					a.setVar("M1", asta.sforzi[0]);  // M nodo1 [kNm]
					a.setVar("T1", asta.sforzi[1]);  // T nodo1 [kN]
					a.setVar("N1", asta.sforzi[2]);  // N nodo1 [kN]
					a.setVar("M2", asta.sforzi[3]);  // M nodo2 [kNm]
					a.setVar("T2", asta.sforzi[4]);  // T nodo2 [kN]
					a.setVar("N2", asta.sforzi[5]);  // N nodo2 [kN]
					a.setVar("fi1", asta.spostamenti[0]);  // rot z nodo1 [rad]
					a.setVar("v1", asta.spostamenti[1]);   // spost y nodo1 [m]
					a.setVar("u1", asta.spostamenti[2]);   // spost x nodo1 [m]
					a.setVar("fi2", asta.spostamenti[3]);  // rot z nodo2 [rad]
					a.setVar("v2", asta.spostamenti[4]);   // spost y nodo2 [m]
					a.setVar("u2", asta.spostamenti[5]);   // spost x nodo2 [m]
				}
			}
			return component.messages;
		}

	}
}
