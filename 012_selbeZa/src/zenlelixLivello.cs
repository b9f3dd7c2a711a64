/*
 * Keeps one level record (name, description, building, elevation) whose values are read and
 * written by variable name through getVarS, getVarD and setVar. init binds the level to the
 * building returned for index 1 and refreshes a static list of building names that both the
 * Edificio getter and the nested converter read. add builds and registers a new level, and
 * getQuota finds a level by name and returns its elevation, or 0.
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
    public class csiLivello : csiObject
    {
        #region costruttori dell'oggetto
        private const string catGenerale = "A) Generale";
        private const string catPosizione = "B) Posizione";
        private const string catGeometria = "C) Geometria";
        /// <summary>
        /// Passes index 0 and skips init, so neither the building link nor the shared list is
        /// refreshed; the other two constructors call init unless bInit is false.
        /// </summary>
        public csiLivello(csiComponent component)
            : base(component, 0)
        {

        }
        public csiLivello(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiLivello(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Static, so every level shares it; null until the first init, then rebuilt by each init
        /// and read by the Edificio getter and the grid converter.
        /// </summary>
        private static string[] _ListofEdifici = null;


        private csiEdificio edificio= null;

        public override void init()
        {
            base.init();
            edificio = (csiEdificio)component.getObject((int)selbeZa.csiType.Edificio, 1);
            // Only an empty or placeholder building is replaced, so an explicit choice survives;
            // this read goes through the Edificio getter before the list is refreshed on the next
            // line.
            if ((this.Edificio == "" || this.Edificio == "(non assegnato)") && edificio != null) this.Edificio = edificio.Nome;
            _ListofEdifici = component.fillStringList(_ListofEdifici, (int)selbeZa.csiType.Edificio, "Nome", true);
        }
        public override void setDefault()
        {
            base.setDefault();
            // Generated level names carry the prefix LIV_.
            this.Nome = component.getNextName(this.csiType(), "LIV_");
        }
        #endregion

        #region definizioni generali
        public override string objectName()
        {
            return "Livello";
        }
        public override string objectListName()
        {
            return "Livelli";
        }

        public override int csiType()
        {
            return (int)selbeZa.csiType.Livello;
        }
        public override int csiParent()
        {
            return (int)selbeZa.csiType.Edificio;
        }
        public override string[] csiParentRelation()
        {
            // Pairs this object's Edificio field with the parent building's Nome field.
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
            csiLivello obj = (csiLivello)csiObj;
            this.Edificio = obj.Edificio;
            // A copied placeholder is swapped for the name of the building at index 1 when at
            // least one building exists, so copies do not stay unassigned.
            if (this.Edificio.Equals("(non assegnato)") && this.component.getDataCount((int)selbeZa.csiType.Edificio) > 0)
            {
                csiObject edificio = this.component.getObject((int)selbeZa.csiType.Edificio, 1);
                if (edificio != null) this.Edificio = edificio.getName();
            }
        }
        /// <summary>
        /// Duplicate names are checked only on insert; an empty name fails in every mode. Example:
        /// inserting a second LIV_1 returns Nome già utilizzato, while verifying the same object
        /// passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && this.component.getDataCount(csiType(), "Nome", this.Nome) > 0)
            {
                return csiCheck.getFalse("Nome già utilizzato");
            }
            else if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else return csiCheck.getTrue();
        }

        #endregion


        #region metodi di inserimento dell'oggetto nel disegno
        /// <summary>
        /// createDataRow runs before setDefault so the generated name lands on the new row; an
        /// empty Nome keeps that generated name, and the object is registered only after every
        /// value is set.
        /// </summary>
        public static csiLivello add(csiComponent component, string Nome, string descrizione,
                                double quota)
        {
            csiLivello s = (csiLivello)component.getObject((int)selbeZa.csiType.Livello, 0);

            s.createDataRow();
            s.setDefault();
            if (!Nome.Equals("")) s.Nome = Nome;
            s.Descrizione = descrizione;
            s.quota = quota;

            component.addNewObject(s);
            return s;
        }
        #endregion
        #region proprietà dell'oggetto - acquisizione valori
        [Description("Nome"), Category(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome
        {
            get { return this.getVarS("Nome"); }
            // When checkPrimaryKey rejects the value nothing is written and showPrimaryKey is
            // called instead, so the old name stays.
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

        /// <summary>
        /// Exclusive standard values limit the grid to a drop-down; only the Edificio property gets
        /// a list, and any other property gets null.
        /// </summary>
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
                if (context.PropertyDescriptor.Name.Equals("Edificio"))
                    return new StandardValuesCollection(_ListofEdifici);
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
        /// Limited by Range to -10..100: the setter stores a value only when checkRange accepts it,
        /// otherwise it calls showRange and the old value stays.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft),DisplayName("Quota"),
        Description("Quota di riferimento"), Category(catPosizione), Range("[-10;100]")]
        public double quota
        {
            get { return this.getVarD("quota"); }
            set { if (checkRange("quota", value)) setVar("quota", value);
                  else showRange("quota"); }
        }
        #endregion
        #region proprietà dell'oggetto - metodi vari e specifici
        /// <summary>
        /// Looks the level up by Nome; an unknown name returns 0, the same as a level set at
        /// elevation 0, so csiSolaio.getQuota also falls back to 0 for a missing level.
        /// </summary>
        public static double getQuota(csiComponent component, string nome)
        {
            csiLivello livello = (csiLivello)component.getObject((int)selbeZa.csiType.Livello, "Nome", nome);
            if (livello!=null) return livello.quota;
            return 0;
        }
        #endregion
        #region proprietà dell'oggetto - metodi superati
        #endregion
    }
}
