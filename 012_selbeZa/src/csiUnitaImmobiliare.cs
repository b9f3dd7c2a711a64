// A dwelling unit (type 406) of a building: its floor and staircase, its rooms (type 407, Unita = its name) and its
// surfaces by kind, with the commercial surface of DPR 138/1998 (all. C): main rooms and their direct accessories and
// the walls in full, balconies and terraces 30% up to 25 m² and 10% beyond, indirect accessories (cellars, attics,
// garages) 25%. For a valuation, its price and the price per m² of commercial surface.
using System;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public partial class csiUnitaImmobiliare : csiObject
    {
        const string catGenerale = "A) Generale";
        const string catSuperfici = "B) Superfici";
        const string catStima = "C) Stima";

        public enum TipoSuperficie { Principale, Servizio, Ornamento, Secondaria, Muri, Commerciale }

        /// <summary>The rooms of each kind of surface (by the room's Tipo).</summary>
        static readonly string[] vaniPrincipali = { "Soggiorno", "Cucina", "Camera", "Studio" };
        static readonly string[] vaniServizio = { "Ingresso", "Bagno", "Disimpegno", "Ripostiglio", "Corridoio" };
        static readonly string[] vaniOrnamento = { "Balcone", "Terrazzo", "Loggia" };
        static readonly string[] vaniSecondari = { "Cantina", "Soffitta", "Box", "Autorimessa" };

        public csiUnitaImmobiliare(csiComponent component) : base(component, 0) { }
        public csiUnitaImmobiliare(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "UnitaImmobiliare"; }
        public override string objectListName() { return "Unità immobiliari"; }
        public override int csiType() { return 406; }
        public override string getName() { return Nome; }

        /// <summary>Adds a unit named Nome on the floor and staircase of the building, with its description and use.</summary>
        public static csiUnitaImmobiliare add(csiComponent component, string Nome, string Piano, string Edificio, string Scala, string Descrizione, string Destinazione)
        {
            csiUnitaImmobiliare u = new csiUnitaImmobiliare(component);
            u.createDataRow();
            u.setDefault();
            u.Nome = Nome;
            u.Piano = Piano;
            u.Edificio = Edificio;
            u.Scala = Scala;
            u.setVar("Descrizione", Descrizione);
            u.Destinazione = Destinazione;
            return component.addNewObject(u) ? u : null;
        }

        /// <summary>The surface of the rooms of the kind; the walls are the gross surface less the main and service rooms (not below 0).</summary>
        public double getSuperficie(TipoSuperficie tipo)
        {
            switch (tipo)
            {
                case TipoSuperficie.Principale: return sommaVani(vaniPrincipali);
                case TipoSuperficie.Servizio: return sommaVani(vaniServizio);
                case TipoSuperficie.Ornamento: return sommaVani(vaniOrnamento);
                case TipoSuperficie.Secondaria: return sommaVani(vaniSecondari);
                case TipoSuperficie.Muri:
                    return Math.Max(0, SupUtileLorda - sommaVani(vaniPrincipali) - sommaVani(vaniServizio));
                default:
                    double orn = getSuperficie(TipoSuperficie.Ornamento);
                    return getSuperficie(TipoSuperficie.Principale) + getSuperficie(TipoSuperficie.Servizio) + getSuperficie(TipoSuperficie.Muri)
                        + 0.30 * Math.Min(orn, 25) + 0.10 * Math.Max(orn - 25, 0) + 0.25 * getSuperficie(TipoSuperficie.Secondaria);
            }
        }

        /// <summary>The surface of the unit's rooms of those types: the room's Superficie, else the area of its outline.</summary>
        double sommaVani(string[] tipi)
        {
            double s = 0;
            foreach (csiObject v in component.getObjects(407, "Unita", Nome))
            {
                if (!tipi.Contains(v.getVarS("Tipo"))) continue;
                double sup = v.getVarD("SupVano");
                if (sup <= 0) sup = csiRappresentazioneArea.getSuperficie(v.loadCoords(0), 0);
                s += sup;
            }
            return s;
        }

        /// <summary>The unit's position in its building from its floor: below ground, ground, top or middle floor.</summary>
        public void setDefaultPosizionePiano()
        {
            csiPiano[] piani = component.getObjects(400, "Edificio", Edificio).OfType<csiPiano>().OrderBy(p => p.getQuotaInferiore()).ToArray();
            int i = Array.FindIndex(piani, p => p.Nome == Piano);
            if (i < 0) return;
            if (piani[i].getQuotaInferiore() < 0) PosizionePiano = "seminterrato";
            else if (i == Array.FindIndex(piani, p => p.getQuotaInferiore() >= 0)) PosizionePiano = "piano terra";
            else if (i == piani.Length - 1) PosizionePiano = "ultimo piano";
            else PosizionePiano = "piano intermedio";
        }

        /// <summary>A unit not yet in a table of thousandths shares the building's general expenses.</summary>
        public void setDefaultTabelle()
        {
            if (Tabelle.Equals("")) Tabelle = "Generale";
        }

        [Category(catGenerale)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Category(catGenerale)]
        public string Edificio { get { return getVarS("Edificio"); } set { setVar("Edificio", value); } }
        [Category(catGenerale)]
        public string Piano { get { return getVarS("Piano"); } set { setVar("Piano", value); } }
        [Category(catGenerale)]
        public string Scala { get { return getVarS("Scala"); } set { setVar("Scala", value); } }
        [Category(catGenerale), DisplayName("Posizione piano")]
        public string PosizionePiano { get { return getVarS("PosizionePiano"); } set { setVar("PosizionePiano", value); } }
        [Category(catGenerale)]
        public string Destinazione { get { return getVarS("Destinazione"); } set { setVar("Destinazione", value); } }
        [Category(catGenerale), DisplayName("Funzionalità")]
        public string Funzionalità { get { return getVarS("Funzionalità"); } set { setVar("Funzionalità", value); } }
        [Category(catGenerale), Description("Tabelle millesimali a cui partecipa l'unità")]
        public string Tabelle { get { return getVarS("Tabelle"); } set { setVar("Tabelle", value); } }

        [Category(catSuperfici), DisplayName("Superficie utile lorda"), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupUtileLorda { get { return getVarD("SupUtileLorda"); } set { setVar("SupUtileLorda", value); } }
        [Category(catSuperfici), DisplayName("Superficie muri"), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupMuri { get { return getVarD("SupMuri"); } set { setVar("SupMuri", value); } }
        [Category(catSuperfici), DisplayName("Superficie principale"), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupPrincipale { get { return getVarD("SupPrincipale"); } set { setVar("SupPrincipale", value); } }
        [Category(catSuperfici), DisplayName("Superficie secondaria"), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupSecondaria { get { return getVarD("SupSecondaria"); } set { setVar("SupSecondaria", value); } }
        [Category(catSuperfici), DisplayName("Superficie di ornamento"), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupOrnamento { get { return getVarD("SupOrnamento"); } set { setVar("SupOrnamento", value); } }
        [Category(catSuperfici), DisplayName("Superficie di servizio"), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupServizio { get { return getVarD("SupServizio"); } set { setVar("SupServizio", value); } }
        [Category(catSuperfici), DisplayName("Superficie commerciale"), SdMAttribute(uSdM.mq, uSdM.ftsq)]
        public double SupComm { get { return getVarD("SupComm"); } set { setVar("SupComm", value); } }

        [Category(catStima)]
        public double Prezzo { get { return getVarD("Prezzo"); } set { setVar("Prezzo", value); } }
        [Category(catStima), DisplayName("Prezzo unitario"), Description("Prezzo al m² di superficie commerciale")]
        public double Pu { get { return getVarD("Pu"); } set { setVar("Pu", value); } }
    }
}
