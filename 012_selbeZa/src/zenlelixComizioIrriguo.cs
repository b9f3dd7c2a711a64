/*
 * Models an irrigation command area drawn as a closed area on plan or map views. All geometry work
 * is delegated to csiRappresentazioneArea, using the coordinate set from loadCoords(0):
 * placement, creation from polylines, area, perimeter, 2D shape, drawing and vertex moves.
 * Placement references come from the territory object fetched in init. The "Calcola" command runs
 * the component's calculateComizioIrriguo through CalculateProcess. recalc derives the minimum
 * flow Qmin from Fabbisogno, Superficie, Turno and Efficienza. When this object is the view's draw
 * object, the areas and functions tagged with its Descrizione are drawn with it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa {
	public class csiComizioIrriguo : csiAnnotation, ICsiPolyline
    {
        public const String catFabbisogno = "F) Fabbisogno";

        public static String[] _ListofRecapiti = null;
        public static String[] _ListofProfiloConsumi = null;

        public static bool bUpdateAut = true;

        // *** Oggetto di riferimento ***
        private csiTerritorio territorio = null;

        // Costruttore
        public csiComizioIrriguo(csiComponent component) : base(component, 0) { }
        public csiComizioIrriguo(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiComizioIrriguo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        // Prepara i valori di defalut
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // Nome and Stile are assigned after copyFrom, so the copied values cannot replace the
            // fresh name from getNextName with prefix "S" or the fixed style.
            Nome = component.getNextName(csiType(), "S");
            Stile = "ComizioIrriguo";
        }

        // Inizializza le variabil di comodo
        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getTerritorio();
        }

        // Nome di come sarà trattato l'Object all'interno del CSMart
        public override String objectName()
        {
            return "ComizioIrriguo";
        }
        public override String objectListName()
        {
            return "ComiziIrrigui";
        }

        // Tipologia dell'Object
        public override Int32 csiType()
        {
            return (int)selbeZaType.csiComizioIrriguo;
        }

        // Questo obbligo a far nascere l'Object all'interno del proprio Parent
        public override Int32 csiParent()
        {
            return (int)selbeZaType.csiInfrastruttura;
        }
        public override String[] csiParentRelation()
        {
            return new String[] { "$ID", "1" };
        }

        // Icona associata all'Object
        public override Int32 getIcon(int mode)
        {
            return 1206;
        }

        // rif
        public override csiRifInfo getRif()
        {
            // Uses territorio, which only init sets. Objects built with the one-argument
            // constructor or with bInit false need init before getRif is called.
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        // Valuta dove l'Object può essere inserito
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        // Tipo di geometria accetta
        public override String getGeometryType(string viewtype)
        {
            // Only the "pianta" and "mappa" views treat this object as an area; any other view
            // gets an empty geometry type.
            if (viewtype.Equals("pianta") || viewtype.Equals("mappa"))  return "areale";
            return "";
        }

        // Etichette
        public override bool HasEtichette()
        {
            return true;
        }

        // Aggiungi obj
        public override String[] getNewObjectList(int drawmode)
        {
            // The polyline-creation entry is offered only in resume draw mode; other modes get
            // null.
            if (drawmode == (int)csiDrawModeObjectList.modeDrawResume)
                return new String[] { "Crea da polilinee" };

            return null;
        }

        // Proprietà da non visualizzare nella finestra proprietà
        public override String[] getHideProperties()
        {
            List<String> list = new List<String>(base.getHideProperties());
            // Adds these names to whatever the base hides, so point placement, rotation, cost and
            // similar fields do not appear for an area.
            list.AddRange(new String[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z", "Piano","rotZ"});
            return list.ToArray();
        }

        // ToolTip dell'Object
        public override String getTooltip(csiDrawMode drawmode)
        {
            // The area is divided by 10000, the same scale the Superficie property uses for
            // hectares. For example, 25000 becomes 2.5, and "0.##" keeps at most two decimals, so
            // the text reads "Name (S=2.5 ha)".
            double S = getSuperficie() / 10000.0;
            
            String testo = this.Nome + " (S=" + S.ToString("0.##") + " ha)";
            return testo;
        }

        // Copy parametri
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom((csiObject)csiObj);
            // The cast throws InvalidCastException for a source of another type, but only after
            // the base copy has already run.
            csiComizioIrriguo obj = (csiComizioIrriguo)((csiObject)csiObj);
            
        }

        // Ricalcolo par
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }

        // GIS
        public override bool isGis()
        {
            // GIS handling needs both the application's GIS flag for this extension and a
            // component that can be georeferenced.
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }
        public override void updateObjByGIS()
        {
            csiGeoreferenziazione.updateObjByGIS(component, this, coords);
        }
        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        // Ricalcolo della portata minima
        public override bool recalc(string name)
        {
            // Worked trace with Fabbisogno 5 and Superficie 2: Q = 5 × 20000 / 1000 = 100. With
            // Turno 6 this gives 100 / 6 ≈ 16.67, then × 1000 / 3600 ≈ 4.63, and dividing by
            // Efficienza 0.8 gives Qmin ≈ 5.79. Reading Superficie also refreshes the stored area
            // from the geometry. The method returns true whatever name is passed.
            double Q = Fabbisogno * (Superficie*10000.0)/1000.0;    // Net mc/mq -> Brut mc/ha
            // Out-of-range Turno and Efficienza are written back through their setters, so recalc
            // permanently replaces them with 6 and 0.8. A Turno of 0 is replaced before it is used
            // as a divisor. Efficienza accepts 1 but not 0.
            if (Turno <= 0) Turno = 6;                              // Default 6 ore
            if (Efficienza <= 0 || Efficienza > 1) Efficienza = 0.8; // Default 80%
            double Mc_ha = Q / Turno;           // mc/ha/h
            double lt_mq_min = Mc_ha * 1000.0/3600.0;
            Qmin = lt_mq_min / Efficienza;
            return true;
        }

        // Creazione del rettangolo
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, Int32 index)
        {
            // req and index are ignored; the picked coordinates go straight to the shared area
            // helper.
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        // Creazione di nuovo persorso da polilinee
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }

        // Calcolo della area del rettangolo
        public override double getSuperficie()
        {
            // Works on the first coordinate set. Callers in this class divide the result by 10000
            // to get hectares.
            return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
        }

        // Shape 2D
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) { return csiRappresentazioneArea.getShape2D(this, mode, rif); }


        // Draw
        public override void draw(csiDrawMode mode)
        {
            // The view's draw object is read before drawing. Linked objects are drawn only when it
            // is this command area, so other command areas show just their outline.
            csiObject objDraw = (csiObject)mode.view.getObjectDraw();

            csiRappresentazioneArea.draw(this, mode, false);

            if (objDraw == this)
            {
                // Links are made by Descrizione: Area and Funzione objects whose "Comizio" field
                // equals this Descrizione are drawn. Changing the Descrizione therefore detaches
                // them from this drawing.
                csiObject[] objs = component.getObjects((int)selbeZaType.csiArea, "Comizio", this.Descrizione);
                if (objs != null)
                {
                    foreach (csiObject item in objs) item.draw(mode);
                }
                csiObject[] selezioni = component.getObjects((int)selbeZaType.csiFunzione, "Comizio", this.Descrizione);
                if (selezioni != null)
                {
                    foreach (csiObject item in selezioni) item.draw(mode);
                }
                // The layer is reset to "0" only on this path, after the linked objects are drawn.
                mode.view.changeLayer("0");
            }
        }

        // === PROPRIETA ===
        // Descrizione
        [Description("Descrizione")]
        [Category("A) Generale")]
        public String Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        // *** Geometria ***
        // Superficie
        [SdMAttribute(uSdM.ha, uSdM.ha)]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [Position(0, 1)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Superficie
        {
            // Each read recomputes the area from the geometry, converts it to hectares (area /
            // 10000) and stores it in the Superficie variable. With no setter, the value cannot be
            // edited directly.
            get
            {
                // Ricalcola la Superficie
                return setVarD("Superficie", csiRappresentazioneArea.getSuperficie(loadCoords(0),0.01)/10000.0);
            }
        }

        // Perimetro
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Perimetro")]
        [Category("C) Geometria")]
        [Position(0, 1)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Perimetro
        {
            // Each read recomputes the perimeter from the geometry and stores it, with no scaling
            // applied.
            get
            {
                // Ricalcola il Perimetro
                return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(loadCoords(0)));
            }
        }

        // Fabbisogno adacquamento medio in funzione delle colture presenti nel comizio
        [SdMAttribute(uSdM.mm_gg, uSdM.mm_gg)]
        [Description("Fabbisogno adacquamento medio in funzione delle colture presenti nel comizio")]
        [Category("F) Fabbisogno")]
        public double Fabbisogno
        {
            get
            {
                double value = getVarD("Fabbisogno");
                return value;
            }
            set
            {
                setVar("Fabbisogno", value);
            }
        }

        // Turno di irrigazione 
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [Description("Turno di irrigazione per il settore")]
        [Category("F) Fabbisogno")]
        public double Turno
        {
            get
            {
                // Stored under the lowercase keys "turno" and "efficienza", which differ from the
                // property names. Any direct getVar or setVar access must use these keys.
                double value = getVarD("turno");
                return value;
            }
            set
            {
                setVar("turno", value);
            }
        }

        // Efficienza della irrigazione
        [Description("Efficienza valore nell'intervallo ]0,1]")]
        [Category("F) Fabbisogno")]
        public double Efficienza
        {
            get
            {
                double value = getVarD("efficienza");
                return value;
            }
            set
            {
                setVar("efficienza", value);
            }
        }

        // Portata minima necessaria al fabbisogno irriguo
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Description("Portata minima necessaria al fabbisogno irriguo")]
        [Category("F) Fabbisogno")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qmin
        {
            get
            {
                double value = getVarD("Qmin");
                return value;
            }
            set
            {
                setVar("Qmin", value);
            }
        }

        // Comandi disponibili
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac2;
            // A "Disegna" command returned by the base is also made visible in the data-list view.
            if (commands.TryGetValue("Disegna", out ac2))
            {
                ac2.bDataListView = true;
            }
            ac2 = new csiActionCommand(component, this);
            ac2.bSend2obj = true;
            // The Calcola command number is one past the base commands. ExecuteAction finds it
            // again by rebuilding this dictionary and mapping the action number back through
            // getCommandKey, so the base command set must stay the same between the two calls.
            ac2.cmd = commands.Count + 1;
            ac2.ot_type = csiType();
            ac2.objID = ID;
            ac2.icon = 1055;  // Immagine del cx
            ac2.title = "Calcola";
            ac2.bDataEditView = true;
            ac2.bDataListView = true;
            commands.Add(ac2.title, ac2);
            return commands;
        }

        // ExecuteAction
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // "Calcola" starts the calculation with this object as the target; every other key
            // goes to the base handler.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Calcola"))
            {
                // The component must be a csiIrrNet, or this cast throws.
                csiActionCommand.CalculateProcess(component, this, "Calcola", ((csiIrrNet)component).calculateComizioIrriguo, (csiObject)this, 0);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // Definisce alcuni parametri del comando
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)reservedCommands.cmGridView)
            {
                if (ac.mode == (int)csiActionCommand.hmode.omDataListView)
                    ac.columns = "Nome;Descrizione;Superficie;Fabbisogno;Qmin";
            }
            return ac;
        }

        // Modalità di editazione delle polilinee
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            // Only setting the first vertex and moving a vertex are supported. The remaining
            // ICsiPolyline members below throw NotSupportedException, so editing tools cannot
            // insert, remove, invert or look up vertices of this type.
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }

        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
        }

        // Non gestito
        public void removeVertex(int index)
        {
            throw new NotSupportedException();
        }
        public point3D getVertex(int index)
        {
            throw new NotSupportedException();
        }
       

        // Non gestito
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            throw new NotSupportedException();
        }
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            throw new NotSupportedException();
        }
        public void invertVertex()
        {
            throw new NotSupportedException();
        }

        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotSupportedException();
        }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            throw new NotSupportedException();
        }
        public Double getLunghezza(bool b3D)
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// Reports an exclusive list of standard values but returns null, so it offers no choices.
        /// </summary>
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
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
