/*
 * Represents an opening placed in a csiVano instead of on a wall. It is tied to that object
 * through Link, which is set either by add from the sender or, during interactive creation, by
 * onBeforeGraphCreate from the object shown in the target CAD view. The floor is reached through
 * that object's Piano. The opening's own X, Y, Z and rotZ locate it as a point, so moving follows
 * the point-object logic and plan views allow rotation. The 3D view is a blue box sized from the
 * typology's form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Linq;
using Newtonsoft.Json;

using edscomponent;
using edscomponentview;
using edsLibrary.Geometry;

namespace selbeZa
{
    public class csiAperturaVano : csiBuildingElement
    {
        public static double stepH = 20.0;
        public static double stepV = 20.0;
        public static double hDav = 100.0; //altezza davanzale
        public csiAperturaVano(csiComponent component) : base(component) { }
        public csiAperturaVano(csiComponent component, int index) : base(component, index) { }
        public csiAperturaVano(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override void setDefault()
        {
            // Same pattern as the wall opening: values are copied from the object returned for
            // this type, then the next free name is assigned.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override String objectName()
        {
            return "AperturaVano";
        }

        public override String objectListName()
        {
            return "ApertureVano";
        }

        public override int csiType()
        {
            return 638;
        }

        public override String[] getHideProperties()
        {
            List<String> listProp = new List<String>(base.getHideProperties());
            return listProp.ToArray();
        }
  
        public override String getTooltip(csiDrawMode mode)
        {
            String strTooltip = Nome + " " + Stile;
            return strTooltip;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIconsManager.icons.muro;
        }

        public override void copyFrom(csiObject csiObj)
        {
            // Copies Tipo in addition to the base fields; the cast requires csiObj to be a
            // csiAperturaVano.
            base.copyFrom(csiObj);
            csiAperturaVano d = (csiAperturaVano)csiObj;
            Tipo = d.Tipo;
        }

        public override Boolean isRotation(String viewtype)
        {
            // Only plan views report rotation as allowed.
            if (viewtype.Equals("pianta"))
                return true;
            return false;
        }

        public override String getNewObjectName()
        {
            return "Crea porta o finestra";
        }

        public override Boolean isInContainer(csiObject obj)
        {
            // Only objects of type 407 with at least three coordinate points qualify; the
            // opening's point getX(0), getY(0) is tested against that outline, scaled by 1.0 in
            // both directions.
            if (obj.csiType() == 407)
            {
                point3D[] coordsvano = obj.loadCoords(0);
                if (coordsvano != null && coordsvano.Length >= 3)
                    return geometry.isPointInArea(point2D.getList2D(coordsvano, 1.0, 1.0), getX(0), getY(0));
            }
            return false;
        }

        public static csiAperturaVano add(csiComponent component, csiObject sender, String tipo, double X, double Z, String Tipologia)
        {
            // Same creation sequence as the wall opening: null is returned when no object is
            // available, otherwise defaults come first, then Link from sender, the style fallback
            // to "AperturaVano", Tipo, X and Z, and registration.
            csiAperturaVano aperturaVano = (csiAperturaVano)component.getObject(638, 0);
            if (aperturaVano != null)
            {
                aperturaVano.createDataRow();
                aperturaVano.setDefault();

                aperturaVano.setVar("Link", sender.getLink());
                if (aperturaVano.Stile.Equals("") || aperturaVano.Stile.Equals("(non assegnato)"))
                    aperturaVano.setVarS("Stile", aperturaVano.objectName());
                aperturaVano.Tipo = tipo;
                aperturaVano.setVar("X", X);
                aperturaVano.setVar("Z", Z);
                component.addNewObject(aperturaVano);
            }
            return aperturaVano;
        }

        public override csiObject getObjVano()
        {
            // Resolves Link to the object it points at, which getObjPiano and getShape3D cast to
            // csiVano.
            return csiObjectLink.getCsiObject(component, Link);
        }

        public override csiObject getObjPiano()
        {
            // Looks up the type-400 object whose Nome equals the linked object's Piano, or returns
            // null when the link resolves to nothing.
            csiVano vano = (csiVano)getObjVano();
            if (vano != null)
                return component.getObject(400, "Nome", vano.Piano);
            return null;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // Returns null when the linked object is missing. The defaults are 0.8 by 2.1 with a
            // fixed depth of 0.1, and the typology's form overrides width and height. The box is
            // rotated only for a non-zero rotZ and moved to rif plus the opening's coordinates
            // only when rif is given; otherwise it stays at the origin.
            double rot = getRotZ(); //rot z

            csiVano vano = (csiVano)getObjVano();
            if (vano == null) return null;

            

            double lunghezza = 0.8;
            double altezza = 2.1;
            double spessore = 0.1;
            csiTipologia tipologia = getTipologia();
            if (tipologia != null && tipologia.Forma3D != null)
            {
                lunghezza = tipologia.Forma3D.getLarghezza(uSdM_L.m);
                altezza = tipologia.Forma3D.getAltezza(uSdM_L.m);
            }

            // Footprint of the box before rotation; rotateZ below turns it by rot.
            double dimx = lunghezza;
            double dimy = spessore;
            
            csiShape3D forma3d = new csiShape3D();
            forma3d.color = csiColor.blue;
            forma3d.makeBoxXY(dimx, dimy, altezza);
            if (rot != 0.0)
                forma3d.rotateZ(rot);
            if (rif != null)
                forma3d.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
            forma3d.setTooltip(getTooltip(mode));
            forma3d.setLink(csiType(), ID);
            return forma3d;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> listCommand = base.getCommands();
            if (Object.Equals(listCommand, null))
                listCommand = new Dictionary<string, csiActionCommand>();
            return listCommand;
        }

        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            String key = component.getCommandKey(getCommands(), action);            
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // The add command in mode 0 shows only Nome and Tipologia.
            if (ac.cmd == (int)commands.csiCMD.add)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia";
            }
            return ac;
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Links the new opening to the object drawn in the target view; it returns without
            // changes when there is no command object, no target, no CAD view or no drawn object.
            if (req.ac.csiObj != null)
            {
                if (req.ac.target != null)
                {
                    IEdsCADView v;
                    try
                    {
                        v = req.ac.target as IEdsCADView;
                    }
                    catch
                    {
                        return;
                    }
                    if (v == null)
                        return;
                    csiObject objectDraw = (csiObject)v.getObjectDraw();
                    if (objectDraw != null)
                        setVar("Link", objectDraw.getLink());
                }
            }
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // Moves by dx and dy using the shared point-object logic.
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Tipo
        {
            get { return getCheckString("Tipo", edsLibrary.Edifici.Edifici._ListofTipoAperturaVerticale[0]); }
            set { setVar("Tipo", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Unlike the wall opening, this reads the stored value and computes nothing.
            get { return getVarD("Superficie"); }
        }

        /// <summary>
        /// Only Tipo gets a fixed pick-list; other properties return null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(edsLibrary.Edifici.Edifici._ListofTipoAperturaVerticale);
                return null;
            }
        }
    }
}
