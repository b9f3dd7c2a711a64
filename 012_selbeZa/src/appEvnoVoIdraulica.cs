/*
 * Describes one application package to the host through csiApp overrides. The constructor stores a
 * display name, a code and funzioni, a list of features that each start with a short code such as
 * GR.11 or LEGPIO. Most queries take a domain key (ext, such as fgn or acq) and answer by checking
 * one or more of those codes with getFlag. So the same key decides whether a domain is enabled,
 * which heading it falls under, which archive mode and main object type it uses, and which import,
 * export, GIS, BIM, DTM and cost features it offers. Test-only domains are gated by bTest or
 * csiTaskManager.test instead of a feature code.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Application descriptor whose answers all come from overrides of csiApp queries; the
    /// constructor fills the base fields, and the rest are fixed lookups on ext.
    /// </summary>
    public class appEvnoVoIdraulica : csiApp
    {
        public override string getVersion()
        {
            return "9.0.12.2";
        }
        public override int getCode()
        {
            return (120);
        }
        public override long getTestFlags()
        {
            return (long.MaxValue);
        }
        /// <summary>
        /// The leading token of each funzioni entry is the code that the flag queries below pass to
        /// getFlag, for example GR.11 for spreadsheet import on fgn and can.
        /// </summary>
        public appEvnoVoIdraulica() : base("EvnoVo Idraulica")
        {
            config = 1;
            code = "EvnoVoIdraulica";
            // Entries fall into three blocks: codes GR.1 to GR.19, codes PR.1 to PR.17, and nine
            // standalone module codes from DTM to PRFRAP.
            funzioni = new string[] {
                "GR.1 Modellatore fognatura fino a 300 elementi",
                "GR.2 Modellatore reti di canali fino a 300 elementi",
                "GR.3 Modellatore idraulico",
                "GR.4 Solutore per reti a pelo libero",
                "GR.5 Estensione per modelli illimitati",
                "GR.6 DTM",
                "GR.7 Profili longitudinali",
                "GR.8 Progettazione",
                "GR.9 Computo",
                "GR.10 Simulazione",
                "GR.11 EXCEL",
                "GR.12 CAD3D",
                "GR.13 GIS",
                "GR.14 BIM",
                "GR.15 Esportazione SWMM",
                "GR.16 Verifica statica delle condotte",
                "GR.17 Elaborazione legge di pioggia",
                "GR.18 Vasca di laminazione",
                "GR.19 Estensione a trapezie",

                "PR.1 Modellatore acquedotto fino a 300 elementi",
                "PR.2 Modellatore reti di irrigazione fino a 300 elementi",
                "PR.3 Modellatore idrico",
                "PR.4 Solutore per reti in pressione",
                "PR.5 Estensione per reti illimitate",
                "PR.6 DTM",
                "PR.7 profili longitudinali",
                "PR.8 Progettazione",
                "PR.9 Computo",
                "PR.10 Simulazione",
                "PR.11 EXCEL",
                "PR.12 CAD3D",
                "PR.13 GIS",
                "PR.14 BIM",
                "PR.15 Esportazione in EPANET",
                "PR.16 Verifica statica delle condotte",
                "PR.17 Blocchi di ancoraggio",

                "DTM Elaborazione DTM",
                "VERIDR Verifiche idrauliche",
                "CONDINT Calcolo delle condotte interrate",
                "LEGPIO Elaborazione Legge di pioggia",
                "BLANC Progetto e verifica di blocchi di ancoraggio",
                "INV Invarianza idrologica e idraulica",
                "LAM Laminazione",
                "DEPURA Progetto impianti di depurazione",
                "PRFRAP Profili rapidi"
            };
        }
        /// <summary>
        /// Reports several domains; the ext keys tested in getDomainEnabled are those domains.
        /// </summary>
        public override bool isMultiDomain()
        {
            return (true);
        }
        /// <summary>
        /// Maps a domain key, given without a leading dot, to whether it is available. A
        /// feature-tied key needs at least one of its codes set; for example dtm is on when any of
        /// DTM, GR.6 or PR.6 is set. Archive and model keys such as ana, prz, terrain and cad are
        /// always on. prfcor and net follow bTest, pozz and hecras follow csiTaskManager.test, and
        /// any key not listed returns false.
        /// </summary>
        public override bool getDomainEnabled(string ext)
        {
            if (ext == "fgn") return (getFlag("GR.1"));
            else if (ext == "acq") return (getFlag("PR.1"));
            else if (ext == "can") return (getFlag("GR.2"));
            else if (ext == "irr") return (getFlag("PR.2"));
            else if (ext == "pressnet") return (getFlag("PR.3"));
            else if (ext == "defnet") return (getFlag("GR.3"));
            else if (ext == "dtm") return (getFlag("DTM") || getFlag("GR.6") || getFlag("PR.6"));
            else if (ext == "blanc") return (getFlag("BLANC") || getFlag("PR.17"));
            else if (ext == "veridr") return (getFlag("VERIDR"));
            else if (ext == "inv") return (getFlag("INV"));
            else if (ext == "condint") return (getFlag("CONDINT") || getFlag("GR.16") || getFlag("PR.16"));
            else if (ext == "dep") return (getFlag("DEPURA"));
            else if (ext == "lamina") return (getFlag("LAM"));
            else if (ext == "legpio") return (getFlag("LEGPIO") || getFlag("GR.17"));
            else if (ext == "prf") return (getFlag("PRFRAP"));
            else if (ext == "mapps") return (true);
            else if (ext == "ana") return (true);
            else if (ext == "tip") return (true);
            else if (ext == "btip") return (true);
            else if (ext == "prz") return (true);
            else if (ext == "comuni") return (true);
            else if (ext == "terrain") return (true);
            else if (ext == "prfcor") return (bTest);
            else if (ext == "net") return (bTest);
            else if (ext == "pozz") return (csiTaskManager.test);
            else if (ext == "hecras") return (csiTaskManager.test);
            else if (ext == "cad") return (true);
            else return (false);
        }
        /// <summary>
        /// Picks the heading a domain is listed under. Keys not named here, including unknown ones,
        /// fall into Moduli accessori, so dtm, veridr and the other single modules land there. ext
        /// must be non-null, because ext.Equals is called on it.
        /// </summary>
        public override string getGroup(string ext)
        {
            if (ext.Equals("fgn") ||
                ext.Equals("acq") ||
                ext.Equals("can") ||
                ext.Equals("irr"))
                return ("Progettazione reti");
            else if (ext.Equals("pressnet") ||
                ext.Equals("defnet") ||
                ext.Equals("hecras"))
                return ("Analisi reti");
            else if (ext.Equals("terrain") ||
                ext.Equals("cad"))
                return ("Modelli");
            else if (ext.Equals("ana") ||
                ext.Equals("tip")||
                ext.Equals("btip") ||
                ext.Equals("prz") ||
                ext.Equals("comuni"))
                return ("Archivi");
            else
                return ("Moduli accessori");

        }
        /// <summary>
        /// Marks pozz, hecras, prfcor and net, the same four keys that getDomainEnabled gates on
        /// test switches instead of feature codes; every other key returns false.
        /// </summary>
        public override bool getDomainTest(string ext)
        {
            if (ext.Equals("pozz")) return (true);
            else if (ext.Equals("hecras")) return (true);
            else if (ext.Equals("prfcor")) return (true);
            else if (ext.Equals("net")) return (true);
            else return (false);
        }
        /// <summary>
        /// Returns 2 for the anagrafica and tipologie archives of fgn, acq and def, 1 for the
        /// territorio archive of fgn, and -1 for every other pair. For example (acq, territorio)
        /// matches no branch and gives -1.
        /// </summary>
        public override int getModeArchivio(string ext, string tipoArchivio)
        {
            if (ext.Equals("fgn") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return (2);
            else if (ext.Equals("acq") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return (2);
            else if (ext.Equals("def") && (tipoArchivio.Equals("anagrafica") || tipoArchivio.Equals("tipologie")))
                return (2);
            else if (ext.Equals("fgn") && tipoArchivio.Equals("territorio"))
                return (1);
            else return (-1);
        }
        /// <summary>
        /// Always returns an empty string, whatever ot_type and ext are.
        /// </summary>
        public override string newbyConvert(int ot_type, string ext)
        {
            return ("");
        }
        /// <summary>
        /// Unlike the other queries, ext here is compared with its leading dot, so fgn without the
        /// dot returns false. When ot_type is 113, .fgn, .acq, .can, .def, .terrain and .net return
        /// true, and .dtm depends on getFlag("DTM.1"). For any other ot_type only .fgn, .acq, .can
        /// and an ext containing dep return true.
        /// </summary>
        public override bool existWizard(int ot_type, string ext)
        {
            if (ot_type == 113)
            {
                if (ext.Equals(".fgn")) return (true);
                if (ext.Equals(".acq")) return (true);
                if (ext.Equals(".can")) return (true);
                if (ext.Equals(".def")) return (true);
                if (ext.Equals(".dtm")) return (getFlag("DTM.1"));
                if (ext.Equals(".terrain")) return (true);
                if (ext.Equals(".net")) return (true);
            }
            else
            {
                if (ext.Equals(".fgn")) return (true);
                if (ext.Equals(".acq")) return (true);
                if (ext.Equals(".can")) return (true);
                // Contains rather than Equals, so any extension with dep anywhere in it matches in
                // this branch.
                if (ext.Contains("dep")) return (true);
            }
            return (false);
        }
        /// <summary>
        /// Gives the type number of the main object for the four network design domains; every
        /// other key gives 0.
        /// </summary>
        public override int getTypeMainObject(string ext)
        {
            if (ext == "fgn") return (5000);
            else if (ext == "acq") return (5020);
            else if (ext == "can") return (5017);
            else if (ext == "irr") return (5033);
            else return (0);
        }
        /// <summary>
        /// Together the three image accessors describe the start image: its name and a fixed size
        /// of 930 by 350.
        /// </summary>
        public override string getImageName()
        {
            return ("EdsIdraulica_start");
        }
        public override int getImageWidth()
        {
            return (930);
        }
        public override int getImageHeight()
        {
            return (350);
        }
        public override string getIconName()
        {
            return ("fognature");
        }
        public override string getDriverName()
        {
            return ("EvnoVoIdraulica");
        }
        /// <summary>
        /// Spreadsheet import needs the spreadsheet code of the matching side: GR.11 for fgn and
        /// can, PR.11 for acq and irr. Matching uses Contains, so a key with extra characters, such
        /// as .fgn, also matches.
        /// </summary>
        public override bool getFlagImportExcel(string ext)
        {

            if (ext.Contains("fgn") && getFlag("GR.11")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.11")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.11")) return (true);
            else if (ext.Contains("can") && getFlag("GR.11")) return (true);
            return (false);
        }
        /// <summary>
        /// Export checks fgn, acq and def by Contains and irr by exact equality. Each is checked
        /// against its side's spreadsheet code, GR.11 or PR.11.
        /// </summary>
        public override bool getFlagExportExcel(string ext)
        {

            if (ext.Contains("fgn") && getFlag("GR.11"))  return (true);
            else if (ext.Contains("acq") && getFlag("PR.11")) return (true);
            else if (ext.Equals("irr") && getFlag("PR.11")) return (true);
            else if (ext.Contains("def") && getFlag("GR.11")) return (true);
            return (false);
        }
        /// <summary>
        /// Advanced CAD import needs no feature code: any ext containing fgn, acq, irr or def
        /// qualifies, and through Contains that includes defnet.
        /// </summary>
        public override bool getFlagAdvancedImportCAD(string ext)
        {
            if (ext.Contains("fgn")) return (true);
            else if (ext.Contains("acq")) return (true);
            else if (ext.Contains("irr")) return (true);
            else if (ext.Contains("def")) return (true);
            return (false);
        }
        /// <summary>
        /// Same rule as getFlagAdvancedImportCAD, again with no feature code.
        /// </summary>
        public override bool getFlagAdvancedExportCAD(string ext)
        {
            if (ext.Contains("fgn")) return (true);
            else if (ext.Contains("acq"))return (true);
            else if (ext.Contains("irr")) return (true);
            else if (ext.Contains("def")) return (true);
            return (false);
        }
        /// <summary>
        /// GIS import needs GR.13 for fgn and def keys, and PR.13 for acq and irr keys.
        /// </summary>
        public override bool getFlagImportGIS(string ext)
        {
            if (ext.Contains("fgn") && getFlag("GR.13")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.13")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.13")) return (true);
            else if (ext.Contains("def") && getFlag("GR.13")) return (true);
            return (false);
        }
        /// <summary>
        /// Export uses the same key and code pairs as getFlagImportGIS.
        /// </summary>
        public override bool getFlagExportGIS(string ext)
        {
            if (ext.Contains("fgn") && getFlag("GR.13")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.13")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.13")) return (true);
            else if (ext.Contains("def") && getFlag("GR.13")) return (true);
            return (false);
        }
        /// <summary>
        /// Extends the GIS import rule with pressnet and defnet, both checked against GR.13.
        /// </summary>
        public override bool getFlagGIS(string ext)
        {
            if (ext.Contains("fgn") && getFlag("GR.13")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.13")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.13")) return (true);
            else if (ext.Contains("def") && getFlag("GR.13")) return (true);
            else if (ext.Contains("pressnet") && getFlag("GR.13")) return (true);
            else if (ext.Contains("defnet") && getFlag("GR.13")) return (true);
            return (false);
        }
        /// <summary>
        /// BIM import follows the GIS pattern, with GR.14 and PR.14 as the codes.
        /// </summary>
        public override bool getFlagImportBIM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("GR.14")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.14")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.14")) return (true);
            else if (ext.Contains("def") && getFlag("GR.14")) return (true);
            return (false);
        }
        /// <summary>
        /// Same key and code pairs as getFlagImportBIM.
        /// </summary>
        public override bool getFlagExportBIM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("GR.14")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.14")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.14")) return (true);
            else if (ext.Contains("def") && getFlag("GR.14")) return (true);
            return (false);
        }
        /// <summary>
        /// Advanced cost features use GR.9 for fgn and def keys and PR.9 for acq and irr keys.
        /// </summary>
        public override bool getFlagAdvancedComputo(string ext)
        {
            if (ext.Contains("fgn") && getFlag("GR.9")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.9")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.9")) return (true);
            else if (ext.Contains("def") && getFlag("GR.9")) return (true);
            return (false);
        }
        /// <summary>
        /// DTM inside a network domain uses GR.6 or PR.6, by side. The standalone dtm domain is
        /// handled in getDomainEnabled, which also accepts the DTM code.
        /// </summary>
        public override bool getFlagDTM(string ext)
        {
            if (ext.Contains("fgn") && getFlag("GR.6")) return (true);
            else if (ext.Contains("acq") && getFlag("PR.6")) return (true);
            else if (ext.Contains("irr") && getFlag("PR.6")) return (true);
            else if (ext.Contains("def") && getFlag("GR.6")) return (true);
            return (false);
        }
        /// <summary>
        /// Returns a product page for each named domain, reusing the acq page for irr and the fgn
        /// page for can; any other key gets the general page.
        /// </summary>
        public override string getProductUrl(string ext)
        {
            if (ext == "inv") return ("https://www.hydro-vendor.example/ei2022/altri-software/12-invarianza-idraulica.html");
            else if (ext == "dtm") return ("https://www.hydro-vendor.example/ei2022/altri-software/13-dtm.html");
            else if (ext == "legpio") return ("https://www.hydro-vendor.example/ei2022/altri-software/22-legge-di-pioggia.html");
            else if (ext == "condint") return ("https://www.hydro-vendor.example/ei2022/altri-software/23-condotte-interrate.html");
            else if (ext == "veridr") return ("https://www.hydro-vendor.example/ei2022/altri-software/24-verifiche-idrauliche.html");
            else if (ext == "blanc") return ("https://www.hydro-vendor.example/ei2022/altri-software/25-blocchi-di-ancoraggio.html");
            else if (ext == "lamina") return ("https://www.hydro-vendor.example/ei2022/altri-software/57-lamina.html");
            else if (ext == "depura") return ("https://www.hydro-vendor.example/ei2022/home/58-depura.html");
            else if (ext == "pressnet") return ("https://www.hydro-vendor.example/ei2022/home/56-reti-in-pressione.html");
            else if (ext == "defnet") return ("https://www.hydro-vendor.example/ei2022/home/62-reti-di-deflusso.html");
            else if (ext == "prf") return ("https://www.hydro-vendor.example/ei2022/home/61-profili-rapidi.html");
            else if (ext == "acq") return ("https://www.hydro-vendor.example/ei2022/acquedotti/8-acquedotti-entry.html");
            else if (ext == "fgn") return ("https://www.hydro-vendor.example/ei2022/fognature/11-fognature-entry.html");
            else if (ext == "irr") return ("https://www.hydro-vendor.example/ei2022/acquedotti/8-acquedotti-entry.html");
            else if (ext == "can") return ("https://www.hydro-vendor.example/ei2022/fognature/11-fognature-entry.html");
            return ("http://www.hydro-product.example");
        }
    }
}
