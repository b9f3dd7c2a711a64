/*
 * Defines a section object of type 908: a group that also carries a base point (X, Y) and a second
 * end point (X2, Y2), stored relative to the component's reference origin. setLocation converts
 * absolute coordinates into these relative ones. rotZ derives the direction between the two
 * points, and newGraphObject starts creation by sending a command to the component.
 */
using edsLibrary.utilityGrd;
using System;

namespace selbeZa
{
    public class csiSection : csiGroup
    {
        public csiSection(csiComponent component) : base(component, 0)
        {}
        public csiSection(csiComponent component, int index) : base(component, index)
        {}
        /// <summary>
        /// init runs once, in the base constructor that receives bInit.
        /// </summary>
        public csiSection(csiComponent component, int index, bool bInit) : base(component, index, bInit)
        {
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return ("Sezione");
        }
        public override string objectListName()
        {
            return ("Sezioni");
        }
        public override int csiType()
        {
            return (908);
        }
        /// <summary>
        /// Subtracts the reference offset from getRif from both points, so the stored values are
        /// relative; for example with rif.x = 100 and X1 = 105, X becomes 5. The Z arguments are
        /// not stored. The four writes sit between syncronize(false) and syncronize(true), and the
        /// method returns true in every case.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            csiRifInfo rif = getRif();
            syncronize(false);
            X = X1 - rif.x;
            Y = Y1 - rif.y;
            this.X2 = X2 - rif.x ;
            this.Y2 = Y2 - rif.y ;
            syncronize(true);
            return (true);
        }
        /// <summary>
        /// Prepares a defaulted object of this type, with its data row, and wraps it in command 38
        /// aimed at the requesting view. switchCommand's result decides the return: a null result
        /// gives true, anything else gives false.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand csiAct = new csiActionCommand();
            csiAct.cmd = 38;
            csiAct.target = req.view;
            // csiType() is virtual, so a subclass fetches an object of its own type here.
            csiAct.csiObj = component.getObject(csiType(), 0);
            csiAct.csiObj.createDataRow();
            csiAct.csiObj.setDefault();
            csiAct.ot_type = csiType();
            csiAct.component = component;
            if (!object.Equals(component.switchCommand(req.view, csiAct), null)) return (false);
            return (true);
        }

        //====================================================================================================================
        //  Proprietà
        //
        //                                                                               Ultima revisione        Stato
        //====================================================================================================================
        [edsLibrary.Attributes.SdMAttribute(uSdM.m, uSdM.ft)]
        [edsLibrary.Attributes.DecimalAttribute(2)]
        [System.ComponentModel.Description("Coordinata relativa X del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            // Stored under key X; setLocation writes it already made relative to the reference
            // origin.
            get { return (getVarD("X")); }
            set
            {
                setVar("X", value);
            }
        }
        [edsLibrary.Attributes.SdMAttribute(uSdM.m, uSdM.ft)]
        [edsLibrary.Attributes.DecimalAttribute(2)]
        [System.ComponentModel.Description("Coordinata relativa Y del punto base")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return (getVarD("Y")); }
            set
            {
                setVar("Y", value);
            }
        }
        [edsLibrary.Attributes.SdMAttribute(uSdM.m, uSdM.ft)]
        [edsLibrary.Attributes.DecimalAttribute(2)]
        [System.ComponentModel.Description("Coordinata relativa X del secondo estremo")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X2
        {
            get { return (getVarD("X2")); }
            set
            {
                setVar("X2", value);
            }
        }
        [edsLibrary.Attributes.SdMAttribute(uSdM.m, uSdM.ft)]
        [edsLibrary.Attributes.DecimalAttribute(2)]
        [System.ComponentModel.Description("Coordinata relativa Y del secondo estremo")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y2
        {
            get { return (getVarD("Y2")); }
            set
            {
                setVar("Y2", value);
            }
        }
        /// <summary>
        /// Read-only angle of the segment from the base point to the second end, in degrees
        /// counterclockwise from the X axis. Atan2 keeps it between -180 and 180: X=0, Y=0, X2=0,
        /// Y2=5 gives 90, and X2=-5, Y2=0 gives 180. Coincident points give 0.
        /// </summary>
        [System.ComponentModel.Description("Rotazione Z-Z del punto base (positivo se antiorario)")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [edsLibrary.Attributes.Range("[-360;360]")]
        [Position(0, -1)]
        public double rotZ
        {
            get { return (Math.Atan2(Y2 - Y, X2 - X) * 180 / Math.PI); }
        }

    }
}
