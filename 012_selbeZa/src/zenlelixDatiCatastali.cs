/*
 * Holds one cadastral record for land and buildings. Each property keeps its value in a variable
 * of the base object, keyed by the property's own name: text through getVarS and numbers through
 * getVarD, with writes through setVar. The Category attributes group the fields for a property
 * grid into three sets: shared data (T), land-only data (T.1) and building-only data (T.2).
 * Nothing ties one set to the other, so a single record can carry both land and building values.
 * copyFrom and ToString read the same properties, so a new field has to be added in both places
 * where it matters.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Dati catastali di un oggetto
    /// </summary>
    public class csiDatiCatastali : csiObject
    {
        /// <summary>
        /// The string argument is ignored, and the base receives a null component and index 0.
        /// </summary>
        public csiDatiCatastali(string s) : base(null, 0) { }
        public csiDatiCatastali(csiComponent component) : base(component) { }
        public csiDatiCatastali(csiComponent component, int index) : base(component, index) { }
        public csiDatiCatastali(csiComponent component, int index, bool bInit) : base(component, index) { }
        /// <summary>
        /// descrizione del tipo oggetto
        /// </summary>
        public override string objectName()
        {
            // objectName gives the singular type label, and objectListName gives the label shown
            // for a list of these objects.
            return "DatiCatastali";
        }

        /// <summary>
        /// descrizione della lista
        /// </summary>
        /// <returns>stringa</returns>
        public override string objectListName()
        {
            return "Dati catastali";
        }

        /// <summary>
        /// tipo oggetto
        /// </summary>
        /// <returns>tipo</returns>
        public override int csiType()
        {
            // The type number identifies this class in component lookups, which take a type number
            // as their first argument, as getObject(108, ...) does in csiSito.
            return 222;
        }

        /// <summary>
        /// icona
        /// </summary>
        /// <param name="mode">modo di rappresentazione</param>
        /// <returns>icona</returns>
        public override int getIcon(int mode)
        {
            return 1005;
        }

        /// <summary>
        /// Verifica correttezza
        /// </summary>
        /// <param name="mode">modo</param>
        /// <returns>controllo</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // No field is validated, so every record passes the check whatever its content.
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Copia un oggetto correlato 
        /// </summary>
        /// <param name="csiObj">oggetto</param>
        public override void copyFrom(csiObject csiObj)
        {
            // The argument must be a csiDatiCatastali. Another type throws
            // InvalidCastException, and null fails at the first property read. Each property is
            // copied one by one, so a new property must also be added here.
            csiDatiCatastali obj = (csiDatiCatastali)csiObj;
            this.Provincia = obj.Provincia;
            this.Comune = obj.Comune;
            this.Sezione = obj.Sezione;
            this.Foglio = obj.Foglio;
            this.Particella = obj.Particella;
            this.Subalterno = obj.Subalterno;
            this.Classe = obj.Classe;
            this.Superficie = obj.Superficie;
            this.Qualità = obj.Qualità;
            this.RedditoDominicale = obj.RedditoDominicale;
            this.RedditoAgrario = obj.RedditoAgrario;
            this.ZonaCensuaria = obj.ZonaCensuaria;
            this.Categoria = obj.Categoria;
            this.Consistenza = obj.Consistenza;
            this.Rendita = obj.Rendita;
        }

        /// <summary>
        /// Testo in gestione oggetto
        /// </summary>
        /// <returns>testo</returns>
        public override string ToString()
        {
            string s;
            // Only Comune decides whether a label is built, and empty parts still leave their
            // dots: Comune "X", Foglio "12", Particella "345" and an empty Subalterno give "X:
            // 12.345.".
            if (!Comune.Equals(""))
                s = Comune + ": " + Foglio + "." + Particella + "." + Subalterno;
            else
                s = "(non assegnato)";
            return s;
        }

        /// <summary>
        /// The category prefixes "T)", "T.1)" and "T.2)" make the groups sort in this order in an
        /// alphabetically sorted property grid.
        /// </summary>
        [Description("Provincia")]
        [Category("T) Dati Catastali")]
        public string Provincia // Terreni e fabbricati
        {
            // The key string passed to getVarS/setVar must match in the getter and the setter, or
            // reads will not see what was written.
            get { return getVarS("Provincia"); }
            set { setVar("Provincia", value); }
        }
        [Description("Comune")]
        [Category("T) Dati Catastali")]
        public string Comune // Terreni e fabbricati
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        [Description("Sezione")]
        [Category("T) Dati Catastali")]
        public string Sezione // Terreni e fabbricati
        {
            get { return getVarS("Sezione"); }
            set { setVar("Sezione", value); }
        }
        [Description("Foglio")]
        [Category("T) Dati Catastali")]
        public string Foglio // Terreni e fabbricati
        {
            get { return getVarS("Foglio"); }
            set { setVar("Foglio", value); }
        }
        [Description("Particella")]
        [Category("T) Dati Catastali")]
        public string Particella // Terreni e fabbricati
        {
            get { return getVarS("Particella"); }
            set { setVar("Particella", value); }
        }
        [Description("Subalterno")]
        [Category("T) Dati Catastali")]
        public string Subalterno // Terreni e fabbricati
        {
            get { return getVarS("Subalterno"); }
            set { setVar("Subalterno", value); }
        }
        [Description("Classe")]
        [Category("T) Dati Catastali")]
        public string Classe // Terreni e fabbricati
        {
            get { return getVarS("Classe"); }
            set { setVar("Classe", value); }
        }
        /// <summary>
        /// Superficie is numeric and is read with getVarD, but it stays in the shared group because
        /// both land and buildings use it.
        /// </summary>
        [Description("Superficie")]
        [Category("T) Dati Catastali")]
        public double Superficie // Terreni e fabbricati
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        /// <summary>
        /// Qualità, RedditoDominicale and RedditoAgrario form the land-only group.
        /// </summary>
        [Description("Qualità")]
        [Category("T.1) Dati Catastali Terreno")]
        public string Qualità
        {
            get { return getVarS("Qualità"); }
            set { setVar("Qualità", value); }
        }
        [Description("Reddito dominicale")]
        [Category("T.1) Dati Catastali Terreno")]
        public double RedditoDominicale
        {
            get { return getVarD("RedditoDominicale"); }
            set { setVar("RedditoDominicale", value); }
        }
        [Description("Reddito agrario")]
        [Category("T.1) Dati Catastali Terreno")]
        public double RedditoAgrario
        {
            get { return getVarD("RedditoAgrario"); }
            set { setVar("RedditoAgrario", value); }
        }
        /// <summary>
        /// ZonaCensuaria, Categoria, Consistenza and Rendita form the building-only group, and
        /// Consistenza and Rendita are stored as numbers.
        /// </summary>
        [Description("ZonaCensuaria")]
        [Category("T.2) Dati Catastali Fabbricato")]
        public string ZonaCensuaria
        {
            get { return getVarS("ZonaCensuaria"); }
            set { setVar("ZonaCensuaria", value); }
        }
        [Description("Categoria")]
        [Category("T.2) Dati Catastali Fabbricato")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }
        [Description("Consistenza")]
        [Category("T.2) Dati Catastali Fabbricato")]
        public double Consistenza
        {
            get { return getVarD("Consistenza"); }
            set { setVar("Consistenza", value); }
        }
        [Description("Rendita")]
        [Category("T.2) Dati Catastali Fabbricato")]
        public double Rendita
        {
            get { return getVarD("Rendita"); }
            set { setVar("Rendita", value); }
        }
    }
}
