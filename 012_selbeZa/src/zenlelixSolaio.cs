/*
 * Keeps one floor-slab record: name, description, building, a quota string that holds either a
 * number or a level name, a thickness limited to 0..1 and the names of the floors below and above.
 * init binds the slab to the building at index 1 and refreshes three static name lists, of which
 * the grid converter offers the building and floor lists. getQuota turns the quota string into a
 * number, parsing it or else asking csiLivello.getQuota, and getSolaioSuperiore uses it to pick
 * the highest slab.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using System.Net.Sockets;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace selbeZa
{
    public class csiSolaio : csiObject
    {
        #region costruttori dell'oggetto
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catGeometria = "C) Geometria";
        /// <summary>
        /// Index 0 and no init call, so the building link and the shared lists are left as they
        /// are.
        /// </summary>
        public csiSolaio(csiComponent component)
            : base(component, 0)
        {

        }
        public csiSolaio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiSolaio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Static and shared by every slab; null until the first init, which rebuilds all three.
        /// </summary>
        private static string[] _ListofEdifici = null;
        private static string[] _ListofLivelli = null;
        private static string[] _ListofPiani = null;


        private csiEdificio edificio= null;

        public override void init()
        {
            base.init();
            edificio = (csiEdificio)component.getObject((int)selbeZa.csiType.Edificio, 1);
            // Fills Edificio only when it is empty or the placeholder and a building exists; the
            // getter reads the building list before the next line refreshes it.
            if ((this.Edificio == "" || this.Edificio == "(non assegnato)") && edificio != null) this.Edificio = edificio.Nome;
            _ListofEdifici = component.fillStringList(_ListofEdifici, (int)selbeZa.csiType.Edificio, "Nome", true);
            _ListofLivelli = component.fillStringList(_ListofLivelli, (int)selbeZa.csiType.Livello, "Nome", true);
            _ListofPiani = component.fillStringList(_ListofPiani, (int)selbeZa.csiType.Piani, "Nome", true);
        }
        public override void setDefault()
        {
            base.setDefault();
            // Generated names have no prefix, unlike levels.
            this.Nome = component.getNextName(this.csiType(), "");
        }
        #endregion

        #region definizioni generali
        public override string objectName()
        {
            return "Solaio";
        }
        public override string objectListName()
        {
            return "Solai";
        }

        public override int csiType()
        {
            return (int)selbeZa.csiType.Solaio;
        }
        public override int csiParent()
        {
            return (int)selbeZa.csiType.Edificio;
        }
        /// <summary>
        /// Links this slab's Edificio to the parent building's Nome.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[2] { "Edificio", "Nome" };
        }
        public override int getIcon(int mode)
        {
            return 129;
        }

        public override string getName()
        {
            return Nome;
        }

        /// <summary>
        /// Edificio is hidden from the property list, as in csiLivello.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            props.Add("Edificio");
            return props.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string s = this.Nome;
            return s;
        }
        #endregion

        #region operazioni sull'oggetto
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiSolaio obj = (csiSolaio)csiObj;
            this.Edificio = obj.Edificio;
            // A copied placeholder becomes the name of the building at index 1 whenever any
            // building exists.
            if (this.Edificio.Equals("(non assegnato)") && this.component.getDataCount((int)selbeZa.csiType.Edificio) > 0)
            {
                csiObject edificio = this.component.getObject((int)selbeZa.csiType.Edificio, 1);
                if (edificio != null) this.Edificio = edificio.getName();
            }
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // Duplicate names fail only on insert; an empty name fails in every mode.
            if (mode == checkMode.insert && this.component.getDataCount(csiType(), "Nome", this.Nome) > 0)
            {
                return csiCheck.getFalse("Nome già utilizzato");
            }
            else if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }
        public override string find(object sender, string varname, string value)
        {
            // For quota the editor opens a list of levels and stores the chosen level's Nome, or
            // an empty string when nothing is chosen, so quota ends up holding a name that
            // getQuota must resolve.
            if (varname.Equals("quota"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(this.component, this, "Seleziona elemento", (int)selbeZa.csiType.Livello, "", true);
                if (obj != null)
                {
                    return obj.getVarS("Nome");
                }
                else return "";
            }
            else return base.find(sender, varname, value);
        }
        #endregion


        #region metodi di inserimento dell'oggetto nel disegno
        public static csiSolaio add(csiComponent component, string Nome, string descrizione,
                                string quota, double spessore, string piano_inferiore, string piano_superiore)
        {
            // Same sequence as csiLivello.add, but quota is a string, so either a number as text
            // or a level name can be passed.
            csiSolaio s = (csiSolaio)component.getObject((int)selbeZa.csiType.Solaio, 0);

            s.createDataRow();
            s.setDefault();
            if (!Nome.Equals("")) s.Nome = Nome;
            s.Descrizione = descrizione;
            // Stored without conversion; nothing here checks that the text parses or names an
            // existing level.
            s.quota = quota;
            s.spessore = spessore;
            s.piano_inferiore = piano_inferiore;
            s.piano_superiore = piano_superiore;

            component.addNewObject(s);
            return s;
        }
        #endregion
        #region proprietà dell'oggetto - acquisizione valori
        [Description("Nome"), Category(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome
        {
            get { return this.getVarS("Nome"); }
            set { if (this.checkPrimaryKey("Nome", value))
                  this.setVar("Nome", value);
                  else this.showPrimaryKey("Nome");
                }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter)),
        Description("Descrizione del piano"), Category(catGenerale)]
        public string Descrizione
        {
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", value); }
        }

        class objStringConverter : StringConverter
        {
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
                // Both floor properties share _ListofPiani; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Edificio"))
                    return new StandardValuesCollection(_ListofEdifici);
                else if (context.PropertyDescriptor.Name.Equals("piano_inferiore"))
                    return new StandardValuesCollection(_ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("piano_superiore"))
                    return new StandardValuesCollection(_ListofPiani);
                return null;
            }
        }
        
        [Description("Edificio"), Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Edificio
        {
            get { return this.getCheckString("Edificio", _ListofEdifici); }
            set { this.setVar("Edificio", value); }
        }
        /// <summary>
        /// Free text: typing a number gives a fixed elevation, while the find editor stores a level
        /// name.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        DisplayName("Quota"),
        Description("Quota"), Category(catPosizione)]
        public string quota
        {
            get { return this.getVarS("quota"); }
            set { this.setVar("quota", value); }
        }
        [SdM(uSdM.m, uSdM.ft),DisplayName("Spessore"),
        Description("Spessore totale del solaio (struttura+finitura)"), Category(catGeometria), Range("[0;1]")]
        public double spessore
        {
            get { return this.getVarD("spessore"); }
            // Stored only when checkRange accepts it for the range 0 to 1; otherwise showRange is
            // called and the old value stays.
            set { if (checkRange("spessore", value)) setVar("spessore", value);
                  else showRange("spessore"); }
        }
        [DisplayName("Piano inferiore"),
        Description("Piano inferiore"), Category(catPosizione),
        TypeConverter(typeof(objStringConverter))]
        public string piano_inferiore
        {
            // Plain floor names, matched exactly by getSolaioByPiano and getSolaioByMuro.
            get { return this.getVarS("piano_inferiore"); }
            set { this.setVar("piano_inferiore", value); }
        }
        [DisplayName("Piano superiore"),
        Description("Piano superiore"), Category(catPosizione),
        TypeConverter(typeof(objStringConverter))]
        public string piano_superiore
        {
            get { return this.getVarS("piano_superiore"); }
            set { this.setVar("piano_superiore", value); }
        }
        #endregion
        #region proprietà dell'oggetto - metodi vari e specifici

        public double getQuota()
        {
            double Q = 0;
            // TryParse uses the current culture, so the decimal separator decides whether text
            // such as 2.5 parses as expected; text that does not parse is treated as a level name,
            // and an unknown name gives 0. Example: quota LIV_1 with that level at 3.2 returns
            // 3.2.
            if (double.TryParse(this.quota, out Q)) return Q;
            else return csiLivello.getQuota(this.component, this.quota);
        }

        public static string getSolaioByPiano(csiComponent component, string nomepiano)
        {
            // Returns the name of the slab getObject finds with piano_superiore equal to the floor
            // name, or an empty string when none matches.
            csiSolaio s=(csiSolaio)component.getObject((int)selbeZa.csiType.Solaio,"piano_superiore", nomepiano);
            if (s != null) return s.Nome;
            else return "";
        }
        public static string getSolaioByMuro(csiComponent component, string nomepianomuro)
        {
            // Same lookup on piano_inferiore.
            csiSolaio s = (csiSolaio)component.getObject((int)selbeZa.csiType.Solaio, "piano_inferiore", nomepianomuro);
            if (s != null) return s.Nome;
            else return "";
        }

        public static csiSolaio getSolaioSuperiore(csiComponent component)
        {
            // Starting at -1000 means a slab at or below -1000 is never picked; with equal
            // elevations the earlier one in the array wins, and null comes back when there are no
            // slabs.
            double Q=-1000;
            csiSolaio S = null;
            csiObject[] objs = component.getObjects((int)selbeZa.csiType.Solaio);
            if (objs != null && objs.Length > 0)
            {
                foreach (csiObject x in objs)
                {
                    csiSolaio S1 = x as csiSolaio;
                    // getQuota is evaluated again for the winner, repeating the parse or level
                    // lookup.
                    if (S1.getQuota() > Q)
                    {
                        Q = S1.getQuota();
                        S = S1;
                    }
                }
            }
            if (S != null) return S; 
            else return null;
        }
        #endregion
        #region proprietà dell'oggetto - metodi superati
        #endregion
    }
}
