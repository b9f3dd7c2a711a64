// A tabulated curve (pump, volume, efficiency...): its x;y points as text in "Curva".
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCurveTab : csiObject
    {
        public csiCurveTab(csiComponent component) : base(component, 0) { }

        public csiCurveTab(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CurveTab"; }

        public override int csiType() { return 267; }

        [Description("Nome della curva"), Category("A) Generali")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Tipo di curva"), Category("A) Generali")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        /// <summary>
        /// Curva is hidden from the property grid. Each get parses the stored text into a new
        /// collection, so changing the returned collection has no effect until it is assigned back.
        /// </summary>
        [Browsable(false)]
        public CurveTabCollection Curva
        {
            get { return new CurveTabCollection(getVarS("Curva"), ';'); }
            // The setter stores the points back as text, with ';' as the separator.
            set { setVar("Curva", value.ToString(';')); }
        }

        /// <summary>One table object per curve of the network file, its points in file order.</summary>
        public static void fill(csiComponent component, List<EPANET.Curve> curves)
        {
            foreach (EPANET.Curve c in curves)
            {
                // The row is created and setDefault runs before Nome and Curva are written, so the
                // curve's own values replace the defaults. addNewObject then adds the finished
                // object to the component.
                csiCurveTab t = (csiCurveTab)component.getObject(267, 0);
                t.createDataRow();
                t.setDefault();
                t.Nome = c.ID;
                CurveTabCollection p = new CurveTabCollection("", ';');
                // Points pair X[i] with Y[i] by index. The loop runs over X's count, so Y needs at
                // least as many entries. For example, X {0, 10} and Y {50, 40} give the points
                // (0;50) and (10;40).
                for (int i = 0; i < c.X.Count; i++) p.Add(new CurveTabCollection.Point { value1 = c.X[i], value2 = c.Y[i] });
                t.Curva = p;
                component.addNewObject(t);
            }
        }
    }
}
