using selbeZa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// Gestione file INI di Windows.
    /// </summary>
    public class IniFile
    {
        // variabili globali di scrittura - lettura
        /// <summary>
        /// File di lettura.
        /// </summary>
        public StreamReader sr = null;
        /// <summary>
        /// File di scrittura.
        /// </summary>
        public StreamWriter sw = null;
        /// <summary>
        /// Apre un file INI in lettura.
        /// </summary>
        /// <param name="filename">Nome e percorso del file .INI da aprire.</param>
        /// <returns>True se operazione riuscita.</returns>
        public bool open(string filename)
        {
            // A missing or locked file makes the constructor throw; that is caught here and
            // reported as false.
            try
            {
                sr = new System.IO.StreamReader(filename);

                return !Object.Equals(sr, null);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Crea un instanza di scrittura per un file specificato.
        /// </summary>
        /// <param name="filename">Nome e percorso del file.</param>
        /// <returns>True se operazione riuscita.</returns>
        public bool create(string filename)
        {
            // Unlike open, failures here are not caught and reach the caller. An existing file is
            // overwritten.
            sw = new System.IO.StreamWriter(filename);

            return !Object.Equals(sw, null);
        }
        /// <summary>
        /// Estrae le linee descriventi la sezione specificata.
        /// </summary>
        /// <param name="section">Nome della sezione.</param>
        /// <returns>Le linee della sezione.</returns>
        public string[]  loadSection(string section)
        {
            List<string> lines= new List<string>();
            string strLine = "";

            // torna alla prima riga
            sr.DiscardBufferedData();
            // The buffer is discarded first so the next ReadLine does not return text read before
            // the seek. Rewinding lets sections be loaded in any order and more than once.
            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            while ((strLine = sr.ReadLine()) != null)
            {
                // The header must match exactly, with no trimming and case-sensitive. A missing
                // section gives an empty array.
                if( strLine.Equals("[" +section +"]"))
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        if (strLine.StartsWith(";"))// commento
                            continue;
                        // Only a blank line or end of file ends the section.
                        if (strLine.Equals(""))
                            return lines.ToArray();

                        lines.Add(strLine);
                    }
            }

            return lines.ToArray();
        }
        /// <summary>
        /// Estrae l'elenco delle sezioni contenute nel file.
        /// </summary>
        /// <returns>Le sezioni.</returns>
        public string[] loadSectionHeader()
        {
            List<string> headers = new List<string>();
            string strLine = "";

            // Reads from the current position without rewinding and leaves the reader at end of
            // file. loadSection rewinds, so it can still follow.
            while ((strLine = sr.ReadLine()) != null)
            {
                if (strLine.Equals(""))
                    continue;

                // Headers are trimmed here, while loadSection compares the untrimmed line.
                strLine = strLine.Trim();

                if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                    headers.Add(strLine.Substring(1, strLine.Length - 2));
            }

            return headers.ToArray();
        }
        /// <summary>
        /// Estrae le linee descriventi la sezione specificata.
        /// </summary>
        /// <param name="section">Nome della sezione.</param>
        /// <param name="parameters">Nomi dei parametri da estarre.</param>
        /// <returns>Le linee della sezione.</returns>
        public DataTable loadSection(string section, string[] parameters)
        {
            DataTable dt = null;

            // Returns null, not an empty table, when no parameters are given or the section has no
            // lines.
            if (Object.Equals(parameters, null) || parameters.Length == 0)
                return dt;

            string[] pars = loadSection(section);

            if (Object.Equals(pars, null) || pars.Length == 0)
                return dt;

            dt = new DataTable(section);

            // Every column is typed string.
            foreach (string par in parameters)
                dt.Columns.Add(par, par.GetType());

            foreach (string par in pars)
            {
                string p = par.Trim();
                string[] arrPars = p.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries); // separatore spazi

                if (arrPars == null || arrPars.Length < parameters.Length) // controllo se l'array dei valori contiene almeno tanti elementi quanti i parametri
                    continue;

                dt.Rows.Add(arrPars.Take(parameters.Length).ToArray()); // fill datatable and join with parameters array
            }

            return dt;

        }
        
        /// <summary>
        /// Chiude le risorse aperte.
        /// </summary>
        public void close()
        {
            // The fields are set to null, so a second close does nothing.
            if (!Object.Equals(sr, null))
            {
                sr.Close();
                sr = null;
            }


            if (!Object.Equals(sw, null))
            {
                sw.Close();
                sw = null;
            }
        }

        /// <summary>
        /// Carica le stringhe della sezione presenti in un versione semplificata del file.
        /// </summary>
        /// <param name="lines">Tutte le stringhe letto da un file.</param>
        /// <param name="section">Sezione di interesse.</param>
        /// <returns>Array di stringhe contenute nella sezione richiesta.</returns>
        public static string[] loadSection(string[] lines, string section)
        {
            // ACTIVE LOOK
            bool bSelect = false;
            List<string> sections = new List<string>();

            foreach (string line in lines)
            {
                // A different header ends the selection, while the same header again keeps it or
                // starts it again, so repeated sections are concatenated. Blank lines are kept
                // here, unlike in the stream version.
                if (bSelect)
                {
                    if (line.StartsWith(";"))
                    {
                        continue;
                    }
                    else if (line.StartsWith("["))
                    {
                        if (!line.Equals("[" + section + "]"))
                            bSelect = false;
                    }
                    else
                        sections.Add(line);
                }
                else
                {
                    if (line.Equals("[" + section + "]"))
                        bSelect = true;
                }

            }

            return sections.ToArray();

        }

        /// <summary>
        /// Carica le stringhe della sezione richieste suddivisi in colonne secondo i parametri passati.
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="section"></param>
        /// <param name="parameters">Columns name.</param>
        /// <param name="separators"></param>
        /// <returns></returns>
        public static DataTable loadSection(string[] lines, string section, string[] parameters, char[] separators)
        {
            DataTable dt = null;

            if (parameters == null || parameters.Length == 0)
                return dt;

            string[] pars = loadSection(lines, section);

            if (pars == null || pars.Length == 0)
                return dt;

            dt = new DataTable(section);

            foreach (string par in parameters)
                dt.Columns.Add(par, par.GetType());

            foreach (string par in pars)
            {
                string p = par.Trim();

                // With one parameter the whole trimmed line is the only value, with no splitting
                // or quote removal.
                if (parameters.Length > 1)
                {
                    string[] arrPars = p.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                    if (arrPars != null && arrPars.Length > 0) // remove quotes
                        for (int j = 1; j <= arrPars.Length; j++)
                        {
                            arrPars[j - 1] = arrPars[j - 1].Trim();
                            arrPars[j - 1] = arrPars[j - 1].withoutApex();
                        }

                    // Short rows are padded with empty strings up to the column count. Example:
                    // three parameters and "a;b" give a, b and "". A blank line gives a row of
                    // empty strings.
                    if (arrPars == null || arrPars.Length < parameters.Length)
                    {
                        string[] expPars = new string[parameters.Length];

                        for (int j = 1; j <= arrPars.Length; j++)
                        {
                            expPars[j - 1] = arrPars[j - 1];
                            if (!expPars[j - 1].Equals(""))
                                expPars[j - 1] = expPars[j - 1].withoutApex();
                        }

                        for (int j = arrPars.Length + 1; j <= expPars.Length; j++)
                            expPars[j - 1] = "";

                        dt.Rows.Add(expPars);  // parameters expandend at this max size
                    }
                    else if (arrPars != null && arrPars.Length > parameters.Length)
                    {
                        // Values past the column count are dropped.
                        string[] expPars = new string[parameters.Length];

                        for (int j = 1; j <= expPars.Length; j++)
                            expPars[j - 1] = arrPars[j - 1];

                        dt.Rows.Add(expPars); // parameters compressed at this max size
                    }
                    else
                        dt.Rows.Add(arrPars);
                }
                else if (parameters.Length == 1)
                {
                    dt.Rows.Add(new string[] { p });
                }
            }


            return dt;

        }

        //
        // Commenti associati alle righe di una sezione
        //
        /// <summary>
        /// Estrae i commenti che precedono le righe della sezione.
        /// </summary>
        /// <param name="lines">Tutte le stringhe lette da un file.</param>
        /// <param name="section">Sezione.</param>
        /// <returns></returns>
        public static string[] loadRemarksSection(string[] lines, string section)
        {
            // Only the last comment before each data line is kept. A comment with no data line
            // after it inside the section is dropped. The result therefore has one entry per
            // commented line, not one per section line.
            string remark = "";

            // ACTIVE LOOK
            bool bSelect = false;
            List<string> removes = new List<string>();

            foreach (string line in lines)
            {
                if (bSelect)
                {
                    if (line.StartsWith(";"))
                    {
                        remark = line;
                    }
                    else if (line.StartsWith("["))
                    {
                        if (!line.Equals("[" + section + "]"))
                            bSelect = false;
                    }
                    else
                    {
                        // Blank lines count as data lines here and take a pending comment.
                        if (!remark.Equals(""))
                        {
                            removes.Add(remark);
                            remark = "";
                        }
                    }
                }
                else
                {
                    if (line.Equals("[" + section + "]"))
                        bSelect = true;
                }
            }

            return removes.ToArray();
        }

        //
        // Carica un key section
        //
        public static ExtDictionary<string, string> loadKeySection(StreamReader sr)
        {
            // Reads from the reader's current position up to the first blank line or end of file,
            // without rewinding.
            string key = "";
            string val = "";
            ExtDictionary<string, string> dict = new ExtDictionary<string, string>();

            
            
            // load pairs
            string strLine;

            while ((strLine = sr.ReadLine()) != null)
            {
                // clean section
                if (strLine.Equals(""))
                    break;
    
                 // evaluate block
                if (strLine.Contains("="))
                {
                     // parse and add pair
                    int exp = strLine.IndexOf('=');
                    // Split at the first '=', so a value may itself contain '='.
                    key = strLine.Substring(0, exp).Trim();
                    val = strLine.Substring(exp + 1).Trim();
                       
                    // check if block defined (lenght defined with a num)
                    if (key.Contains("Reach XY") || key.Contains("XS GIS")) // singoli punti
                    {
                            // determino lenghts
                        int cont = Convert.ToInt32(val);

                            // trasferisco nel val i successivi cont punti
                        val = ""; // abbandono il valore precedente
                        // For these keys the value is a point count, and the next lines hold
                        // 2*count numbers joined with single spaces. Example: "Reach XY= 2"
                        // followed by "1 2" and "3 4" gives "1 2 3 4". At least one line is read
                        // even when the count is 0, and a non-numeric count makes Convert.ToInt32
                        // throw.
                        int c = 0;

                        while ((strLine = sr.ReadLine()) != null)
                        {
                            if (c > 0) val += " ";
                            // loro li splitto in x e y
                            string[] arrVal = strLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                            // li concateno nel val
                            if (arrVal != null && arrVal.Length > 0)
                                for (int j = 1; j <= arrVal.Length; j++)
                                {
                                    if (!(j == 1)) val += " ";
                                    val += arrVal[j - 1];
                                    c++; // conto quale e il punto in corso x di y di quale
                                }

                            if (c >= cont * 2) // faccio questo fin quando non ho letto cont x e y
                                break;
                        }

                        if (!val.Equals("")) dict.Add(key, val); // add complete to list
                    }
                    else
                        dict.Add(key, val);
                }
                else if (strLine.Equals("BEGIN DESCRIPTION:"))
                {
                    // Description lines are joined with no separator. A blank line or END
                    // DESCRIPTION ends only the description, and reading of pairs continues after
                    // it.
                    key = "Description";
                    val = "";
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        // clean section
                        if (strLine.Equals("") || strLine.Equals("END DESCRIPTION:"))
                            break;
                        val += strLine;
                    }

                    if (!val.Equals("")) dict.Add(key, val); // add complete to list
                }
                else
                    // se non block forzo una linea fitizia
                    dict.Add(strLine, "");
            }

            return dict;
        }

        //
        // load key section HEC-RAS
        // 
        public Dictionary<string, string> loadKeySection(string section, string keyRadix)
        {
            // file senza percorso
            string[] lines = loadSection(section);

            // Returns null when the section is missing or empty.
            if (Object.Equals(lines, null) || lines.Length == 0)
                return null;

            // scompongo in chiave/parametro
            Dictionary<string, string> pars = new Dictionary<string, string>();

            foreach (string line in lines)
            {
                // Lines without exactly one '=' are skipped, and keys and values are not trimmed.
                string[] words = line.Split(new char[] { '=' });

                if (words != null && words.Length == 2)
                {
                    // Dictionary.Add throws on a duplicate key, so a repeated key in the section
                    // stops the load with an exception.
                    if (keyRadix.Equals(""))
                        pars.Add(words[0], words[1]);
                    else
                    {
                        // Whichever part starts with keyRadix becomes the key, checking the left
                        // part first.
                        if (words[0].StartsWith(keyRadix))
                            pars.Add(words[0], words[1]);
                        else if (words[1].StartsWith(keyRadix))
                            pars.Add(words[1], words[0]);
                        else // default
                            pars.Add(words[0], words[1]);

                    }
                }

            }

            return pars;

        }



    }
}
