// Simulation playback: the simulation period object (177), the .simul2 records (header and value records) and the record object (178).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;

namespace selbeZa
{
    public class csiSimulazione : csiObject
    {
        public const int FORMAT_MOTISYS2 = 2;
        const string catGenerale = "A) Generale";

        public csiSimulazione(csiComponent component) : base(component, 0) { }

        public csiSimulazione(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Simulazione"; }

        public override int csiType() { return csiType_Irrigo.csiSimulazione; }

        [CategoryAttribute(catGenerale), Json(true)]
        public DateTime DataInizio { get { return getVarDateTime("DataInizio"); } set { setVar("DataInizio", value); } }

        [CategoryAttribute(catGenerale), Description("Ora di inizio (h:mm)"), Json(true)]
        public string OraInizio { get { return getVarS("OraInizio"); } set { setVar("OraInizio", value); } }

        [CategoryAttribute(catGenerale), Json(true)]
        public DateTime DataFine { get { return getVarDateTime("DataFine"); } set { setVar("DataFine", value); } }

        [CategoryAttribute(catGenerale), Description("Ora di fine (h:mm)"), Json(true)]
        public string OraFine { get { return getVarS("OraFine"); } set { setVar("OraFine", value); } }

        [CategoryAttribute(catGenerale), Description("Passo (h:mm)"), Json(true)]
        public string Passo { get { return getVarS("Passo"); } set { setVar("Passo", value); } }

        /// <summary>The instant being shown.</summary>
        [CategoryAttribute(catGenerale)]
        public DateTime DataCorrente { get { return getVarDateTime("DataCorrente"); } set { setVar("DataCorrente", value); } }

        /// <summary>The simulation object of the model: today from oraInizio to oraFine, with that step.</summary>
        public static csiSimulazione add(csiComponent component, string oraInizio, string oraFine, string passo)
        {
            csiSimulazione s = new csiSimulazione(component);
            s.createDataRow();
            s.DataInizio = DateTime.Today;
            s.DataFine = DateTime.Today;
            s.OraInizio = oraInizio;
            s.OraFine = oraFine;
            s.Passo = passo;
            s.DataCorrente = DateTime.Today;
            component.addNewObject(s);
            return s;
        }
    }

    /// <summary>The head of a .simul2 file: the number of values, then the format (or version), the periods and the object counts, as 16-bit values.</summary>
    public class HeaderSimulRec
    {
        int nGruppi;

        /// <summary>nGruppi: how many object counts follow the format and the periods.</summary>
        public void init(int nGruppi) { this.nGruppi = nGruppi; }

        public void write(BinaryWriter bw, params short[] values)
        {
            if (values.Length != nGruppi + 2) throw new ArgumentException("HeaderSimulRec: " + (nGruppi + 2) + " valori attesi");
            bw.Write((short)values.Length);
            foreach (short v in values) bw.Write(v);
        }

        public static short[] read(BinaryReader br)
        {
            short[] v = new short[br.ReadInt16()];
            for (int i = 0; i < v.Length; i++) v[i] = br.ReadInt16();
            return v;
        }
    }

    /// <summary>One value of a .simul2 file: the instant ("dd/MM/yyyy-HH:mm:ss"), the object's name, the variable and its value.</summary>
    public class SimulRec
    {
        public const string FORMATO_TEMPO = "dd/MM/yyyy-HH:mm:ss";

        public string tempo, oggetto, variabile, valore;

        public void write(BinaryWriter bw, string tempo, string oggetto, string variabile, string valore)
        {
            bw.Write(tempo);
            bw.Write(oggetto);
            bw.Write(variabile);
            bw.Write(valore);
        }

        public static SimulRec read(BinaryReader br)
        {
            return new SimulRec { tempo = br.ReadString(), oggetto = br.ReadString(), variabile = br.ReadString(), valore = br.ReadString() };
        }
    }

    /// <summary>The recorded simulation values, one row each (Tempo, Oggetto, Variabile, Valore).</summary>
    public class csiSimulRec : csiObject
    {
        public csiSimulRec(csiComponent component) : base(component, 0) { }

        public csiSimulRec(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "SimulRec"; }

        public override int csiType() { return csiType_Irrigo.csiSimulRec; }

        public DateTime Tempo { get { return getVarDateTime("Tempo"); } set { setVar("Tempo", value); } }

        public string Oggetto { get { return getVarS("Oggetto"); } set { setVar("Oggetto", value); } }

        public string Variabile { get { return getVarS("Variabile"); } set { setVar("Variabile", value); } }

        public string Valore { get { return getVarS("Valore"); } set { setVar("Valore", value); } }

        public bool loadExternalDataBin(string filename) { return loadExternalDataBin(filename, 0); }

        /// <summary>Adds a record object for every value of the .simul2 file (mode is the caller's file kind: the layout is the same).</summary>
        public bool loadExternalDataBin(string filename, int mode)
        {
            if (!File.Exists(filename)) return false;
            using (BinaryReader br = new BinaryReader(File.OpenRead(filename)))
            {
                HeaderSimulRec.read(br);
                while (br.BaseStream.Position < br.BaseStream.Length)
                {
                    SimulRec r = SimulRec.read(br);
                    csiSimulRec o = new csiSimulRec(component);
                    o.createDataRow();
                    o.Tempo = DateTime.ParseExact(r.tempo, SimulRec.FORMATO_TEMPO, CultureInfo.InvariantCulture);
                    o.Oggetto = r.oggetto;
                    o.Variabile = r.variabile;
                    o.Valore = r.valore;
                    component.addNewObject(o);
                }
            }
            return true;
        }
    }
}
