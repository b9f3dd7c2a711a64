/*
 * Reads a text file of daily site reports into an array of Rapporto objects, each holding the
 * workers, materials, equipment, subcontracts, revenue and stock movements recorded under one
 * date. The nested classes are plain records that LoadRapporti fills. LoadRapporti walks the file
 * line by line and branches on the keyword at the start of each line. Each keyword accepts either
 * a one-line "KEY=a;b" form or a bare KEY followed by its values on the next lines. A LAVORAZIONE
 * line sets the work item that later entries take until the next one, and a DATA line closes the
 * open report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace selbeZa
{
    public class Cantiere
    {
        /// <summary>
        /// One dated report whose public fields LoadRapporti fills directly; Data starts as the
        /// moment of creation and is replaced when a DATA line is read.
        /// </summary>
        public class Rapporto
        {
            public string Cantiere = "";
            public DateTime Data = DateTime.Now;
            public List<Addetto> addetti = new List<Addetto>();
            public List<Materiale> materiali = new List<Materiale>();
            public List<Attrezzatura> attrezzature = new List<Attrezzatura>();
            public List<MovimentazioneMateriale> movimentazioni_materiale = new List<MovimentazioneMateriale>();
            public List<Ricavo> ricavi = new List<Ricavo>();
            public List<Cottimo> cottimi = new List<Cottimo>();
            public List<string> note = new List<string>();
        }
        /// <summary>
        /// Worker entry: hOrd holds the hours value read from the file, Lavorazione the work item
        /// in force when the line was read.
        /// </summary>
        public class Addetto
        {
            public string Nome;
            public double hOrd;
            public string Lavorazione;
            public Addetto(string Nome, double h, string lav)
            {
                this.Nome = Nome;
                this.hOrd = h;
                this.Lavorazione = lav;
            }
        }
        /// <summary>
        /// Material entry with the quantity read and the work item in force at that point.
        /// </summary>
        public class Materiale
        {
            public string Nome;
            public double Qta;
            public string Lavorazione;
            public Materiale(string Nome, double qta, string lav)
            {
                this.Nome = Nome;
                this.Qta = qta;
                this.Lavorazione = lav;
            }
        }
        public class Attrezzatura
        {
            public string Nome;
            public double Qta;
            public string Lavorazione;
            public Attrezzatura(string Nome, double qta, string lav)
            {
                this.Nome = Nome;
                this.Qta = qta;
                this.Lavorazione = lav;
            }
        }

        /// <summary>
        /// Subcontract entry: supplier, description and cost, tagged with the current work item.
        /// </summary>
        public class Cottimo
        {
            public string Fornitore;
            public string Descrizione;
            public double Costo;
            public string Lavorazione;
            public Cottimo(string Fornitore, string descrizione, double costo, string lav)
            {
                this.Fornitore = Fornitore;
                this.Descrizione = descrizione;
                this.Costo = costo;
                this.Lavorazione = lav;
            }
        }

        /// <summary>
        /// Revenue amount; LoadRapporti creates one only for a nonzero value.
        /// </summary>
        public class Ricavo
        {
            public double importo;
            public Ricavo(double importo)
            {
                this.importo = importo;
            }
        }

        /// <summary>
        /// Stock movement with no work item; CARICO lines give positive quantities and SCARICO
        /// lines negative ones.
        /// </summary>
        public class MovimentazioneMateriale
        {
            public string Nome;
            public double Qta;
            public MovimentazioneMateriale(string Nome, double qta)
            {
                this.Nome = Nome;
                this.Qta = qta;
            }
        }
        public static Rapporto[] LoadRapporti(string filename)
        {
            if (!File.Exists(filename)) return null;
            FileInfo fileInfo = new FileInfo(filename);
            Rapporto rapp = new Rapporto();
            List<Rapporto> rapporti = new List<Rapporto>();
            using StreamReader sr = new StreamReader(filename);
            // These holders live outside the loop, so a value read on one line survives to later
            // lines; lav in particular is attached to every following worker, material,
            // subcontract and equipment entry.
            string nome = "";
            string nl = "";
            string h = "";
            string qta = "";
            string importo = "";
            string cost = "";
            string desc = "";
            string forn = "";
            string lav = "";
            string s = sr.ReadLine();
            //select case con condizioni
            while (s != null)
            {
                string[] sp = null;
                // Blank lines and lines starting with '#' are skipped; testing for "" first keeps
                // s[0] from reading an empty string.
                if (s.Equals("") || s[0] == '#')
                {
                    s = sr.ReadLine();
                    continue;
                }
                if (s.Equals("CANTIERE"))
                {
                    // The site name comes from the line after CANTIERE and is stored only on the
                    // report open at that moment.
                    rapp.Cantiere = sr.ReadLine();
                }
                else if (s.StartsWith("LAVORAZIONE"))
                {
                    //riconoscimento di lavorazione
                    if (s.StartsWith("LAVORAZIONE="))
                    {
                        // Substring(12) drops "LAVORAZIONE="; for "LAVORAZIONE=Scavo;4" lav
                        // becomes "Scavo" and nl "4", while a line with any other number of fields
                        // leaves both unchanged.
                        sp = s.Substring(12).Split(';');
                        if (sp != null && sp.Length == 2)//verifico che abbia effettivamente letto lav e nl
                        {
                            //riempio la variabile che conterrà le due informazioni: lavorazione e numero di lavoratori
                            lav = sp[0];
                            nl = sp[1];
                        }
                    }
                    else
                    {
                        //sto leggendo le info sulle lavorazioni dal documento, e le riempio nelle variabili lav e nl
                        lav = sr.ReadLine();
                        nl = sr.ReadLine();
                    }
                }
                else if (s.StartsWith("RICAVO"))
                {
                    //riconoscimento ricavo
                    if (s.StartsWith("RICAVO="))//il carattere "=" fa capire che la riga è nel formato nuovo del tipo "variabile=informazioni"
                    {
                        // Resetting to "0" means a line such as "RICAVO=10;20", which splits into
                        // two fields, keeps zero and adds no revenue.
                        importo = "0";
                        //le informazioni da leggere cominciano dopo "RICAVO=", cioè alla posizione 7
                        sp = s.Substring(7).Split(';');
                        if (sp != null && sp.Length == 1)//verifico che abbia effettivamente letto il ricavo
                        {
                            importo = sp[0];
                        }
                        
                    }
                    else//caso vecchio formato: non c'è l'uguale
                    {
                        //sto leggendo un informazione sul ricavo e la riempio nella variabile importo
                        importo = sr.ReadLine();
                    }
                    //aggiungo il ricavo alla lista dei ricavi, se il ricavo non è equivalente ad O
                    if (Convert.ToDouble(importo) != 0) rapp.ricavi.Add(new Ricavo(Convert.ToDouble(importo)));//converto a double il valore letto come stringa, e lo metto nella lista
                }
                else if (s.StartsWith("DATA"))
                {
                    // A report is closed only when it holds workers, materials, equipment,
                    // revenue, subcontracts or stock movements. An empty report stays open and
                    // takes the next date.
                    if (rapp.addetti.Count > 0 || rapp.materiali.Count > 0 || rapp.attrezzature.Count > 0 || rapp.ricavi.Count > 0 || rapp.cottimi.Count > 0 || rapp.movimentazioni_materiale.Count > 0)
                    {
                        // Entries after this line go to the new report, so each date line must
                        // come before the entries of its day; the new report starts with an empty
                        // Cantiere.
                        rapporti.Add(rapp);
                        rapp = new Rapporto();
                    }
                    // "DATA=" is five characters, hence Substring(5); the bare form reads the date
                    // from the next line.
                    if (s.StartsWith("DATA="))
                        rapp.Data = DateTime.Parse(s.Substring(5));
                    else
                        rapp.Data = DateTime.Parse(sr.ReadLine());
                }
                else if (s.StartsWith("ADDETTO"))
                {
                    if (s.StartsWith("ADDETTO="))
                    {
                        // Clearing nome makes a malformed ADDETTO= line fail the name test below,
                        // and because && stops there the h left over from an earlier line is never
                        // converted.
                        nome = "";
                        sp = s.Substring(8).Split(';');
                        if (sp != null && sp.Length == 2)   
                        {
                            nome = sp[0];
                            h = sp[1];
                        }
                    }
                    else
                    {
                        nome = sr.ReadLine();
                        h = sr.ReadLine();
                    }
                    // Only entries with a name and nonzero hours are kept, tagged with the current
                    // lav; after "LAVORAZIONE=Scavo;4", the line "ADDETTO=Operaio;8" gives an
                    // Addetto with 8 hours under "Scavo".
                    if (!nome.Equals("") && Convert.ToDouble(h) != 0) rapp.addetti.Add(new Addetto(nome.ToString(),Convert.ToDouble(h), lav));
                }
                else if (s.StartsWith("MATERIALE"))
                {
                    if (s.StartsWith("MATERIALE="))
                    {
                        nome = "";
                        // Substring(10) drops "MATERIALE="; as for workers, an empty name or a
                        // zero quantity adds nothing.
                        sp = s.Substring(10).Split(';');
                        if (sp != null && sp.Length == 2)
                        {
                            nome = sp[0];
                            qta = sp[1];
                        }
                    }
                    else
                    {
                        nome = sr.ReadLine();
                        qta = sr.ReadLine();
                    }
                    if (!nome.Equals("") && Convert.ToDouble(qta) != 0) rapp.materiali.Add(new Materiale(nome, Convert.ToDouble(qta), lav));
                }
                else if (s.StartsWith("COTTIMO"))
                {
                    if (s.StartsWith("COTTIMO="))
                    {
                        forn = "";
                        // The one-line form needs exactly three fields, supplier;description;cost,
                        // and the bare form reads them from three lines.
                        sp = s.Substring(8).Split(';');
                        if (sp != null && sp.Length == 3)
                        {
                            forn = sp[0];
                            desc = sp[1];
                            cost = sp[2];
                        }
                    }
                    else
                    {
                        forn = sr.ReadLine();
                        desc = sr.ReadLine();
                        cost = sr.ReadLine();
                    }
                    // Kept only with a supplier and a nonzero cost.
                    if (!forn.Equals("") && Convert.ToDouble(cost) != 0) rapp.cottimi.Add(new Cottimo(forn, desc, Convert.ToDouble(cost), lav));
                }
                else if (s.StartsWith("CARICO"))
                {
                    if (s.StartsWith("CARICO="))
                    {
                        nome = "";
                        sp = s.Substring(7).Split(';');
                        if (sp != null && sp.Length == 2)
                        {
                            nome = sp[0];
                            qta = sp[1];
                        }
                    }
                    else
                    {
                        nome = sr.ReadLine();
                        qta = sr.ReadLine();
                    }
                    // CARICO stores the quantity as read, so "CARICO=Sabbia;5" adds +5.
                    if (!nome.Equals("") && Convert.ToDouble(qta) != 0) rapp.movimentazioni_materiale.Add(new MovimentazioneMateriale(nome, Convert.ToDouble(qta)));
                }
                else if (s.StartsWith("SCARICO"))
                {
                    if (s.StartsWith("SCARICO="))
                    {
                        nome = "";
                        sp = s.Substring(8).Split(';');
                        if (sp != null && sp.Length == 2)
                        {
                            nome = sp[0];
                            qta = sp[1];
                        }
                    }
                    else
                    {
                        nome = sr.ReadLine();
                        qta = sr.ReadLine();
                    }
                    // SCARICO negates the quantity, so "SCARICO=Sabbia;3" stores -3 and summing
                    // Qta over a name's movements gives its net change.
                    if (!nome.Equals("") && Convert.ToDouble(qta) != 0) rapp.movimentazioni_materiale.Add(new MovimentazioneMateriale(nome, -Convert.ToDouble(qta)));
                }
                else if (s.StartsWith("ATTREZZATURA"))
                {
                    if (s.StartsWith("ATTREZZATURA="))
                    {
                        nome = "";
                        // Substring(13) drops "ATTREZZATURA=".
                        sp = s.Substring(13).Split(';');
                        if (sp != null && sp.Length == 2)
                        {
                            nome = sp[0];
                            qta = sp[1];
                        }
                    }
                    else
                    {
                        nome = sr.ReadLine();
                        qta = sr.ReadLine();
                    }
                    if (!nome.Equals("") && Convert.ToDouble(qta) != 0) rapp.attrezzature.Add(new Attrezzatura(nome, Convert.ToDouble(qta), lav));
                }
                // Lines taken by the bare multi-line forms were already read inside their
                // branches, so they are never examined here as keywords.
                s = sr.ReadLine();
            }
            // The last report has no later DATA line to close it, so it is added here under the
            // same non-empty test.
            if (rapp.addetti.Count > 0 || rapp.materiali.Count > 0 || rapp.attrezzature.Count > 0 || rapp.ricavi.Count > 0 || rapp.cottimi.Count > 0 || rapp.movimentazioni_materiale.Count > 0) rapporti.Add(rapp);
            return rapporti.ToArray();
        }
    }
}
