/*
 * Records one pairwise comparison of a technical element: a juror's preference between two
 * bidders, A and B, plus an optional note. Both list commands ask the tender object (type 331,
 * index 1) to build the comparison pairs, passing false to create them and true for the random
 * assignment. They do this only when the tender's Criterio contains Offerta. The preference is
 * written through setVarRange, and its Range attribute declares -6 to 6.
 */
using Entity;
using EntityFrameworkManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiPunteggioACoppieOffertaTecnica : csiObject
	{
		#region Constructors
		public csiPunteggioACoppieOffertaTecnica(csiComponent component) : base(component, 0)
		{
		}

		public csiPunteggioACoppieOffertaTecnica(csiComponent component, int index) : base(component, index)
		{
			this.init();
        }

        public csiPunteggioACoppieOffertaTecnica(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                this.init();
        }
        #endregion

        #region Override

        /// <summary>
        /// Base defaults come first, then the values of the component's object of this type (337)
        /// are copied over them.
        /// </summary>
        public override void setDefault()
		{
			base.setDefault();
			this.copyFrom(component.getObject(this.csiType()));
		}
		public override void init()
		{
		}

		public override string objectName() { return "PunteggioACoppieOffertaTecnica"; }

		public override int csiType() { return 337; }

		public override int getIcon(int mode) { return 1116; /*csiImageList.csiIcons.i_punteggiaCoppieOffertaTecnica*/ }

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);

			csiPunteggioACoppieOffertaTecnica obj = (csiPunteggioACoppieOffertaTecnica)csiObj;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Fetches the tender anew on each call. A null result makes both commands do nothing.
		/// </summary>
		private csiGara getGara()
		{
			return (csiGara)component.getObject(331, 1);
		}

		/// <summary>
		/// Ids come from Count + 1, so the first command added gets 1 and the second gets 2. Only
		/// the second sets ot_type to this type and also appears in the edit view.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> retVal = new Dictionary<string, csiActionCommand>();
			csiActionCommand title = null;

			title = new csiActionCommand(component, this);
			title.bSend2obj = true;
			title.cmd = retVal.Count + 1;
			title.title = "Crea coppie di confronto";
			title.bDataListView = true;
			title.icon = 1056;
			title.bNoObjAction = true; // rende il comando disponibile anche se l'oggetto non è in uno stato ammissibile
			title.bListAction = true;
			retVal.Add(title.title, title);

			title = new csiActionCommand(component, this);
			title.bSend2obj = true;
			title.cmd = retVal.Count + 1;
			title.ot_type = csiType();
			title.title = "Assegna coppie random";
			title.bDataEditView = true;
			title.bDataListView = true;
			title.bNoObjAction = true; // rende il comando disponibile anche se l'oggetto non è in uno stato ammissibile
			title.bListAction = true;
			title.icon = 1056;
			retVal.Add(title.title, title);

			return retVal;
		}

		/// <summary>
		/// Each recognized command returns true even when no tender exists or its criterion lacks
		/// Offerta, so the action is reported as handled without any change. Contains is
		/// case-sensitive here.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// cerco la chiave da usare
			string key = component.getCommandKey(getCommands(), action);

			if (key == "Crea coppie di confronto")
			{
				csiGara gara = getGara();
				if (gara != null)
				{
					if (gara.Criterio.Contains("Offerta"))
						gara.creaCoppieDiConfronto(false);
				}
				return true;
			}
			else if (key == "Assegna coppie random")
			{
				csiGara gara = getGara();
				if (gara != null)
				{
					if (gara.Criterio.Contains("Offerta"))
						gara.creaCoppieDiConfronto(true);
				}
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}
        #endregion

        #region Properties

        /// <summary>
        /// The juror, the element and the two bidders together identify one comparison, and all of
        /// them are stored as plain strings.
        /// </summary>
        [Description("Commissario")]
		[Category("A) Generale")]
		public string Commissario
		{
			get { return (getVarS("Commissario")); }
			set { setVar("Commissario", value); }
		}

		[Description("Elemento tecnico dell'offerta")]
		[Category("A) Generale")]
		public string ElementoTecnico
		{
			get { return (getVarS("ElementoTecnico")); }
			set { setVar("ElementoTecnico", value); }
		}

		[Description("PartecipanteA")]
		[Category("A) Generale")]
		public string PartecipanteA
		{
			get { return (getVarS("PartecipanteA")); }
			set { setVar("PartecipanteA", value); }
		}

		[Description("PartecipanteB")]
		[Category("A) Generale")]
		public string PartecipanteB
		{
			get { return (getVarS("PartecipanteB")); }
			set { setVar("PartecipanteB", value); }
		}

		/// <summary>
		/// Within the declared range, 4 means A is preferred with strength 4, and -4 means B is
		/// preferred with the same strength.
		/// </summary>
		[Range("[-6;6]")]
		[Description("Preferenza del confronto con valori da 1 a 6 positivi se vince A, negativi vince B")]
		[Category("A) Generale")]
		public double Punteggio
		{
			get { return (getVarD("Punteggio")); }
			set { setVarRange("Punteggio", value); }
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Nota")]
		[Category("A) Generale")]
		public string Nota
		{
			get { return (getVarS("Nota")); }
			set { setVar("Nota", value); }
		}
        #endregion


    }

}
