/*
 * Models a column placed on a floor. The floor is referenced by name through Piano and looked up
 * as a parent object of type csiParent by its Nome. The floor supplies the height used for length
 * and volume, and the reference point used for placement. Shapes come from the tipologia and are
 * offset by the floor reference plus X and Y. The 2D shape is also rotated by rotZ. New columns
 * start as a copy of an existing column that is shifted by one unit, and graphical insertion runs
 * through action command 8 with the floor already filled in.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
namespace selbeZa
{
    public class csiPilastro : csiElement
    {
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Only the Piano property gets a dropdown, which lists the building's floors. Any
            /// other name gets null.
            /// </summary>
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                return null;
            }
        }
        public csiPilastro(csiComponent component) : base(component, 0) { }
        public csiPilastro(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiPilastro(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // copyFrom is given an existing column of the same type, and the name it sets is then
            // replaced by the next free name for that type.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        public override void init()
        {
            base.init();
            csiEdificio.checkPiani(component);
        }
        public override void copyFrom(csiObject csiObj)
        {
            // The argument must be a csiPilastro, because the cast throws for any other type. Each
            // column copied this way is placed one unit further along both X and Y than its
            // source, so it does not sit on top of it.
            csiPilastro wall = (csiPilastro)csiObj;
            Nome = ID.ToString();
            Piano = wall.Piano;

            X = wall.X + 1;
            Y = wall.Y + 1;
            setRotZ(wall.getRotZ());

            Tipologia = wall.Tipologia;
        }
        public override string objectName() { return "Pilastro"; }
        public override string objectListName() { return "Pilastri"; }
        public override int csiType() { return 402; }
        public override int csiParent() { return 400; }
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }

        #region PROPERTIES
        public const string catPosizione = "B) Posizione";
        [System.ComponentModel.Description("Piano")]
        [System.ComponentModel.Category(catPosizione)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        #endregion
        public string Piano
        {
            get
            {
                // When there is no floor list, or the list is empty, Piano reads as an empty
                // string. Otherwise the first floor is the default that is passed to
                // getCheckString.
                if (csiEdificio._ListofPiani == null || csiEdificio._ListofPiani.Length == 0) return "";
                return getCheckString("Piano", csiEdificio._ListofPiani[0]);
            }
            set { setVar("Piano", value); }
        }

        #region DRAWING AND COMMANDS
        public override string getBlockRef(int drawnum)
        {
            return component.getBlocksPath() + "PilastroR.dwg";
        }

        public override int getIcon(int mode)
        {
            if (mode == 1)
                return 509;
            return 527;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Pilastro " + Nome;
        }

        public csiPiano getPiano()
        {
            // This returns whatever the component gives for a floor with this name. getRif,
            // getVolume and getLunghezza use the result directly, so they assume that floor
            // exists.
            return (csiPiano)component.getObject(csiParent(), "Nome", Piano);
        }
        public override csiRifInfo getRif()
        {
            return getPiano().getChildRif();
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        { 
            // A duplicate name is rejected only when inserting. An empty name is rejected in every
            // mode.
            if ((mode == csiObject.checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                return csiCheck.getFalse("Nome già utilizzato");

            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        public override double getVolume()
        {
            // Volume is floor height × section lunghezza × section larghezza. Example: 3 m × 0.3 m
            // × 0.4 m = 0.36.
            return getPiano().h * getTipologia().Forma2D.getLunghezza(uSdM_L.m) * getTipologia().Forma2D.getLarghezza(uSdM_L.m);
        }

        public override double getLunghezza(int drawmode)
        {
            return getPiano().h;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tip = getTipologia();
            if (object.Equals(tip, null)) return null;
            csiShape2D shp = tip.getShape2D(mode, null);
            shp.setTooltip(getTooltip(mode));
            shp.setLink(csiType(), ID);
            // Translation is applied before rotation, and rotZ is converted through getAlfaTXT.
            // Without a rif, the shape keeps the tipologia's own position.
            if (!object.Equals(rif, null)) shp.translate(rif.x + X, rif.y + Y);
            if (getRotZ() != 0) shp.rotate(component.getAlfaTXT(getRotZ()));
            return shp;
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiPiano piano = getPiano();
            csiTipologia tip = getTipologia();
            if (object.Equals(tip, null)) return null;
            double h = piano.h;

            // Unlike the 2D shape, the 3D shape is translated by X, Y and Z but not rotated.
            csiShape3D shp = tip.getShape3D(mode, null);
            shp.setTooltip(getTooltip(mode));
            shp.setLink(csiType(), ID);
            if (!object.Equals(rif, null)) shp.translate(rif.x + X, rif.y + Y, rif.z + Z);
            return shp;
        }
        public override void draw(csiDrawMode mode)
        {
            // Placement uses the view's current drawing object, not this column's own floor. Draw
            // modes other than 0 and 1 draw nothing, though the layer is still switched and
            // restored.
            csiObject Piano = component.getDrawObject(mode.view);
                mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
                string oldLayer = mode.view.changeLayer(objectName());

                if (mode.drawmode == 0)
                {
                    csiRifInfo rif = getRif(Piano);

                    csiShape2D shp = getShape2D(mode, rif);
                    if (!object.Equals(shp, null)) shp.draw(mode.cadView());
                }
                else if (mode.drawmode == 1)
                {
                    csiShape3D shp = getShape3D(mode, getRif(Piano));
                    if (!object.Equals(shp, null)) shp.drawSolid(mode.cadView());
                }
                mode.view.changeLayer(oldLayer);
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // When no parent is given, the view's drawing object is used as the parent, and its
            // Nome becomes the new column's Piano.
            if (object.Equals(req.objParent, null)) req.objParent = component.getDrawObject(req.view as IEdsCADView);

            //execute csiAction cmd per settare dati
            csiActionCommand cc = new csiActionCommand();
            cc.cmd = 8;
            cc.target = req.view;
            // The type's object at index 0 serves as the template. It gets a fresh data row and
            // defaults before Piano is set, so setDefault's copy and naming run first.
            cc.csiObj = component.getObject(csiType(), 0);
            cc.csiObj.createDataRow();
            cc.csiObj.setDefault();
            cc.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            cc.ot_type = csiType();
            cc.component = component;
            // The method returns false when switchCommand gives back an object, and true when it
            // returns null.
            if (!object.Equals(component.switchCommand(req.view, cc), null)) return false;
            return true;
        }
        #endregion

    }
}
