/*
 * Specializes the application description for a suite of many domains, each identified by an
 * extension string such as "fgn" or "thermo". Most methods are if-else chains that map an
 * extension to a licence check, a menu group, an archive mode, a wizard or a main object type.
 * Licensed domains resolve through getFlag(String) against the feature names set in the
 * constructor, and those names map to bits of config. onOpen records each opened domain as a bit
 * in one of two status words, picked by getIndexLC or getIndexFREE, and printStatus reads the same
 * words back. Each chain tests in order and stops at the first match, so moving a broad Contains
 * test earlier changes which rule an extension reaches.
 */
using System;

namespace selbeZa
{
    public class appWeltetiaStudio : csiApp
    {

        public override String getVersion()
        {
            // The base getCompactVersion() turns this into "5.0".
            return "5.0.12.3";
        }

        public override int getCode()
        {
            return 121;
        }

        public override long getTestFlags()
        {
            // The sum is 8192 + 131072 + 2 + 16 = 139282. That sets zero-based bits 13, 17, 1 and
            // 4, which are positions 14, 18, 2 and 5 in getFlag(int) numbering.
            return (long)(Math.Pow(2, 13) + Math.Pow(2, 17) + 2 + 16);
        }

        public override bool isFree()
        {
            // Free means no licence bit is set at all; the constructor sets config to 1, so a new
            // instance is not free.
            return config == 0;
        }

        public override bool isFree(long flags)
        {
            // Applies the same test to a flags value that the caller supplies, instead of to
            // config.
            return flags == 0;
        }

        public appWeltetiaStudio() : base("WelteTiaStudio")
        {
            // Sets position 1 only; every other feature bit starts cleared.
            config = 1;
            // Order matters here. getFlag(String) uses the position that ExtStrings.indexOfContain
            // reports in this list as the config bit, so inserting or moving a name changes which
            // bit it reads.
            funzioni = new String[] { "Fogne", "Canali", "Condotte", "Profili acquedotto", "Profili fognatura", "Legge di pioggia", "Condotte interrate", "Muri di sostegno in c.a.", "Solai in c.a.", "Millesimi 3D", "Stime 3D", "Gestione Studio", "Gestione Cantiere", "DTM", "Reflux", "IdroSan", "Thermo", "Apertura vani", "Firestop", "Solai in legno", "Camini", "Gasflux", "Capriate in acciaio", "Verifiche idrauliche", "Blocchi di ancoraggio", "Meteor", "Progetto stradale", "Gestione Impresa", "Elektrico", "Solai in acciaio", "Invarianza", "Lamina", "Depura", "Supporto GIS", "Supporto OFFICE", "Supporto BIM", "Profili rapidi", "Edifici in muratura", "Irrigo", "Supporto WEB", "Supporto IA" };
            // Sixty-four slots, one per bit of a long; onClose(string) indexes these arrays by
            // getIndex.
            mod_opened = new ushort[64];
            mod_closed = new ushort[64];
            mod_elapsed = new uint[64];
            mod_start = new DateTime[64];
        }
        public override Boolean isMultiDomain()
        {
            return true;
        }

        public override Boolean getDomainEnabled(String ext)
        {
            // Tested top to bottom and the first match wins, mixing Contains, Equals and ==. Free
            // tools return true outright, licensed domains read a feature flag, test-only domains
            // return bTest, and "piano", "comuni" and anything unmatched are disabled. "edi" is
            // enabled when any of Reflux, IdroSan or Thermo is licensed. Order example:
            // "studiotools" hits its own true branch before the later Contains("studio"), which
            // would require Gestione Studio.
            if (ext.Contains("hydrocalc"))
                return true;
            else if (ext.Contains("geocalc"))
                return true;
            else if (ext.Contains("impcalc"))
                return true;
            else if (ext.Contains("strucalc"))
                return true;
            else if (ext.Contains("topocalc"))
                return true;
            else if (ext.Contains("anaprz"))
                return true;
            else if (ext.Contains("dicho"))
                return true;
            else if (ext.Contains("chrono"))
                return true;
            else if (ext.Contains("gara"))
                return true;
            else if (ext.Contains("fulm"))
                return true;
            else if (ext.Contains("pos"))
                return true;
            else if (ext.Contains("computo"))
                return true;
            else if (ext.Contains("studiotools"))
                return true;
            else if (ext.Contains("sollgn"))
                return getFlag("Solai in legno");
            else if (ext.Contains("solacc"))
                return getFlag("Solai in acciaio");
            else if (ext.Equals("fgn"))
                return getFlag("Fogne");
            else if (ext.Equals("prffgn"))
                return getFlag("Profili fognatura");
            else if (ext.Equals("acq"))
                return getFlag("Condotte");
            else if (ext.Equals("prfacq"))
                return getFlag("Profili acquedotto");
            else if (ext == "can")
                return getFlag("Canali");
            else if (ext == "blanc")
                return getFlag("Blocchi di ancoraggio");
            else if (ext.Contains("condint"))
                return getFlag("Condotte interrate");
            else if (ext.Contains("inv"))
                return getFlag("Invarianza");
            else if (ext.Contains("lamina"))
                return getFlag("Lamina");
            else if (ext.Contains("legpio"))
                return getFlag("Legge di pioggia");
            else if (ext.Contains("dep"))
                return getFlag("Depura");
            else if (ext.Contains("studio"))
                return getFlag("Gestione Studio");
            else if (ext.Contains("muro"))
                return getFlag("Muri di sostegno");
            else if (ext.Contains("dtm"))
                return getFlag("DTM");
            else if (ext.Contains("veridr"))
                return getFlag("Verifiche idrauliche");
            else if (ext.Contains("capriata"))
                return getFlag("Capriate in acciaio");
            else if (ext.Contains("cantiere"))
                return getFlag("Gestione Cantiere");
            else if (ext.Contains("impresa"))
                return getFlag("Gestione Impresa");
            else if (ext.Contains("apevani"))
                return getFlag("Apertura vani");
            else if (ext.Contains("road"))
                return getFlag("Progetto stradale");
            else if (ext.Contains("reflux"))
                return getFlag("Reflux");
            else if (ext.Contains("idrosan"))
                return getFlag("IdroSan");
            else if (ext.Contains("thermo"))
                return getFlag("Thermo");
            else if (ext.Contains("gasflux"))
                return getFlag("Gasflux");
            else if (ext.Contains("camini"))
                return getFlag("Camini");
            else if (ext.Contains("meteor"))
                return getFlag("Meteor");
            else if (ext.Contains("firestop"))
                return getFlag("Firestop");
            else if (ext.Contains("elektrico"))
                return getFlag("Elektrico");
            else if (ext.Contains("solca"))
                return getFlag("Solai in c.a.");
            else if (ext.Contains("stima"))
                return getFlag("Stime 3D");
            else if (ext.Contains("tabmil") || ext.Contains("condo"))
                return getFlag("Millesimi 3D");
            else if (ext.Equals("edi"))
                return (getFlag("Reflux") || getFlag("IdroSan") || getFlag("Thermo"));
            else if (ext.Contains("prf"))
                return getFlag("Profili rapidi");
            else if (ext.Equals("edimur"))
                return getFlag("Edifici in muratura");
            else if (ext.Equals("piano"))
                return false;
            else if (ext.Contains("mapps"))
                return true;
            else if (ext.Contains("ana"))
                return true;
            else if (ext.Contains("btip"))
                return true;
            else if (ext.Contains("tip"))
                return true;
            else if (ext.Contains("prz"))
                return true;
            else if (ext.Contains("comuni"))
                return false;
            else if (ext.Contains("terrain"))
                return true;
            else if (ext.Contains("prfcor"))
                return bTest;
            else if (ext.Contains("briglie"))
                return bTest;
            else if (ext.Contains("carinc"))
                return bTest;
            else if (ext.Contains("paratia"))
                return bTest;
            else if (ext.Contains("struct2D"))
                return bTest;
            else if (ext.Contains("plinto"))
                return bTest;
            else if (ext.Contains("pali"))
                return bTest;
            else if (ext.Equals("irrigo"))
                return getFlag("Irrigo");
            else if (ext.Contains("pianoman"))
                return bTest;
            else if (ext.Equals("urban"))
                return true;
            else if (ext.Equals("cad"))
                return true;
            else
                return false;
        }

        public override Boolean getDomainTest(String ext)
        {
            // Exact matches only: the listed extensions are marked as test domains. Everything
            // else, including a dotted form such as ".urban", is not.
            if (ext.Equals("pianoman"))
                return true;
            else if (ext.Equals("prfcor"))
                return true;
            else if (ext.Equals("briglie"))
                return true;
            else if (ext.Equals("carinc"))
                return true;
            else if (ext.Equals("paratia"))
                return true;
            else if (ext.Equals("plinto"))
                return true;
            else if (ext.Equals("pali"))
                return true;
            else if (ext.Equals("curricula"))
                return true;
            else if (ext.Equals("pozz"))
                return true;
            else if (ext.Equals("urban"))
                return true;
            else if (ext.Equals("struct2D"))
                return true;
            else
                return false;
        }

        public override String getGroup(String ext)
        {
            // Returns a comma-separated group label, and the first matching group wins. The first
            // group tests prefixes, so "solca", "sollgn" and "solacc" all land in
            // "Strutture,Geotecnica". Later groups mix exact and substring tests: "thermo" passes
            // every earlier group and reaches "Impianti", and "road" reaches "Topografia,Strade".
            // An unmatched extension gives "Sconosciuto".
            if (ext == "apevani" || ext.Equals("geocalc") || ext.Equals("strucalc") || ext.Equals("capriata") || ext.StartsWith("sol") || ext.StartsWith("stru") || ext.StartsWith("muro") || ext.StartsWith("blanc") || ext.StartsWith("condint") || ext.StartsWith("paratia") || ext.StartsWith("edimur") || ext.StartsWith("plinto") || ext.StartsWith("pali") || ext.StartsWith("struct2D"))
                return "Strutture,Geotecnica";
            else if (ext.Contains("veridr") || ext.Contains("pozz") || ext.Contains("hydrocalc") || ext.Contains("lamina") || ext.Contains("legpio") || ext.Contains("inv") || ext.Contains("dep") || ext.Contains("acq") || ext.Contains("fgn") || ext == "can" || ext.Contains("prfcor") || ext.Contains("briglie") || ext.Contains("irrigo"))
                return "Idraulica";
            else  if (ext.Equals("anaprz") || ext.Equals("impresa") || ext.Equals("cantiere") || ext.Contains("studio") || ext.Contains("dicho") || ext.Contains("pos") || ext.Contains("gara") || ext.Contains("chrono") || ext.Contains("computo") || ext.Contains("tabmil") || ext.Contains("condo") || ext.Contains("stima"))
                return "Gestione";
            else if (ext.Equals("fulm") || ext.Equals("impcalc") || ext.Equals("idrosan") || ext.Equals("meteor") || ext.Contains("reflux") || ext.Contains("thermo") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains("firestop") || ext.Contains("elektrico") || ext.Contains("depura"))
                return "Impianti";
            else if (ext.Equals("dtm") || ext.Equals("road") || ext.Contains("topocalc") || ext.Equals("prf"))
                return "Topografia,Strade";
            else if (ext.Equals("carinc"))
                return "Antincendio";
            else if (ext.Equals("piano") || ext.Equals("edi") || ext.Equals("terrain") || ext.Equals("cad"))
                return "Modelli";
            else if (ext.Equals("ana") || ext.Equals("tip") || ext.Equals("prz") || ext.Equals("btip") || ext.Equals("comuni"))
                return "Archivi";
            else
                return "Sconosciuto";
        }
        public override int getModeArchivio(String ext, String tipoArchivio)
        {
            // Maps a domain and an archive kind ("anagrafica", "tipologie", "prezzi") to a mode
            // number, or -1 when no rule applies. Branches are tried in order and each needs both
            // parts to match, so one extension can take different branches for different kinds.
            // With "anagrafica", "studiotools" gets 1 from this first rule; with "prezzi" it falls
            // through to the Contains("studio") branch and gets 2.
            if ((ext.Contains("dicho") || ext.Contains("studiotools") || ext.Contains("pos")) && tipoArchivio.Equals("anagrafica"))
                return 1;
            else if ((ext.Contains("strucalc") || ext.Contains("geocalc")) && tipoArchivio.Equals("tipologie"))
                return 2;
            else if ((ext.Contains("impcalc") || ext.Contains("condint") || ext.Contains("veridr")) && tipoArchivio.Equals("tipologie"))
                return 1;
            else if ((ext.Contains("fgn") || ext.Contains("acq") || ext.Contains("def")) && tipoArchivio.Equals("tipologie"))
                return 3;
            else if (ext.Contains("cantiere") )
            {
                // "cantiere" with any other kind leaves this block without returning and ends at
                // the -1 below.
                if (tipoArchivio.Equals("anagrafica"))
                    return 3;
                else if (tipoArchivio.Equals("prezzi"))
                    return 2;
            }
            else if (ext.Contains("studio") || ext.Contains("impresa") || ext.Contains("condo") || ext.Contains("stima"))
            {
                if (tipoArchivio.Equals("anagrafica"))
                    return 2;
                else if (tipoArchivio.Equals("prezzi"))
                    return 2;
            }
            else
            {
                // Reached when no earlier condition held and the extension is outside the cantiere
                // and studio families; ".dep" is searched here with its dot, unlike the plain
                // "dep" used elsewhere.
                if ((ext.Contains("meteor") || ext.Contains("reflux") || ext.Contains("thermo") || ext.Contains("idrosan") || ext.Contains("firestop") || ext.Contains("camini") || ext.Contains("gasflux") || ext.Contains(".dep")) && tipoArchivio.Equals("tipologie"))
                    return 1;
                // Uses EndsWith, so "mapps" must close the string.
                if (ext.EndsWith("mapps") && tipoArchivio.Equals("anagrafica"))
                    return 2;
            }
            return -1;
        }

        public override bool existWizard(int ot_type, string ext)
        {
            // Accepts the extension with or without a leading dot. Codes 113 and 408 each allow a
            // set of domains, and each other listed code allows exactly one. For example, (801,
            // ".thermo") is true and (801, "reflux") is false, and an unlisted code gives false.
            if (ext.StartsWith("."))
                ext = ext.Substring(1);
            if (ot_type == 113)
            {
                return ext == "fgn" || ext == "acq" || ext == "can" || ext == "dtm" || ext == "road"
                    || ext == "terrain" || ext == "edi" || ext == "irrigo";
            }
            else if (ot_type == 408)
            {
                return ext == "fgn" || ext == "acq" || ext == "can" || ext == "reflux" || ext == "idrosan"
                    || ext == "meteor" || ext == "thermo" || ext == "gasflux" || ext == "dep" || ext == "camini"
                    || ext == "firestop" || ext == "edimur" || ext == "edi";
            }
            else if (ot_type == 820)
                return ext == "firestop";
            else if (ot_type == 801)
                return ext == "thermo";
            else if (ot_type == 804)
                return ext == "meteor";
            else if (ot_type == 805)
                return ext == "reflux";
            else if (ot_type == 806)
                return ext == "idrosan";
            else
                return false;
        }

        public override int getTypeMainObject(string ext)
        {
            // Returns the main object type code by substring, first match first, and 0 when
            // nothing matches. Because the tests use Contains, related extensions share a code:
            // "prffgn" contains "fgn" and gives 5000, "edimur" contains "edi" and gives 408, and
            // "studiotools" gives 3091.
            if (ext.Contains("fgn"))
                return 5000;
            else if (ext.Contains("acq"))
                return 5020;
            else if (ext == "can")
                return 5017;
            else if (ext.Contains("reflux"))
                return 805;
            else if (ext.Contains("meteor"))
                return 804;
            else if (ext.Contains("idr"))
                return 806;
            else if (ext.Contains("thermo"))
                return 801;
            else if (ext.Contains("gasflux"))
                return 811;
            else if (ext.Contains("camini"))
                return 822;
            else if (ext.Contains("firestop"))
                return 820;
            else if (ext.Contains("edi"))
                return 408;
            else if (ext.Contains("dep"))
                return 5037;
            else if (ext.Contains("studio"))
                return 3091;
            else if (ext.Contains("impresa"))
                return 382;
            else if (ext.Contains("road"))
                return 3183;
            else if (ext.Contains("irrigo"))
                return 817;
            else if (ext.Contains("condo"))
                return 494;
            else
                return 0;
        }

        /// <summary>
        /// The splash image is 600 by 346, replacing the base 200 by 200 and the "img" + Name
        /// naming.
        /// </summary>
        public override String getImageName()
        {
            return "WeltetiaStudio_start";
        }

        public override int getImageWidth()
        {
            return 600;
        }

        public override int getImageHeight()
        {
            return 346;
        }

        public override String getIconName()
        {
            return "weltetia";
        }

        public override String getDriverName()
        {
            return "Library";
        }
        /// <summary>
        /// Like DTM, advanced export CAD, advanced computo and the GIS import and export checks
        /// here, this ignores ext and reads one named feature through getFlag(String).
        /// </summary>
        public override Boolean getFlagImportExcel(String ext)
        {
            return getFlag("Importazione da EXCEL");
        }
        public override Boolean getFlagExportExcel(String ext)
        {
            // ".computo", written with its dot, can always be exported. ".fgn" and ".acq", matched
            // by ExtStrings.existsString against the semicolon list, also need Supporto OFFICE.
            if (ext == ".computo")
                return true;
            else if (ExtStrings.existsString(ext, ".fgn;.acq") && getFlag("Supporto OFFICE"))
                return true;
            else
                return false;
        }
        public override Boolean getFlagAdvancedImportCAD(String ext)
        {
            // Decided by the domain alone, with no licence bit: any extension containing "condo"
            // or "stima" is allowed.
            if (ext.Contains("condo") || ext.Contains("stima"))
                return true;
            else
                return false;
        }

        public override Boolean getFlagAdvancedExportCAD(String ext)
        {
            return getFlag("Esportazione avanzata verso cad");
        }
        public override Boolean getFlagImportGIS(String ext)
        {
            return getFlag("Importazione da GIS");
        }
        public override Boolean getFlagExportGIS(String ext)
        {
            return getFlag("Esportazione verso GIS");
        }
        public override Boolean getFlagImportBIM(String ext)
        {
            // BIM import is allowed for every domain, while export below is limited.
            return true;
        }
        public override Boolean getFlagExportBIM(String ext)
        {
            // Needs both a match against ".fgn;.acq" through ExtStrings.existsString and the
            // Supporto BIM feature.
            if (ExtStrings.existsString(ext, ".fgn;.acq") && getFlag("Supporto BIM"))
                return true;
            else
                return false;
        }
        public override Boolean getFlagAdvancedComputo(String ext)
        {
            return getFlag("Computo avanzato");
        }
        public override Boolean getFlagDTM(String ext)
        {
            return getFlag("DTM");
        }
        public override Boolean getFlagGIS(String ext)
        {
            // Every branch requires Supporto GIS, so without it the answer is false for every
            // extension. With it, any extension containing one of the listed substrings qualifies;
            // "prfacq" already passes at Contains("acq").
            if (ext.Contains("fgn") && getFlag("Supporto GIS"))
                return true;
            else if (ext.Contains("acq") && getFlag("Supporto GIS"))
                return true;
            else if (ext.Contains("def") && getFlag("Supporto GIS"))
                return true;
            else if (ext.Contains("road") && getFlag("Supporto GIS"))
                return true;
            else if (ext.Contains("dtm") && getFlag("Supporto GIS"))
                return true;
            else if (ext.Contains("prfacq") && getFlag("Supporto GIS"))
                return true;
            else if (ext.Contains("prffgn") && getFlag("Supporto GIS"))
                return true;
            else
                return false;
        }

        public Int32 getIndexLC(String ext)
        {
            // Exact-match slot numbers for licensed domains, used as bit positions in status word
            // 1 by onOpen and printStatus. Slots run from 0 to 32, then 36 and 37. Dotted or
            // unknown extensions give -1.
            if (ext == "fgn")
                return 0;
            else if (ext == "can")
                return 1;
            else if (ext == "acq")
                return 2;
            else if (ext == "prfacq")
                return 3;
            else if (ext == "prffgn")
                return 4;
            else if (ext == "legpio")
                return 5;
            else if (ext == "condint")
                return 6;
            else if (ext == "muro")
                return 7;
            else if (ext == "solca")
                return 8;
            else if (ext == "condo")
                return 9;
            else if (ext == "stima")
                return 10;
            else if (ext == "studio")
                return 11;
            else if (ext == "cantiere")
                return 12;
            else if (ext == "dtm")
                return 13;
            else if (ext == "reflux")
                return 14;
            else if (ext == "idrosan")
                return 15;
            else if (ext == "thermo")
                return 16;
            else if (ext == "apevani")
                return 17;
            else if (ext == "firestop")
                return 18;
            else if (ext == "sollgn")
                return 19;
            else if (ext == "camini")
                return 20;
            else if (ext == "gasflux")
                return 21;
            else if (ext == "capriata")
                return 22;
            else if (ext == "veridr")
                return 23;
            else if (ext == "blanc")
                return 24;
            else if (ext == "meteor")
                return 25;
            else if (ext == "strada")
                return 26;
            else if (ext == "impresa")
                return 27;
            else if (ext == "elektrico")
                return 28;
            else if (ext == "solacc")
                return 29;
            else if (ext == "invarianza")
                return 30;
            else if (ext == "lamina")
                return 31;
            else if (ext == "dep")
                return 32;
            else if (ext == "prf")
                return 36;
            else if (ext == "edimur")
                return 37;
            else
                return -1;
        }

        public Int32 getIndexFREE(String ext)
        {
            // Slot numbers 0 to 12 for free tools, recorded in status word 2, or -1 otherwise. No
            // extension is in both this table and getIndexLC, so the lookup order in onOpen never
            // changes the result.
            if (ext == "hydrocalc")
                return 0;
            else if (ext == "strucalc")
                return 1;
            else if (ext == "geocalc")
                return 2;
            else if (ext == "impcalc")
                return 3;
            else if (ext == "topocalc")
                return 4;
            else if (ext == "studiotools")
                return 5;
            else if (ext == "gara")
                return 6;
            else if (ext == "commet")
                return 7;
            else if (ext == "fulm")
                return 8;
            else if (ext == "anaprz")
                return 9;
            else if (ext == "dicho")
                return 10;
            else if (ext == "chrono")
                return 11;
            else if (ext == "pos")
                return 12;
            else
                return -1;
        }

        public override void onOpen(string ext)
        {
            // Stripping the dot lets ".fgn" match the exact-match tables.
            if (ext.StartsWith("."))
                ext = ext.Substring(1);
            // The licensed table is tried first. Only when it has no slot is the free table tried,
            // and then word 2 is marked instead of word 1.
            int iWhere = getIndexLC(ext);
            if (iWhere != -1)
                setStatus(1, iWhere, true);
            else
            {
                iWhere = getIndexFREE(ext);
                if (iWhere != -1)
                    setStatus(2, iWhere, true);
            }
        }
        public override string printStatus(string[] exts)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string ext in exts)
            {
                // Unlike onOpen, this does not strip a leading dot, so callers must pass bare
                // extensions. Each slot is tested as 2^slot in its status word; "dtm", at slot 13,
                // tests 8192 in status[0].
                int iWhere = getIndexLC(ext);
                if (iWhere != -1)
                {
                    long mask = Convert.ToInt64(Math.Pow(2, iWhere));
                    if ((status[0] & mask) > 0)
                    {
                        sb.AppendLine(ext);
                    }
                }
                else
                {
                    iWhere = getIndexFREE(ext);
                    if (iWhere != -1)
                    {
                        long mask = Convert.ToInt64(Math.Pow(2, iWhere));
                        if ((status[1] & mask) > 0)
                            sb.AppendLine(ext);
                    }
                }
            }
            return sb.ToString();
        }

        public override void onClose(string ext)
        {
            // The slot comes from getIndex, not from getIndexLC; when it is -1, no statistics
            // change.
            int iWhere = getIndex(ext);
            if (iWhere != -1)
            {
                mod_closed[iWhere]++;
                // A slot that was never started keeps default(DateTime), which equals MinValue, so
                // only its close count grows; otherwise the whole seconds since that slot's start
                // are added.
                if (mod_start[iWhere] != DateTime.MinValue)
                {
                    TimeSpan ts = DateTime.Now.Subtract(mod_start[iWhere]);
                    mod_elapsed[iWhere] += (uint)ts.TotalSeconds;
                }
            }
        }

        public override string getProductUrl(string ext)
        {
            // Each of the five listed domains maps to its own product page. Every other extension,
            // including dotted forms, gets the general site address.
            if (ext == "meteor")
                return "https://www.weltetia.example/ps2/home/9-meteor.html";
            else if (ext == "reflux")
                return "https://www.weltetia.example/ps2/home/10-reflux.html";
            else if (ext == "idrosan")
                return "https://www.weltetia.example/ps2/home/11-idrosan.html";
            else if (ext == "fgn")
                return "https://www.weltetia.example/ps2/home/12-fogne.html";
            else if (ext == "condo")
                return "https://www.weltetia.example/ps2/home/13-millesimi.html";
            else
                return "http://www.weltetia.example";
        }
    }
}
