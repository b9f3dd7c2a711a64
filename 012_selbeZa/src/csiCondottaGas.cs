/*
 * Models a gas pipe built on csiCondottaPressione whose behaviour is chosen by the file extension
 * returned by getExt(). With "gas" or "prfgas" the pipe is a network pipe: origin, destination, Cs
 * and the log coordinates are hidden and the base commands are kept. Any other extension sets
 * bImpianti and treats it as a plant pipe: init fills the shared csiEMTrasporto pick-lists,
 * profile and level commands are removed, and verification, level and pressure properties are
 * hidden. Qo, Leq, DH_m and DH read and write the object's variable store, and
 * getVerificaIdraulica checks V against ImpiantoGas.Vmax.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace selbeZa
{
    /// <summary>
    /// Classe csiCondottaGas : Condotta gas
    /// </summary>
    public class csiCondottaGas : csiCondottaPressione
    {
        /// <summary>
        /// Skips init; add calls createDataRow and setDefault on the new object.
        /// </summary>
        public csiCondottaGas(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Always runs init, so for plant extensions the shared pick-lists are rebuilt on every
        /// load through this constructor.
        /// </summary>
        public csiCondottaGas(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCondottaGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// init(): override, inizializza parametri variabili
        /// </summary>
        public override void init()
        {
            base.init();
            // True for every extension other than "gas" and "prfgas", including "gasflux", which
            // getTooltip treats separately.
            bImpianti = (!getExt().Equals("gas") && !getExt().Equals("prfgas"));
            // In network mode the static pick-lists are left as the last plant-mode init filled
            // them.
            if(bImpianti)
            {
                csiEMTrasporto._ListofOrigini = component.fillLinkNameList(getTipiOrigine().ToArray(), true);
                csiEMTrasporto._ListofRecapiti = component.fillLinkNameList(getTipiRecapito().ToArray(), true);
            }
        }   
        /// <summary>
        /// setDefault(): override, inizializza le variabili di default dell'oggetto
        /// </summary>
        public override void setDefault()
        {
            // Base defaults are applied first, then values are copied from the object the
            // component returns for this type, and the name is set last so a copied name is
            // replaced by the next free one.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        /// <summary>
        /// objectName(): override, restituisce il tipo della classe
        /// </summary>
        public override string objectName()
        {
            return "CondottaGas";
        }
        /// <summary>
        /// objectListName(): override, restituisce il tipo della collection
        /// </summary>
        public override string objectListName()
        {
            return "CondotteGas";
        }
        /// <summary>
        /// csiType(): override, restituisce il tipo dell'oggetto
        /// </summary>
        public override int csiType()
        {
            // The same code is passed as a literal to getFirstTipologia in add, so the two must
            // change together.
            return 188;
        }
        /// <summary>
        /// getHideProperties(): override, restituisce la lista delle proprietà da nascondere
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lp = new List<string>(base.getHideProperties());
            // Planar and computed-slope fields are hidden in every mode.
            lp.AddRange(new string[] {"X","Y","Z","pendenza_calc","X2","Y2"});
            // Network pipes hide links and log coordinates, while plant pipes instead hide
            // verification, level, pressure, K and trench fields.
            if (getExt().Equals("gas") || getExt().Equals("prfgas"))
            {
                lp.AddRange(new string[] { "Origine", "Recapito" });
                lp.Add("Cs");
                lp.AddRange(new string[] { "XLog", "YLog", "ZLog", "CoordinateLog" });
            }
            else 
            {
                lp.AddRange(new string[] {"VerificaIdraulica","HIni","HEnd","Pmin","Pmax","K","TipologiaScavo"});
            }
            return lp.ToArray();
        }
        /// <summary>
        /// getTooltip(): override, restitusce il tolltip da assegnare al grafico
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            string sTP = "";
            // Viewmode 1 or lower gives the descriptive text, viewmode 3 the computed values, and
            // any other mode only the name.
            if (drawmode.viewmode <= 1)
            {
                sTP += "CondottaGas " + Nome;
                if (Disabilitato) sTP += " (disabilitata)";
                if (!Tags.Equals("")) sTP += " [" + Tags + "]";                
                // A missing tipologia name produces a warning line in place of the name and
                // description.
                if(!getTipologia().Nome.Equals(""))
                {
                    sTP += "\r\n" + getTipologia().Nome;                
                    sTP += "\r\n" + getTipologia().Descrizione;
                }
                else sTP += "\r\nTipologia non assegnata!";
                sTP += "\r\n" + Origine + "->" + Recapito;
                sTP += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                // Flow and pressure loss are added only for the "gasflux" extension.
                if (getExt().Equals("gasflux"))
                {
                    sTP += "\r\nQo=" + Qo.ToString("0.##") + " mc/h DH=" + DH.ToString("0.##") + " mbar";
                }
            }
            else if (drawmode.viewmode == 3)
            {
                
                sTP += "CondottaGas " + Nome;                
                // A non-empty Link is appended after a # marker.
                if (!Link.Equals("")) sTP += " [#" + Link + "]";
                sTP += "\r\n" + diametro.ToString() + " mm";
                sTP += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
                sTP += "\r\nDH=" + DH.ToString("0.##") + " mbar";
                sTP += "\r\nQ=" + Qo.ToString("0.##") + " mc/h";
            }
            else sTP = Nome;
            return sTP;
        }
        /// <summary>
        /// getNewObjectList(): override, restituisce nuovi oggetti in base ai riferimenti dell'oggetto
        /// </summary>
        public override string[] getNewObjectList(int drawmode)
        {
            List<string> lp = new List<string>();
            // Offers two ways of creating the pipe: from a starting level with a slope, or from
            // starting and ending levels.
            lp.AddRange(new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale" });
            return lp.ToArray();
        }


        /// <summary>
        /// add(): aggiunge un oggetto alla collection dal disegno dei punti
        /// </summary>
        public static csiCondottaGas add(csiComponent component, string Name, point3D[] coords)
        {
            csiCondottaGas CG = new csiCondottaGas(component);
            CG.createDataRow();
            CG.setDefault();
            // A requested name already used by another object of this type is ignored, and the
            // name from setDefault stays.
            if (component.getObject(CG.csiType(), "Nome", Name) == null) CG.Nome = Name;
            // Coordinates are stored exactly as given; unlike the fire-fighting pipe, no origin or
            // destination link names are assigned here.
            CG.saveCoords(0, coords);
            // The first tipologia of type 188 under "Materiali.tubazioni" becomes the starting
            // material.
            CG.Tipologia = component.getFirstTipologia(188, "Materiali.tubazioni").Nome;
            component.addNewObject(CG);
            return CG;
        }


        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {            
            if (ac.cmd == 1)
            {
                // For list command 1 in mode 0, only name, tipologia and length columns are shown.
                if (ac.mode == 0) ac.columns = "Nome;Tipologia;Lunghezza";
            }
            return ac;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {          
            Dictionary<string, csiActionCommand> cmds= base.getCommands();
            if (cmds == null) cmds = new Dictionary<string, csiActionCommand>();
            // Profile, level and inner-element commands are removed only for plant pipes; network
            // pipes keep the base set.
            if (!getExt().Equals("gas") && !getExt().Equals("prfgas"))
            {
                cmds.Remove("Sposta su");
                cmds.Remove("Sposta giù");
                cmds.Remove("Disegna profilo");
                cmds.Remove("Sezione trasversale");
                cmds.Remove("Allinea al precedente");
                cmds.Remove("Assegna quota iniziale e finale");                
                cmds.Remove("Visualizza elementi interni");
                cmds.Remove("Inserisci PozzettoAcquedotto");
            }
            return cmds;
            
        }  
        /// <summary>
        /// getTipiOrigine(): override, restituisce la lista dei tipi delle origini
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            List<int> li = new List<int>();
            // Origins may be elements of type 284 or 591, but destinations only type 284; init
            // uses both lists for the plant-mode pick-lists.
            li.Add(284);
            li.Add(591);
            return li;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> li = new List<int>();
            li.Add(284);
            return li;
        }
        /// <summary>
        /// getVerificaIdraulica(: override, restituisce la verifica idraulica
        /// </summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica vh = new csiVerificaIdraulica();
            vh.V = V;
            // Same test as the fire-fighting pipe with the gas limit: with Vmax = 15 and V = 16
            // the status becomes "Velocità troppo alta >15", bResult becomes false, and the status is
            // written to the VerificaIdraulica variable.
            vh.Vmax = csiParser.resolveD(component,"ImpiantoGas.Vmax");
            vh.bResult = true; vh.status = "Verifica soddisfatta";
            bool vdh = (vh.V > vh.Vmax);
            if (vh.V > vh.Vmax) vh.status = "Velocità troppo alta >" + vh.Vmax.ToString();
            if (vdh) vh.bResult = false;
            setVarS("VerificaIdraulica", vh.status);
            return vh;
        }
        /// <summary>
        /// getVerifica(): override, restituisce la verifica
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {            
            csiVerificaIdraulica vh = null;
            csiVerificaStatica vs = null;
            if (!object.Equals(vh, null) && !object.Equals(vs, null))
            {
                vh.status += " - " + vs.status;
                return vh;
            }
            else if (!object.Equals(vh, null)) return vh;
            else if (!object.Equals(vs, null)) return vs;
            else return base.getVerifica(mode);
        }
        /// <summary>
        /// onBeforeGraphCreate: override, se override verificare hashtable in input
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac != null && req.ac.csiObj != null)
            {
                // The style follows the extension of the requested object rather than this one:
                // CondottaGas for network files and CondottaGasImpianti otherwise.
                if (req.ac.csiObj.getExt().Equals("gas") || req.ac.csiObj.getExt().Equals("prfgas")) req.ac.csiObj.setVar("Stile", "CondottaGas");
                else req.ac.csiObj.setVar("Stile", "CondottaGasImpianti");
                // The default tipologia "20UNI 7093" is set only when none is given.
                if (req.ac.csiObj.getVarS("Tipologia").Equals("")) req.ac.csiObj.setVar("Tipologia","20UNI 7093");
            }
        }
        /// <summary>
        /// Volumetric flow in m³/h, stored in the Qo variable and flagged for colour filtering.
        /// </summary>
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [FilterColor(true)]
        [Description("Portata volumica"), Category("F) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo { get { return getVarD("Qo"); } set { setVar("Qo", (value)); } }

        /// <summary>
        /// Equivalent length of fittings, stored in the Leq variable.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza equivalente"), Description("Lunghezza equivalente dei pezzi speciali"), Category("F) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq { get { return getVarD("Leq"); } set { setVar("Leq", value); } }
        
        /// <summary>
        /// Read-only total pressure loss per metre in mbar, shown with four decimals; the value is
        /// read from the variable store and not computed here.
        /// </summary>
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DisplayName("Perdita totale a metro"), Description("Perdita di carico totale a metro"), Category("F) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double DH_m { get { return getVarD("DH_m"); } }

        /// <summary>
        /// Read-only pressure loss in mbar, read from the DH variable and flagged for colour
        /// filtering.
        /// </summary>
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [FilterColor(true)]
        [Description("Perdita di carico"), Category("F) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double DH { get { return getVarD("DH"); } }
    }
}
