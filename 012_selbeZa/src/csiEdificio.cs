// The building (type 408): the parent of floors, levels and the structural elements of a building model.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiEdificio : csiObject
    {
        const string catGenerale = "A) Generale";

        /// <summary>
        /// Names of the floors (type 400) from the lowest, shared by the pick lists of walls, pillars, piles and slabs.
        /// </summary>
        public static string[] _ListofPiani = new string[0];

        public csiEdificio(csiComponent component) : base(component, 0) { }
        public csiEdificio(csiComponent component, int index) : base(component, index) { init(); }
        public csiEdificio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            checkPiani(component);
        }
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "E");
        }
        public override string objectName() { return "Edificio"; }
        public override string objectListName() { return "Edifici"; }
        public override int csiType() { return 408; }
        public override string getName() { return Nome; }

        public static csiEdificio add(csiComponent component, string Nome)
        {
            csiEdificio obj = (csiEdificio)component.getObject(408, 0);
            obj.createDataRow();
            obj.setDefault();
            if (!string.IsNullOrEmpty(Nome)) obj.Nome = Nome;
            component.addNewObject(obj);
            return obj;
        }

        public static void checkPiani(csiComponent component)
        {
            List<string> l = new List<string>();
            // the rows, not the floors: a floor's init looks up the building, whose init comes back here
            System.Data.DataTable t = component.getDataTable(400);
            string sort = csiPiano.getCampoQuotaRiferimento(component);
            foreach (System.Data.DataRow r in t.Select("", t.Columns.Contains(sort) ? sort : ""))
                l.Add(Convert.ToString(r["Nome"]));
            _ListofPiani = l.ToArray();
        }

        /// <summary>
        /// Height of the structure: from the lowest floor level to the top of the highest floor (0 without floors).
        /// </summary>
        public double getAltezzaStrutturale()
        {
            double zMin = double.MaxValue, zMax = double.MinValue;
            foreach (csiObject o in component.getObjects(400))
            {
                csiPiano p = (csiPiano)o;
                zMin = Math.Min(zMin, p.getQuotaInferiore());
                zMax = Math.Max(zMax, p.getQuotaSuperiore());
            }
            return zMax > zMin ? zMax - zMin : 0;
        }

        public void update()
        {
            checkPiani(component);
        }

        [Category(catGenerale), DisplayName("Nome")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Category(catGenerale), DisplayName("Quota piano campagna"), Description("Quota assoluta del piano campagna, a cui sono riferite le quote dei piani")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double QuotaPC { get { return getVarD("QuotaPC"); } set { setVar("QuotaPC", value); } }
    }
}
