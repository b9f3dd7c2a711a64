/*
 * Models an Italian municipality with name, province, region, postal and dialling codes, two
 * registry codes and an average altitude, all held in the csiObject variable store. Besides the
 * usual display, validation and default hooks, it imports municipalities from semicolon-separated
 * text files and reports progress through the component. It exports them back to a
 * semicolon-separated file with a header line. One list command, "Esporta dati", hands off to
 * component.saveComuni with a fixed file under the component's edsPath. getRegione is a static
 * letter-to-region lookup that needs no instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;


namespace selbeZa
{
	public class csiComune : csiObject
	{
        #region Set default
        public override void setDefault()
        {
            // Placeholder values are written first and copyFrom runs last with the component's
            // object for this type, so whatever copyFrom assigns overrides these placeholders.
            base.setDefault();
            CodCat = "0000";
            CodNaz = "0000";
            Ute = "00";
            Prefisso = "000";
            CAP = "00000";
            Provincia = "PR";
            Regione = "Regione";
            copyFrom(component.getObject(csiType()));
        }
        #endregion
        #region Properties
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value ); }
        }
        [Description("Provincia")]
        [Category("A) Generale")]
        public string Provincia
		{
			get { return getVarS("Provincia"); }
			set { setVar("Provincia", value ); }
        }
        [Description("Regione")]
        [Category("A) Generale")]
        public string Regione
		{
			get { return getVarS("Regione"); }
			set { setVar("Regione", value ); }
        }
        [Description("CAP")]
        [Category("A) Generale")]
        public string CAP
		{
			get { return getVarS("CAP"); }
			set { setVar("CAP", value ); }
        }
        [Description("Prefisso")]
        [Category("A) Generale")]
        public string Prefisso
		{
			get { return getVarS("Prefisso"); }
			set { setVar("Prefisso", value ); }
        }
        [Description("CodCat")]
        [Category("A) Generale")]
        public string CodCat
		{
			get { return getVarS("CodCat"); }
			set { setVar("CodCat", value ); }
        }
        [Description("CodNaz")]
        [Category("A) Generale")]
        public string CodNaz
		{
			get { return getVarS("CodNaz"); }
			set { setVar("CodNaz", value ); }
        }
        [Description("Ute")]
        [Category("A) Generale")]
        public string Ute
		{
			get { return getVarS("Ute"); }
			set { setVar("Ute", value ); }
        }
        
        [Description("Altitudine media s.l.m")]
        [Category("A) Generale")]
        public double Altitudine
		{
			get { return getVarD("Altitudine"); }
			set { setVar("Altitudine", value ); }
        }
        #endregion
        #region CAD calls
        #endregion
        #region Constructors
        public csiComune(csiComponent component) : base (component, 0)
		{
		}
		public csiComune(csiComponent component, int index) : base(component, index)
		{
		}
		#endregion
		
		#region System methods

		//-------------- DISPLAY THE OBJECT  ------------------
        public override int csiType()
		{
			return (int) CSI_OBJTYPE.COMUNE;
		}
		public override string objectName()
		{
			return "Comune";
		}

		public override string objectListName()
		{
			return "Comuni";
        }
        public override int getIcon(int mode)
        {
            return (int)CFG_ICONID.COUNTRY;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "File comuni|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // A missing file returns false without touching the component; otherwise the method
            // returns true, however many lines were imported.
            if ( ! File.Exists(filename)) return false;
            FileInfo fi = new FileInfo(filename);
            // The file length in bytes is the denominator of the progress percentage.
            long max = fi.Length;
            long actual = 0;
            StreamReader sr = new StreamReader(filename);
            try {
            string s = sr.ReadLine();
            int i = 0;
            while (!Object.Equals(s, null))
            {
                // Progress adds the line's character count plus 2 for a CR LF terminator, measured
                // before Trim; for example, after 250 of 1000 bytes executeProcess becomes 25.
                // This tracks the byte length only for single-byte text with CR LF endings.
                actual += s.Length + 2;
                s = s.Trim();
                // Blank lines and lines that are exactly "#" or "//" after trimming are skipped
                // without being split.
                if (s.Equals("") || s.Equals("#") || s.Equals("//"))
                    s = sr.ReadLine();
                else {
                    string[] data = s.Split(';');
                    // Lines whose field count differs from FileComuni.CSV.NUM_CAMPI are passed
                    // over silently and not counted in i.
                    if (data.Length == (int)FileComuni.CSV.NUM_CAMPI) {
                        // Only the Nome column is taken from the line; every other field keeps
                        // what setDefault assigned.
                        csiComune o = (csiComune) component.getObject(csiType(), 0);
                        o.createDataRow();
                        o.setDefault();
                        o.Nome = data[(int)FileComuni.CSV.NOME_COMUNE] ;
                        component.addNewObject(o);
                        // executeProcess receives the integer percentage, and executeProcessLabel
                        // receives the running count of imported rows starting at 1.
                        component.executeProcess = (int)((((double)actual) / ((double)max) * (double)100));
                        component.executeProcessLabel = (i + 1).ToString();
                        i++;
                    }
                    s = sr.ReadLine();
                }
            }
            } finally {
                // Closing in finally releases the file even when importing a line throws.
                sr.Close();
            }
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "File comuni|*.dat";
        }
        public override bool saveExternalData(string filename, string filter)
        {
            // Any existing content at filename is replaced.
            StreamWriter sw = new StreamWriter(filename);
            // The header names the eight columns in the order each record is written below;
            // Altitudine is not exported.
            sw.WriteLine("#Nome;Prov;Reg;CAP;Prefisso;CodCat;CodNaz;Ute");                          
            csiObject[] objs = component.getObjects(csiType());
            if ( ! Object.Equals(objs, null) )
            {
                // The 1-based counter is offset by one when indexing, so objects from index 0 to
                // Length-1 are all written.
                for ( int i = 1; i <= objs.Length; i++)
                {
                    csiComune o = (csiComune) objs[i - 1];
                    sw.WriteLine(o.Nome + ";" + o.Provincia + ";" + o.Regione + ";" + o.CAP + ";" + o.Prefisso + ";" +
                    o.CodCat + ";" + o.CodNaz + ";" + o.Ute);
                }
            }
            sw.Close();
            return true;
        }

        //-------------- CONTROLLO DI INTEGRITA'  -------------
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert, duplicates of Nome are checked before emptiness, so for an empty Nome on
            // insert the message depends on whether an empty Nome is already stored.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) 
                return csiCheck.getFalse("Nome già presente");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome mancante");
      
            return csiCheck.getTrue() ;
        }
        //-------------- ESECUZIONE DEI COMANDI  -------------

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The dictionary is rebuilt on every call, so its single entry always gets cmd 1.
            // ExecuteAction rebuilds it to map the incoming action number back to a title.
            Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = new csiActionCommand(component, this);
            action.cmd = dic.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Esporta dati";
            action.bDataListView = true;
            dic.Add(action.title, action);
            return dic;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Esporta dati"))
            {
                // The export target is fixed as edsPath followed by etc\comuni_saved.xml,
                // regardless of the filter offered by getFilterExportData.
                component.saveComuni(component.edsPath + "\\etc\\comuni_saved.xml");
                return true;
            }
            // Every action other than "Esporta dati" falls through to the base handler.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        //------------------- COMMON METHODS --------------------------------
        /// <summary>
        /// Return the regione name from a code
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string getRegione(string code)
        {
            // Compares the code exactly and case-sensitively against each letter; any other value,
            // including null or a lowercase letter, yields an empty string.
            if (code == "A") return "Piemonte";
            else if (code == "B") return "Valle d'Aosta";
            else if (code == "C") return "Lombardia";
            else if (code == "D") return "Veneto";
            else if (code == "E") return "Trentino alto Adige";
            else if (code == "F") return "Friuli Venezia Giulia"; 
            else if (code == "G") return "Liguria";
            else if (code == "H") return "Emilia Romagna";
            else if (code == "K") return "Marche"; 
            else if (code == "I") return "Toscana";
            else if (code == "L") return "Umbria";
            else if (code == "M") return "Lazio";
            else if (code == "N") return "Abruzzo";
            else if (code == "P") return "Molise";
            else if (code == "Q") return "Campania"; 
            else if (code == "S") return "Basilicata"; 
            else if (code == "T") return "Calabria"; 
            else if (code == "R") return "Puglia"; 
            else if (code == "V") return "Sardegna";
            else if (code == "U") return "Sicilia";
            return "";
        }
        #endregion

    }
}
