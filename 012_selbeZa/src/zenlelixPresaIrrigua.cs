using System;
using System.Collections.Generic;
using System.ComponentModel;
using edsLibrary.SO.CAD;
using edsLibrary.Math;
using edsLibrary.Geometry;

namespace selbeZa
{    
	public class zenlelixPresaIrrigua : zenlelixBuildingElement
	{
        /// <summary>
        /// Leaves territorio null; only init fills it, and both getRif overloads need it.
        /// </summary>
        public zenlelixPresaIrrigua(zenlelixComponent component) : base(component) { }
        public zenlelixPresaIrrigua(zenlelixComponent component, int index): base(component, index) { init(); }
		public zenlelixPresaIrrigua(zenlelixComponent component,int index,bool bInit) : base(component,index)
		{
			if (bInit) this.init();
		}

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(this.zenlelixType(), "");
        }

        zenlelixTerritorio territorio = null;

		#region zenlelixObject
        public override void init()
        {
            base.init();
            // Footprint object 1 supplies the placement references returned by getRif.
            territorio = (zenlelixTerritorio)component.getObject((int)ObjectTypes.Building_footprint, 1);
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

        public override int zenlelixType()
        {
            return (int)ObjectTypes.PresaIrrigua;
        }
        /// <summary>
        /// indice per tabella zenlelixParent
        /// </summary>
        /// <returns></returns>
		public override int zenlelixParent()
		{
            // Outlets are children of building footprints.
            return (int)ObjectTypes.Building_footprint; /* zenlelixImpronteFabricati */
		}

        public override string[] zenlelixParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 465;
        }

        public override string getTooltip(zenlelixDrawMode mode)
		{
			string str = "Presa "+Nome;
			return str;
		}

        public override string[] getHideProperties()
        {
            List<string> ls = new List<string>();
            ls.AddRange(base.getHideProperties());
            ls.AddRange(new string[] { "Coordinate", "Piano" });
            return ls.ToArray();
        }
        #endregion

        #region zenlelixGraph
        /// <summary>
        /// Outlets are never rotated.
        /// </summary>
        public override double getRotZ()
        {
            return 0;
        }
        public override zenlelixRifInfo getRif()
        {
            // Dereferences territorio, so init must have run and found footprint object 1.
            return territorio.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x,double y)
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

        public override void onBeforeGraphCreate(zenlelixNewObjectRequest req)
        {
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
            // The base may return null; an empty dictionary keeps callers from receiving null.
            if (Object.Equals(cmds, null))
                cmds = new Dictionary<string, zenlelixActionCommand>();

         return cmds;
		}
        #endregion

	}
}
