/*
 * Models an irrigation intake point that hangs under the building footprint object at index 1,
 * whose child reference frame positions it. Each intake holds a piezometric head H and a delivery
 * flow Q, and takes the next free name when defaults are set. csiCondottaIrrigua accepts this type
 * as a pipe origin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using edsLibrary.SO.CAD;
using edsLibrary.Math;
using edsLibrary.Geometry;

namespace selbeZa
{    
	public class csiPresaIrrigua : csiBuildingElement
	{
        public csiPresaIrrigua(csiComponent component) : base(component) { }
        public csiPresaIrrigua(csiComponent component, int index): base(component, index) { init(); }
		public csiPresaIrrigua(csiComponent component,int index,bool bInit) : base(component,index)
		{
			if (bInit) this.init();
		}

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(this.csiType(), "");
        }

        /// <summary>
        /// Set in init and read by both getRif overloads, so init must run before either is used.
        /// </summary>
        csiTerritorio territorio = null;

		#region csiObject
        public override void init()
        {
            base.init();
            // The footprint object at index 1 is cast to csiTerritorio and kept as the parent
            // frame.
            territorio = (csiTerritorio)component.getObject((int)ObjectTypes.Building_footprint, 1);
            this.updateLink();
        }

        public override string objectName()
        {
            return "PresaIrrigua";
        }
        public override string objectListName()
        {
            return "PreseIrrigue";
        }

        public override int csiType()
        {
            return (int)ObjectTypes.PresaIrrigua;
        }
        /// <summary>
        /// indice per tabella csiParent
        /// </summary>
        /// <returns></returns>
		public override int csiParent()
		{
            // Matches the parent lookup in init, which also uses the Building_footprint type.
            return (int)ObjectTypes.Building_footprint; /* csiImpronteFabricati */
		}

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 465;
        }

        public override string getTooltip(csiDrawMode mode)
		{
			string str = "Presa "+Nome;
			return str;
		}

        public override string[] getHideProperties()
        {
            List<string> ls = new List<string>();
            ls.AddRange(base.getHideProperties());
            // Coordinate and Piano are hidden in addition to the base list.
            ls.AddRange(new string[] { "Coordinate", "Piano" });
            return ls.ToArray();
        }
        #endregion

        #region csiGraph
        public override double getRotZ()
        {
            // Intakes are never rotated.
            return 0;
        }
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x,double y)
        {
            return territorio.getChildRif(x,y);
        }

        public override string getNewObjectName() { return "Crea presa"; }
		#endregion

		#region Proprietà nel viewer

        #region Variabili

        [FilterColor(true)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m,uSdM.ft)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        [FilterColor(true)]
        [Description("Portata di erogazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.litri_min, uSdM.litri_min)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        #endregion

        /// <summary>
        /// Left empty, so nothing runs here before the graphic object is created.
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // Guarantees a non-null dictionary, so callers can add or look up commands without a
            // null check.
            if (Object.Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();

         return cmds;
		}
        #endregion

	}
}
