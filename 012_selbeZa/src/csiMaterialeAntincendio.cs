/*
 * Describes one combustible material in a fire compartment. These are the type-3324 records that
 * csiCompartimentoAntincendio sums in its fire-load calculation through getMassa (Qta) and getPCI
 * (PCI). In the "impcalc" context, init links a new material to the compartment fetched as type
 * 3320 index 1, and getHideProperties hides Compartimento so that link isn't edited by hand.
 * Picking a Descrizione through find copies the calorific value and its unit from a library type.
 * ExecuteAction gives the base class the first chance at every action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace selbeZa {
    public class csiMaterialeAntincendio : csiObject {
        private const string catGenerale = "A) Generale";

        public csiMaterialeAntincendio(csiComponent component)
            : base(component, 0)
        {
        }

        public csiMaterialeAntincendio(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiMaterialeAntincendio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// The getObject result is cast straight to csiCompartimentoAntincendio, and when nothing
        /// comes back Compartimento keeps its old value. Copying the compartment's Nome is what
        /// makes the material match that compartment's filter in calculateAnalitico2007.
        /// </summary>
        public override void init()
        {
            if (getExt().Equals("impcalc")) {
                csiCompartimentoAntincendio cmp =(csiCompartimentoAntincendio) component.getObject(3320,1);
                if (cmp!=null) Compartimento = cmp.Nome;
            }
        }
        public override string objectName()
        {
            return "MaterialeAntincendio";
        }
        public override int csiType() { return 3324; }
        public override string primaryKey()
        {
            return "Nome";
        }
        public override string getPropKeyName()
        {
            return "Nome";
        }
        /// <summary>
        /// No checks: any name, empty or repeated, is accepted.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only Descrizione has a lookup: a selector over component.cmpTipiBase (list 262)
            // limited to the fire-material category. Every other variable returns the typed value.
            if (varname.Equals("Descrizione")) {
                string filter = "Categoria='Materiali.antincendio'";
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", 262, filter);
                // Cancelling, or picking a type whose Nome is empty, keeps the typed value and
                // leaves Udm and PCI as they were.
                if (t!=null && !t.Nome.Equals("")) {
                    // The first positive parameter among Hi1 to Hi4 sets both the unit and PCI:
                    // with Hi1 = 0 and Hi2 = 30 the material gets "MJ/mc" and PCI 30. If none is
                    // positive, Udm and PCI stay unchanged but the description is still replaced.
                    double hi1 = t.getParameter("Hi1"); double hi2 = t.getParameter("Hi2"); double hi3 = t.getParameter("Hi3"); double hi4 = t.getParameter("Hi4");
                    if (hi1>0) { Udm = "MJ/kg"; PCI = hi1; }
                    else if (hi2>0) { Udm = "MJ/mc"; PCI = hi2; }
                    else if (hi3>0) { Udm = "MJ/mq"; PCI = hi3; }
                    else if (hi4 > 0) { Udm = "MJ/pezzo"; PCI = hi4; }
                    return t.Descrizione;
                }
                else return value;
            } else return value;
        }
        public override int getIcon(int mode)
        {
            return 1338;
        }
        /// <summary>
        /// Hides Compartimento in the "impcalc" context, where init fills it in; in any other
        /// context the base list is returned unchanged.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hprops = new List<string>(base.getHideProperties());
            if (getExt().Equals("impcalc")) hprops.Add("Compartimento");
            return hprops.ToArray();
        }    
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> coll = base.getCommands();
            return coll;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is accepted only if the base class returns false; every other action left
            // over reports unhandled.
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
            string key = component.getCommandKey(getCommands(), action);
            if (action == 99) {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// calculateAnalitico2007 multiplies getMassa by getPCI for each material, and isLegno,
        /// which here always returns false, decides whether its 0.8 factor applies.
        /// </summary>
        public double getMassa() { return Qta; }
        public double getPCI() { return PCI; }
        public  bool isLegno() { return false; }
        // proprietà
        [Description("Compartimento")]
        [Category(catGenerale)]
        public string Compartimento
        {
            get { return getVarS("Compartimento"); }
            set { setVar("Compartimento", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        public static string[] _ListofTipo = new string[]{"Solido","Liquido","Gas","Legno"};
        /// <summary>
        /// Drop-down for Tipo only: exclusive values limit it to the four entries, and any other
        /// property name gets null.
        /// </summary>
        private class objStringConverter :
            StringConverter
        {
            public override bool GetStandardValuesSupported(
               ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(
               ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(
               ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiMaterialeAntincendio._ListofTipo);
                else
                    return null;
            }
        }

        [DisplayName("Tipo"), Description("Tipo materiale"), Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // getCheckString receives "Solido", the first entry, as its fallback.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }      

        [DisplayName("Unità di misura")]
        [Description("Unità di misura")]
        [Category(catGenerale)]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }
        [SdMAttribute(uSdM.MJ_mq, uSdM.MJ_mq)]
        [DisplayName("P.C.I.")]
        [Description("P.C.I.")]
        [Category(catGenerale)]
        public double PCI
        {
            get { return getVarD("PCI"); }
            set { setVar("PCI", value); }
        }
        
        [DisplayName("Quantità")]
        [Description("Quantità presente nel compartimento")]
        [Category(catGenerale)]
        public double Qta
        {
            get { return getVarD("Qta"); }
            set { setVar("Qta", value); }
        }
        /// <summary>
        /// A separately stored value; the compartment calculation works from Qta and PCI and does
        /// not read it.
        /// </summary>
        [SdMAttribute(uSdM.MJ, uSdM.MJ)]
        [DisplayName("Carico di incendio")]
        [Description("Carico di incendio")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qf
        {
            get { return getVarD("Qf"); }
            set { setVar("Qf", value); }
        }
        
        /// <summary>
        /// Kept per material; it does not enter the compartment's fire-load sum.
        /// </summary>
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Intercettabile")]
        [Description("Determina se il materiale è intercettabile")]
        [Category(catGenerale)]
        public bool Intercettabile
        {
            get { return getVarB("Intercettabile"); }
            set { setVar("Intercettabile", value); }
        }
    }
}
