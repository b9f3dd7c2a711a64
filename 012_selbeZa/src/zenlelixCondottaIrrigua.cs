/*
 * Models an irrigation pipe on top of the pressure pipe base, adding Distretto, Comizio and Tipo
 * fields, drip-line values, and tooltips, lists and commands that depend on the network kind. init
 * fills static pick lists shared by every instance, which objStringConverter offers as fixed
 * choices in the property grid, and then refreshes heads and pressures from the origin well
 * through updateH. The network kind comes from the parser value ReteIrrigua.Tipo and the extension
 * returned by getExt. Together with Tipo, it decides which properties are hidden, which internal,
 * origin and destination types apply, and which commands are kept. recalc derives the dripper
 * count and total drip flow from the assigned typology after the base calculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using edsLibrary.SO.CAD;
using edsLibrary.Math;
using B2GeoInter;
using Geo = edsLibrary.Geometry;

namespace selbeZa
{
    /// <summary>
    /// Classe tubazione acquedotto
    /// </summary>
    public class csiCondottaIrrigua : csiCondottaPressione
    {
        /// <summary>
        /// Category shared by the four drip-line properties; getHideProperties hides all four
        /// unless Tipo is "con irrigatori distribuiti".
        /// </summary>
        public const string catAliGocciolanti = "K) Ali gocciolanti";

        /// <summary>
        /// Static, so every pipe shares the same lists and each init overwrites them. They stay
        /// null until the first init, and Tipo reads _ListofTipo[0], so init must have run at least
        /// once before Tipo is read.
        /// </summary>
        public static string[] _ListofDistretti = null;
        public static string[] _ListofComizi = null;
        public static string[] _ListofTipo = null;

        class objStringConverter : System.ComponentModel.StringConverter
        {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes the property grid
            /// offer a dropdown limited to the standard values, with no free text.
            /// </summary>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is picked by property name; any property other than Distretto, Comizio
                // or Tipo gets null.
                if (context.PropertyDescriptor.Name.Equals("Distretto"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofDistretti);
                else if (context.PropertyDescriptor.Name.Equals("Comizio"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofComizi);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipo);
                return null;
            }
        }

        public csiCondottaIrrigua(csiComponent component) : base(component) { }
        /// <summary>
        /// Unlike the single-argument constructor, this one always runs init, which also rebuilds
        /// the shared static lists.
        /// </summary>
        public csiCondottaIrrigua(csiComponent component, int index): base(component, index) { init(); }
		public csiCondottaIrrigua(csiComponent component, int index, bool bInit) : base(component,index)
		{
			if (bInit) this.init();
		}

        public override void init()
        {
            base.init();

            // The origin and destination name lists live on csiEMTrasporto and are built from
            // getTipiOrigine and getTipiRecapito, so they follow the current file extension.
            csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
            csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
            // The current list is passed in together with the Descrizione column of the Distretto
            // or Comizio objects.
            _ListofDistretti = component.fillStringList(_ListofDistretti, (int)ObjectTypes.Distretto, "Descrizione", true);
            _ListofComizi = component.fillStringList(_ListofComizi, (int)ObjectTypes.Comizio, "Descrizione", true);

            // Only an "irr" file whose network is "rete collettiva" gets the three collective
            // types; every other case, including any "irrigo" file, gets the four private types.
            // The first entry becomes the default Tipo.
            if (this.getExt() == "irr" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
                _ListofTipo = new string[] { "adduttrice", "distrettuale", "comiziale" };
            else
                _ListofTipo = new string[] { "principale", "secondaria", "con irrigatori puntuali", "con irrigatori distribuiti" };

            // Runs last, once the lists are built, so heads and pressures follow the current
            // origin.
            this.updateH();
        }

        public override void setDefault()
        {
            base.setDefault();

            // Values are first copied from the object component.getObject returns for this type,
            // and the name is set afterwards so the copied name does not stay.
            copyFrom(component.getObject(this.csiType()));

            Nome = component.getNextName(this.csiType(), "");
        }

        public override string objectName() { return "CondottaIrrigua"; }
        public override string objectListName() { return "CondotteIrrigue"; }
        public override int csiType() { return (int)ObjectTypes.CondottaIrrigua; }

        /// <summary>
        /// Coordinate and logical-coordinate fields are always hidden, then location fields are
        /// hidden by network kind and Tipo. Example: in a collective "irr" network with Tipo
        /// "distrettuale" and ReteIrrigua.UsaNodi false, Comizio, Origine and Recapito are hidden
        /// and Distretto stays visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> ls = new List<string>(base.getHideProperties());
            ls.AddRange(new string[] { "X", "Y", "Z", "pendenza_calc", "X2", "Y2"});
            ls.AddRange(new string[] { "XLog", "YLog", "ZLog", "CoordinateLog" });

            if (this.getExt() == "irr" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva")
            {   
                if (Tipo.Equals("adduttrice"))
                    ls.AddRange(new string[] {"Distretto","Comizio"});
                else if (Tipo.Equals("distrettuale"))
                    ls.AddRange(new string[] {"Comizio"});

                if (!csiParser.resolveB(component,"ReteIrrigua.UsaNodi"))
                    ls.AddRange(new string[] { "Origine", "Recapito" });
            } 
            else
            {
                // In the private branch only "secondaria" keeps Comizio visible; "principale" and
                // both irrigator types hide Distretto and Comizio.
                if (Tipo.Equals("principale"))
                    ls.AddRange(new string[] {"Distretto","Comizio"});
                else if (Tipo.Equals("secondaria"))
                    ls.AddRange(new string[] {"Distretto"});
                else if (Tipo.Equals("con irrigatori puntuali") || Tipo.Equals("con irrigatori distribuiti"))
                    ls.AddRange(new string[] { "Distretto", "Comizio"});
            }

            // Drip-line fields are shown only for "con irrigatori distribuiti", although recalc
            // computes them for every type that has a typology.
            if (Tipo != "con irrigatori distribuiti")
                ls.AddRange(new string[] { "deltaIrr", "QIrr", "numGocciolatori", "QTotIrr" });

            return ls.ToArray();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            string str = "";
            // View modes 0 and 1 get the full tooltip, mode 3 a short hydraulic summary, and any
            // other mode just the name.
            if (drawmode.viewmode <= 1)
            {
                str += objectName() + " " + Nome;
                if (Disabilitato) str += " (disabilitata)";
                if (!Tags.Equals("")) str += " [" + Tags + "]";

                // A typology whose Nome is empty counts as not assigned.
                if (getTipologia() != null && !getTipologia().Nome.Equals(""))
                {
                    str += "\r\n" + getTipologia().Nome;
                    str += "\r\n" + getTipologia().Descrizione;
                }
                else
                    str += "\r\nTipologia non assegnata!";

                // In "irr" files the origin and destination appear only when ReteIrrigua.UsaNodi
                // is set; "irrigo" files always show them.
                if (this.getExt() == "irr")
                {
                    if (csiParser.resolveB(component,"ReteIrrigua.UsaNodi"))
                        str += "\r\n" + Origine + "->" + Recapito;
                }
                else if (this.getExt() == "irrigo")
                    str += "\r\n" + Origine + "->" + Recapito;

                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                // Outside a collective network an extra line gives Qo in mc/h and the loss per 100
                // m as DH*100/L, so DH 2 over 400 m shows 0.5 m/100m.
                if (csiParser.resolve(component, "ReteIrrigua.Tipo") != "rete collettiva")
                    str += "\r\nQo=" + Qo.ToString("0.##") + " mc/h DH=" + (this.DH * 100 / this.lunghezza_calc).ToString("0.##") + " m/100m";
                // Always added: dividing by 3.6 turns mc/h into l/s, so Qo 36 shows as 10 l/s.
                str += "\r\nQo=" + (Qo / 3.6).ToString("0.##") + " l/s DH=" + this.DH.ToString("0.##") + " mca";
            }
            else if (drawmode.viewmode == 3)
            {
                str += objectName() + " " + Nome;
                if (!Link.Equals("")) str += " [#" + Link + "]";
                str += "\r\n" + diametro.ToString() + " mm";
                str += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                str += "\r\nDH=" + DH.ToString("0.##") + " m";
                str += "\r\nQ=" + Qo.ToString("0.##") + " l/s";
            }
            else
                str = Nome;
            return str;
        }

        public override string getNewObjectName() { return "Crea principale"; }
        /// <summary>
        /// getNewObjectName supplies the "principale" entry and this list the other types. Under
        /// csiTaskManager.isEI the polyline import entries are added in draw mode 0, and any other
        /// draw mode returns null instead of a list.
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            List<string> ls = new List<string>();
            ls.AddRange(new string[] { "Crea secondaria", "Crea con irrigatori puntuali", "Crea con irrigatori distribuiti"});

            if (csiTaskManager.isEI())
            {
                if (drawmode == 0)
                    ls.AddRange(new string[] { "Crea da polilinee", "Crea da polilinee 3D" });
                else
                    return null;
            }
                
            return ls.ToArray();
        }

        public override uSdM getModeUdm(string varname)
        {
            // For Qo, DH and DH_m, SI units use index 0 in a collective network and index 2
            // otherwise, while non-SI units always use index 1; other variables go to the base.
            if (varname == "Qo" || varname == "DH" || varname == "DH_m")
            {
                if (component.units.udm.Equals("SI"))
                    return isReteCollettiva() ? getSdM(varname, 0) : getSdM(varname, 2);
                else
                    return getSdM(varname, 1);
            }
            else
                return base.getModeUdm(varname);

        }

        #region "Variabili"

        [Description("Distretto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Distretto
        {
            get { return getCheckString("Distretto", "(non assegnato)"); }
            set { setVar("Distretto", value); }
        }

        [Description("Comizio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Comizio
        {
            get { return getCheckString("Comizio", "(non assegnato)"); }
            set { setVar("Comizio", value); }
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // Falls back to the first entry of _ListofTipo, so the default depends on the network
            // kind seen by the last init.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [SdM(uSdM.litri_sec, uSdM.litri_sec, uSdM.mc_h)]
        [FilterColor(true)]
        [Description("Portata")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        [SdM(uSdM.mca, uSdM.mca, uSdM.mbar)]
        [Decimal(4)]
        [DisplayName("Perdita totale a metro")]
        [Description("Perdita di carico totale a metro")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m
        {
            get { return getVarD("DH_m"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq
        {
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }

        [SdM(uSdM.mca, uSdM.mca, uSdM.mbar)]
        [FilterColor(true)]
        [Description("Perdita di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double DH
        {
            get { return getVarD("DH"); }
        }

        [DisplayName("Spaziatura gocciolatori")]
        [Description("Spaziatura gocciolatori")]
        [Category(catAliGocciolanti)]
        [SdM(uSdM.cm, uSdM.cm)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double deltaIrr
        {
            // The drip-line values have no setter; recalc writes them with setVar from the
            // typology.
            get { return getVarD("deltaIrr"); }
        }

        [DisplayName("Portata gocciolatori")]
        [Description("Portata gocciolatori")]
        [Category(catAliGocciolanti)]
        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QIrr
        {
            get { return getVarD("QIrr"); }
        }

        [DisplayName("Numero di gocciolatori")]
        [Description("Numero di gocciolatori")]
        [Category(catAliGocciolanti)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public int numGocciolatori
        {
            get { return getVarI("numGocciolatori"); }
        }

        [DisplayName("Portata totale")]
        [Description("Portata totale gocciolatori")]
        [Category(catAliGocciolanti)]
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QTotIrr
        {
            get { return getVarD("QTotIrr"); }
        }


        #endregion

        public override string getNomeFormula()
        {
            return csiParser.resolve(component,"ImpiantoIrriguo.Formula");
        }

        public override bool recalc(string name)
        {
            // Runs the base calculation first, then copies the dripper spacing (cm) and flow (l/h)
            // from the typology. The count divides the length by the spacing in metres and rounds
            // down, and the total turns l/h into l/s: 50 m at 30 cm gives floor(166.7) = 166
            // drippers, and 2 l/h each gives 332/3600 ≈ 0.092 l/s. Without a typology the previous
            // values stay.
            base.recalc(name);

            csiTipologia tb = getTipologia();
            if (tb != null)
            {
                setVar("deltaIrr", tb.getParameter("deltaIrr"));
                setVar("QIrr", tb.getParameter("QIrr"));
                // deltaIrr and numGocciolatori are read back through their getters, so each setVar
                // must come before the line that uses it.
                setVar("numGocciolatori", Math.Floor(this.Lunghezza / (deltaIrr / 100)));
                setVar("QTotIrr", QIrr * numGocciolatori / 3600);
            }
            // Returns true whatever the base call returned.
            return true;
        }

        public override string[] getTemaProperties()
        {
            return new string[] {
				"(non assegnato)",
				"ID",
				"diametro",
				"Qo",
				"DH",
                "V"
			};
        }

        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            // Sets Tipo and Stile from the creation query by substring. In "irrigo" files
            // "principale" is tested last, after the three other types; other files only know
            // "distrettuale", "comiziale" and "principale". A null request or query, or no match,
            // leaves both unchanged.
            if ((req != null) && (req.query != null))
            {
                if (this.getExt() == "irrigo"){
                    if (req.query.Contains("secondaria"))
                    {
                        Tipo = "secondaria";
                        Stile = "CondottaSecondaria";
                    }
                    else if (req.query.Contains("con irrigatori puntuali"))
                    {
                        Tipo = "con irrigatori puntuali";
                        Stile = "CondottaIrrPuntuali";
                    }
                    else if (req.query.Contains("con irrigatori distribuiti"))
                    {
                        Tipo = "con irrigatori distribuiti";
                        Stile = "CondottaIrrDistribuiti";
                    }else if (req.query.Contains("principale"))
                    {
                        Tipo = "principale";
                        Stile = "CondottaPrincipale";
                    }

                }
                else
                {
                    if (req.query.Contains("distrettuale"))
                    {
                        Tipo = "distrettuale";
                        Stile = "CondottaDistrettuale";
                    }
                    else if (req.query.Contains("comiziale"))
                    {
                        Tipo = "comiziale";
                        Stile = "CondottaComiziale";
                    }
                    else if (req.query.Contains("principale"))
                    {
                        Tipo = "principale";
                        Stile = "CondottaPrincipale";
                    }
                }
            }
        }

		public static csiCondottaIrrigua add(csiComponent component,string Name,point3D[] coords)
		{
			// The row is created before setDefault so the defaults have a row to go into.
			csiCondottaIrrigua tubo = new csiCondottaIrrigua(component);
			tubo.createDataRow();
			tubo.setDefault();
			
			// The requested name is kept only if no pipe of this type already has it; otherwise
			// the generated name from setDefault stays.
			csiObject tb = component.getObject(tubo.csiType(),"Nome",Name);
			if (tb == null)
				tubo.Nome = Name;
			
			tubo.saveCoords(0,coords);
			
			// The first typology under "Materiali.tubazioni" is assigned when one exists;
			// otherwise Tipologia keeps its default.
			csiTipologia tp = component.getFirstTipologia((int)ObjectTypes.CondottaIrrigua,"Materiali.tubazioni");
			if (tp!=null)
				tubo.Tipologia = tp.Nome;
			
			component.addNewObject(tubo);
			
			return tubo;
		}

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Starts interactive polyline drawing with the object at index 0 of this type, reset
            // by setDefault and given Tipo and Stile from the query. Matching checks principale,
            // secondaria, puntuali, then distribuiti; a query such as "Crea da polilinee" matches
            // none and sets no type. The result is true when switchCommand returns null.
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = (int)csiActionCommand.Cmd.AddObjDrawPoly;
            ac.target = req.view;
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.ot_type = csiType();
            //Imposto il tipo di tubazione
            if (req != null && req.query.Contains("principale"))
            {
                ac.csiObj.setVar("Tipo", "principale");
                ac.csiObj.setVar("Stile", "CondottaPrincipale");
            }
            else if (req != null && req.query.Contains("secondaria"))
            {
                ac.csiObj.setVar("Tipo", "secondaria");
                ac.csiObj.setVar("Stile", "CondottaSecondaria");
            }
            else if (req != null && req.query.Contains("puntuali"))
            {
                ac.csiObj.setVar("Tipo", "con irrigatori puntuali");
                ac.csiObj.setVar("Stile", "CondottaIrrPuntuali");

            }
            else if (req != null && req.query.Contains("distribuiti"))
            {
                ac.csiObj.setVar("Tipo", "con irrigatori distribuiti");
                ac.csiObj.setVar("Stile", "CondottaIrrDistribuiti");

            }
            ac.component = component;
            return (component.switchCommand(req.view, ac) != null)?false:true;
		}

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For OpenList, modes 0 and 1 get the geometry columns and mode 2 the verification
            // columns with flow, velocity, loss, heads and pressures; other commands pass through
            // unchanged.
            if (ac.cmd == (int)csiActionCommand.Cmd.OpenList)
            {

                if (ac.mode == 0)
                    ac.columns = "Nome;Tipo;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags";
                else if (ac.mode == 1)
                    ac.columns = "Nome;Tipo;Tipologia;Lunghezza;Qini;Qend;pendenza;Stile;Tags";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Tipo;Tipologia;lunghezza_calc;Qo;V;DH;HIni;HEnd;Pmin;Pmax";
            }
            return ac;
        }

		public override Dictionary<string,csiActionCommand> getCommands()
		{
			// Dictionary.Add throws on a duplicate key, so the base commands must not already use
			// the titles "Geometria" or "Verifiche".
			Dictionary<string,csiActionCommand> cmds = base.getCommands();
			if (cmds == null) cmds = new Dictionary<string, csiActionCommand>();

			csiActionCommand ac = new csiActionCommand(component,this);
			ac.cmd = (int)csiActionCommand.Cmd.OpenList;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			// Mode 1 here and mode 2 below select the column sets set in checkActionCommand.
			ac.mode = 1;
			ac.title = "Geometria";
			ac.menu_group = "Tabelle";
			ac.icon = 264;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			cmds.Add(ac.title, ac);

			ac = new csiActionCommand(component,this);
			ac.cmd = (int)csiActionCommand.Cmd.OpenList;
			ac.bRO = true;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.mode = 2;
			ac.title = "Verifiche";
			ac.menu_group = "Tabelle";
			ac.icon = 264;
			ac.bDataListView = true;
			ac.bListAction = true;
			ac.bNoObjAction = true;
			cmds.Add(ac.title, ac);

            // Profile and section commands are kept only for "adduttrice", "distrettuale" and
            // "comiziale"; Remove on a title the base did not add does nothing.
            if (Tipo != "adduttrice" && Tipo != "distrettuale" && Tipo != "comiziale")
            {
                cmds.Remove("Sposta su");
                cmds.Remove("Sposta giù");
                cmds.Remove("Disegna profilo");
                cmds.Remove("Sezione trasversale");
                cmds.Remove("Allinea al precedente");
                cmds.Remove("Assegna quota iniziale e finale");
                cmds.Remove("Visualizza elementi interni");
                cmds.Remove("Verifica statica tubo");
                cmds.Remove("Aggiungi sezione");
                cmds.Remove("Genera sezioni");
                cmds.Remove("Disegna sezione");
                cmds.Remove("Rinomina sezioni");
                cmds.Remove("Elimina sezioni");
                cmds.Remove("Lista sezioni");
            }

            return cmds;

		}

		public override List<int> getTipoElementiInterni()
		{
			List<int> tps = new List<int>();
            string ext = this.getExt();

            // && binds tighter than ||, so this means any "irrigo" file, or an "irr" file whose
            // network is "rete privata". Everything else, including a collective "irr" network,
            // takes the else branch. A Tipo with no match, such as "con irrigatori distribuiti",
            // gives an empty list.
            if (ext == "irrigo" || ext == "irr" && csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete privata")
            {
                if (Tipo == "principale")
                    tps.Add(148);
                else if (Tipo == "secondaria")
                    tps.Add(147);
                else if (Tipo == "con irrigatori puntuali")
                    tps.Add(647);
            }
            else
            {
                if (Tipo == "adduttrice")
                    tps.Add(148);
                else if (Tipo == "distrettuale")
                    tps.Add(151);
                else if (Tipo == "comiziale")
                {
                    tps.Add(151);
                }
            }
            return tps;
		}

		public override List<int> getTipiOrigine()
		{
			List<int> tps = new List<int>();
            string ext = this.getExt();

            // 647 is accepted as origin only in "irrigo" files and comes first; PresaIrrigua and
            // PozzettoIrriguo are always accepted.
            if (ext=="irrigo")
                tps.Add(647);
            tps.Add((int)ObjectTypes.PresaIrrigua);
            tps.Add((int)ObjectTypes.PozzettoIrriguo);
            return tps;
		}

		public override List<int> getTipiRecapito()
		{
			List<int> tps = new List<int>();
			string ext = this.getExt();

            // Destinations are always PozzettoIrriguo, plus 647 in "irrigo" files.
            tps.Add((int)ObjectTypes.PozzettoIrriguo);
			if (ext == "irrigo")
                tps.Add(647);
			return tps;
		}

		public override csiVerificaIdraulica getVerificaIdraulica(int mode)
		{
			csiVerificaIdraulica vi = new csiVerificaIdraulica();
			vi.V = V;
			// Fixed limit of 3; an excess fails the check, and a velocity equal to the
			// limit passes.
			vi.Vmax = 3;
			vi.bResult = true;
			vi.status = "Verifica soddisfatta";
			if (vi.V > vi.Vmax)
			{ vi.bResult = false; vi.status = "Velocità troppo alta >" + vi.Vmax; }

            // The status text is also stored on the object, so the result of the last check stays
            // readable after the call.
            setVarS("VerificaIdraulica", vi.status);
			return vi;
		}

		public override csiVerifica getVerifica(int mode)
		{
			return base.getVerifica(mode);
		}

        // ritorna true se la rete è collettiva
        public bool isReteCollettiva()
        {
            return csiParser.resolve(component, "ReteIrrigua.Tipo") == "rete collettiva";
        }

        // ritorna il pozzetto di origine della condotta
        private csiPozzettoIrriguo getPozzettoIni()
        {
            // Origine is resolved by key name; a missing origin, or one of another type such as a
            // PresaIrrigua, gives null.
            csiObject obj = csiObjectLink.getCsiObjectByKeyName(this.component, this.Origine);
            if (obj != null && obj.csiType() == (int)ObjectTypes.PozzettoIrriguo)
                return obj as csiPozzettoIrriguo;
            return null;
        }

        // ricarica l'altezza piezometrcia iniziale dall'oggetto origine
        public void updateH()
        {
            // Only a PozzettoIrriguo origin updates anything; otherwise HIni, HEnd, Pmin and Pmax
            // keep their values. Pressures are head minus ground level from the shared
            // csiEMTrasporto.territorio at the first and last vertex, ordered so Pmin ≤ Pmax: HIni
            // 120, DH 5 and ground 100 and 110 give 20 and 5, so Pmin 5 and Pmax 20.
            point3D[] coords = this.loadCoords();
            csiPozzettoIrriguo origine = this.getPozzettoIni();
            if (origine != null)
            {
                // altezza iniziale dall'origine
                this.HIni = origine.H;
                // altezza finale calcolata
                this.HEnd = this.HIni - this.DH;

                // calcola pressioni
                if (coords != null && coords.Length >= 2 && csiEMTrasporto.territorio!=null)
                {
                    // Pressures need at least two vertices and a loaded territory; otherwise the
                    // heads are still updated but Pmin and Pmax are left unchanged.
                    double zmin = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m);
                    double zmax = csiEMTrasporto.territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length-1].y, uSdM.m);
                    double pmin = this.HIni - zmin;
                    double pmax = this.HEnd - zmax;
                    this.setVar("Pmin", Math.Min(pmin,pmax));
                    this.setVar("Pmax", Math.Max(pmin, pmax));
                }
            }
        }
    }
    }
