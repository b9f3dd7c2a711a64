/*
 * Keeps hierarchical code items in order. Setting a non-empty Codice, inserting an item, or a
 * cmResult action naming "Codice" re-sorts every item of the same type and renumbers their Pos
 * from 1. The first two cases also refresh grouping data through csiWp. An item's depth is the
 * number of dots in its code. Subclasses supply the position variable name and per-level data
 * through the virtual hooks, which return empty results here.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class csiCodeTaxonomyItem : csiTaxonomyItem, IEdsTreeObject
    {
        // costruttore predefinito
        public csiCodeTaxonomyItem(csiComponent component) : base(component, 0) { }
        
        // Costruttore
        public csiCodeTaxonomyItem(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCodeTaxonomyItem(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Fetches every object of the given type, casts each one to this class and orders them
        /// with SortCodeTaxonomyItem. It then writes Pos 1, 2, 3… in that order. A null result from
        /// getObjects leaves all positions untouched.
        /// </summary>
        public static void sort(csiComponent component, int ot_type)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (Object.Equals(objs, null)) return;
            List<csiCodeTaxonomyItem> list = new List<csiCodeTaxonomyItem>();
            foreach (csiObject item in objs) list.Add((csiCodeTaxonomyItem)item);
            list.Sort(new SortCodeTaxonomyItem());
            csiObject[] objs1 = list.ToArray();
            int pos = 1;
            foreach (csiObject item in objs1) item.Pos = pos++;
        }

        // Indica la profondità del codice
        public override int getLevel(string code)
        {
            // Depth is the number of dots: "01.02.03" splits into three parts and gives level 2,
            // while a code with no dot gives 0.
            string[] codes = code.Split('.');
            if (codes != null && codes.Length != 0) return codes.Length - 1;
            return 0;
        }

        // Evento: alla variazione della proprietà Codice
        public void OnChangeCodice()
        {
            sort(component, csiType());
            csiWp.updateRaggruppamenti(component, csiType());
        }

        // Evento associato alla insert di un nuovo CodeTaxonomyItem
        public override void onAfterInsert(string mode)
        {
            // Runs the same two steps as OnChangeCodice, so a new item takes its place in the
            // order as soon as it is inserted.
            sort(component, csiType());
            csiWp.updateRaggruppamenti(component, csiType());
        }
        
        public virtual String[] getVarsLevel() { return null; }
        
        public virtual String getVarPos() { return ""; }

        public virtual int[] getIconsLevel() { return null; }
        
        // Rinumera le posizioni
        public void reOrder(int pos)
        {
            // Writes into the variable named by getVarPos, so a subclass must override it. This
            // item gets pos, and the others, in array order, get a running counter that skips pos.
            // Example with items A, B, C, where this is B and pos is 1: A gets 2, B gets 1 and C
            // gets 3.
            String sname = getVarPos();
            csiObject[] objs = component.getObjects(csiType());
            if (!Object.Equals(objs, null))
            {
                int i = 1;
                for (int j = 1; j <= objs.Length; j++)
                {
                    if (i == pos) i++;
                    if (objs[j - 1].ID == ID) objs[j - 1].setVar(sname, pos);
                    else objs[j - 1].setVar(sname, i++);
                }
            }
        }

        // ExecuteAction: riordina alla variazione del Codice
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Only a cmResult for "Codice" is handled; every other action returns false without
            // reaching the base class.
            if (action == (int)reservedCommands.cmResult)
            {
                if (param3.Equals("Codice"))
                {
                    sort(component, csiType());
                    return true;
                }
            }
            return false;
        }

        // Il codice è il parametro principale del CodeTaxonomyItem
        [Description("Codice")]
        [Category("A) Generale")]
        [Position(1,1)]
        public String Codice
        {
            get
            {
                String value = getVarS("Codice");
                return value;
            }
            set
            {
                setVar("Codice", value);
                // An empty code is stored but does not trigger the re-sort or the grouping
                // refresh.
                if (!value.Equals(""))
                    OnChangeCodice();
            }
        }

        // Raggruppamento
        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Indica se è un raggruppamento")]
        [Category("A) Generale")]
        [Position(-1, 2)]
        public bool Raggruppamento
        {
            get
            {
                return getVarB("Raggruppamento");
            }
            set
            {
                setVar("Raggruppamento", value);
            }
        }
    }
}
