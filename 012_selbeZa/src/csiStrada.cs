// A road of the road network (tipo and ambito of D.M. 5/11/2001, design speed range) and an element of its alignment.
using System.ComponentModel;

namespace selbeZa {
    /// <summary>
    /// A road keeps all of its data as named variables. Tipo and Ambito are free text, and Vmax and
    /// Vmin are numbers in km/h. The units appear only in the display names.
    /// </summary>
    public class csiStrada : csiObject {
        /// <summary>
        /// Unlike the other types here, the one-argument constructor calls base(component) without
        /// an index.
        /// </summary>
        public csiStrada(csiComponent component) : base(component) { }
        public csiStrada(csiComponent component,int index) : base(component,index) { }

        public override string objectName() { return "Strada"; }
        /// <summary>
        /// Roads use the literal type id 192.
        /// </summary>
        public override int csiType() { return 192; }

        [DisplayName("Nome"),Category("A) Generale")]
        public string Nome {
            get { return getVarS("Nome"); }
            set { setVar("Nome",value); }
        }
        /// <summary>
        /// The text is stored exactly as given. Nothing here checks that it is one of A to F.
        /// </summary>
        [DisplayName("Tipo (A-F)"),Category("A) Generale")]
        public string Tipo {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo",value); }
        }
        [DisplayName("Ambito (urbano/extraurbano)"),Category("A) Generale")]
        public string Ambito {
            get { return getVarS("Ambito"); }
            set { setVar("Ambito",value); }
        }
        /// <summary>
        /// Vmax and Vmin are stored independently, and the code relates them in no way.
        /// </summary>
        [DisplayName("Velocità di progetto massima [km/h]"),Category("B) Progetto")]
        public double Vmax {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax",value); }
        }
        [DisplayName("Velocità di progetto minima [km/h]"),Category("B) Progetto")]
        public double Vmin {
            get { return getVarD("Vmin"); }
            set { setVar("Vmin",value); }
        }
    }

    /// <summary>
    /// An alignment element is tied to its road only by text: Elemento holds the road's Nome.
    /// </summary>
    public class csiElementoTracciato : csiObject {
        public csiElementoTracciato(csiComponent component) : base(component) { }
        public csiElementoTracciato(csiComponent component,int index) : base(component,index) { }

        public override string objectName() { return "ElementoTracciato"; }
        /// <summary>
        /// Alignment elements use the literal type id 198.
        /// </summary>
        public override int csiType() { return 198; }

        [DisplayName("Strada"),Description("Nome della strada del tracciato"),Category("A) Generale")]
        public string Elemento {
            get { return getVarS("Elemento"); }
            set { setVar("Elemento",value); }
        }
        /// <summary>
        /// According to its display name, Tipo takes "rettifilo" or "curva circolare". The value is
        /// not validated.
        /// </summary>
        [DisplayName("Tipo (rettifilo/curva circolare)"),Category("A) Generale")]
        public string Tipo {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo",value); }
        }
        [DisplayName("Lunghezza [m]"),Category("B) Geometria")]
        public double Lunghezza {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza",value); }
        }
        /// <summary>
        /// Raggio is stored alongside Lunghezza. This class derives neither one from the other.
        /// </summary>
        [DisplayName("Raggio [m]"),Category("B) Geometria")]
        public double Raggio {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio",value); }
        }
    }
}
