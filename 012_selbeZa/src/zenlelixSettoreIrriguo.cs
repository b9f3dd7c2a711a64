/*
 * Holds two kinds of irrigation objects. csiSettoreIrriguo is a named sector with no geometry,
 * and its Nome is the primary key. On init it totals the area and minimum flow of the command
 * areas whose "Settore" field equals that name, and rebuilds the shared list offered for Origine.
 * csiDistrettoIrriguo is a district drawn as a closed area on plan or map views. Its
 * placement, creation from polylines, area, perimeter and drawing are delegated to
 * csiRappresentazioneArea, with references from the territory fetched in init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public class csiSettoreIrriguo : csiObject
    {
        /// <summary>
        /// Static, so one list is shared by every sector. Each init rebuilds it, and
        /// objStringConverter serves it as the Origine choices.
        /// </summary>
        public static string[] _ListofOrigini;
        // Costruttore
        public csiSettoreIrriguo(csiComponent component) : base(component, 0) { }
        public csiSettoreIrriguo(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSettoreIrriguo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        // Prepara i valori di defalut
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // Nome is reassigned after copyFrom because copyFrom copies the source's Nome. Without
            // this, the new sector would carry an existing name and fail getCheck on insert.
            Nome = component.getNextName(csiType(), "");
            
        }

        public override void init()
        {
            base.init();
            // Any sector's init replaces the shared origin list for all sectors.
            _ListofOrigini = getOrigini();
            // Area and flow are aggregated from command areas whose "Settore" equals Nome, and
            // element 1 of each returned array is stored. Since SupArea and Qmin have no setters,
            // this is the only place that writes them. Changes to the command areas show up only
            // after the next init.
            double[] arr = component.getStatisticData2((int)selbeZaType.csiComizioIrriguo, "SupArea", "Settore", Nome);
            if (!Object.Equals(arr, null) && arr.Length >= 1)
            {
                setVar("SupArea", arr[1]);
            }
            arr = component.getStatisticData2((int)selbeZaType.csiComizioIrriguo, "Qmin", "Settore", Nome);
            if (!Object.Equals(arr, null) && arr.Length >= 1)
            {
                setVar("Qmin", arr[1]);
            }

        }

        public static csiSettoreIrriguo add(csiComponent component)
        {
            // Uses the constructor that skips init, so SupArea, Qmin and the origin list are not
            // computed here. The row is created before setDefault writes the default name into it.
            csiSettoreIrriguo obj = new csiSettoreIrriguo(component);
            obj.createDataRow();
            obj.setDefault();
            component.addNewObject(obj);
            return obj;
        }

        // Nome di come sarà trattato l'Object all'interno del CSMart
        public override String objectName()
        {
            return "SettoreIrriguo";
        }
        public override String objectListName()
        {
            return "SettoriIrrigui";
        }

        // Tipologia dell'Object
        public override Int32 csiType()
        {
            return (int)selbeZaType.csiSettoreIrriguo;
        }

        // Primary key
        public override String primaryKey()
        {
            // Nome is both the primary key and the property key. It is also the value command
            // areas are matched against in init.
            return "Nome";
        }
        public override String getPropKeyName()
        {
            return "Nome";
        }

        // Icona associata all'Object
        public override Int32 getIcon(int mode)
        {
            return 1206;
        }

        // Valuta dove l'Object può essere inserito
        public override csiCheck getCheck(checkMode mode)
        {
            // Insertion is refused when a row already has this Nome, and an empty Nome is refused
            // in every mode.
            if(mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            if(Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        // Proprietà da non visualizzare nella finestra proprietà
        public override String[] getHideProperties()
        {
            List<String> list = new List<String>(base.getHideProperties());
            return list.ToArray();
        }

        // ToolTip dell'Object
        public override String getTooltip(csiDrawMode drawmode)
        {
            String testo = Nome;
            return testo;
        }

        // Copy parametri
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom((csiObject)csiObj);
            csiSettoreIrriguo obj = (csiSettoreIrriguo)((csiObject)csiObj);
            // Writes Nome through setVar, which bypasses the primary-key check the Nome setter
            // performs. The preceding cast throws for a source of another type.
            setVar("Nome", obj.Nome);
        }

        // Ricalcolo par
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }

        // Nome
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        [Json(true)]
        public String Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                // A value that fails checkPrimaryKey is not stored; showPrimaryKey is called and
                // the old name stays. A successful rename changes which command areas are
                // aggregated at the next init.
                if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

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

        // Superficie
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Superficie")]
        [Description("Totale delle superficie di tutte le aree")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double SupArea
        {
            get
            {
                // Read-only; the value comes only from the aggregation in init.
                return getVarD("SupArea");
            }
        }

        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [DisplayName("Portata minima")]
        [Description("Portata minima necessaria al settore")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double Qmin
        {
            get
            {
                return getVarD("Qmin");
            }
        }

        // Comandi disponibili
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }

        // ExecuteAction
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Every action goes to the base handler, since sectors define no commands of their
            // own.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // Definisce alcuni parametri del comando
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)reservedCommands.cmGridView)
            {
                if (ac.mode == (int)csiActionCommand.hmode.omDataListView)
                    ac.columns = "Nome;Descrizione;Origine;SupArea;Qmin";
            }
            return ac;
        }

        private String[] getOrigini()
        {
            // The list always starts with "(non assegnato)", followed by the link names of
            // Funzione objects whose "Funzione" is "presa". With no such objects, only the first
            // entry remains.
            List<string> list = new List<string>();
            list.Add("(non assegnato)");
            csiObject[] objs = component.getObjects((int)selbeZaType.csiFunzione, "Funzione", "presa", false);
            if (objs != null && objs.Length != 0)
            {
                foreach (csiObject item in objs) list.Add(item.getLinkName());
            }
            return list.ToArray();

        }


        // Attribuisce a Origine la lista dei valori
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
                // Choices are supplied only for a property named Origine, taken from the shared
                // static list. Because the list is exclusive, values outside it are not offered as
                // typed text. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Origine")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiSettoreIrriguo._ListofOrigini);
                else return null;
            }
        }

    }

    /// <summary>
    /// Mirrors csiComizioIrriguo for geometry, tooltip, GIS and vertex editing. It has no flow
    /// calculation and no Calcola command, and it draws only its own outline.
    /// </summary>
    public class csiDistrettoIrriguo : csiAnnotation, ICsiPolyline
    {
        public static String[] _ListofRecapiti = null;
        public static String[] _ListofProfiloConsumi = null;

        public static bool bUpdateAut = true;

        // *** Oggetto di riferimento ***
        private csiTerritorio territorio = null;

        // Costruttore
        public csiDistrettoIrriguo(csiComponent component) : base(component, 0) { }
        public csiDistrettoIrriguo(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDistrettoIrriguo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        // Prepara i valori di defalut
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // Assigned after copyFrom so the copied values do not replace the next name with
            // prefix "D" or the fixed style.
            Nome = component.getNextName(csiType(), "D");
            Stile = "DistrettoIrriguo";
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
            return "DistrettoIrriguo";
        }
        public override String objectListName()
        {
            return "DistrettiIrrigui";
        }

        // Tipologia dell'Object
        public override Int32 csiType()
        {
            return (int)selbeZaType.csiDistrettoIrriguo;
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
            // Depends on territorio being set by init; constructors that skip init leave it null.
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
            // The area geometry applies only to the "pianta" and "mappa" views; any other view
            // gets an empty type.
            if (viewtype.Equals("pianta") || viewtype.Equals("mappa")) return "areale";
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
            if (drawmode == (int)csiDrawModeObjectList.modeDrawResume)
                return new String[] { "Crea da polilinee" };

            return null;
        }

        // Proprietà da non visualizzare nella finestra proprietà
        public override String[] getHideProperties()
        {
            List<String> list = new List<String>(base.getHideProperties());
            list.AddRange(new String[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z", "Piano", "rotZ" });
            return list.ToArray();
        }

        // ToolTip dell'Object
        public override String getTooltip(csiDrawMode drawmode)
        {
            // Converts to hectares as Superficie does. For example, 12345 becomes 1.2345, shown as
            // "1.23" by the "0.##" format.
            double S = getSuperficie() / 10000.0;

            String testo = this.Nome + " (S=" + S.ToString("0.##") + " ha)";
            return testo;
        }

        // Copy parametri
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom((csiObject)csiObj);
            // The cast throws InvalidCastException for a source of another type, after the base
            // copy has run.
            csiDistrettoIrriguo obj = (csiDistrettoIrriguo)((csiObject)csiObj);

        }

        // Ricalcolo par
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }

        // GIS
        public override bool isGis()
        {
            // Requires both the application's GIS flag for this extension and a component that can
            // be georeferenced.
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

        // Creazione del rettangolo
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, Int32 index)
        {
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
            // Computed from the first coordinate set; the tooltip and Superficie divide it by
            // 10000 to get hectares.
            return csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
        }

        // Shape 2D
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) { return csiRappresentazioneArea.getShape2D(this, mode, rif); }


        // Draw
        public override void draw(csiDrawMode mode)
        {
            // Draws only the district outline, without linked objects or a layer change.
            csiRappresentazioneArea.draw(this, mode, false);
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
            // Each read recomputes the area in hectares from the geometry and stores it; there is
            // no setter.
            get
            {
                // Ricalcola la Superficie
                return setVarD("Superficie", csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01) / 10000.0);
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
            // Each read recomputes the perimeter from the geometry and stores it, unscaled.
            get
            {
                // Ricalcola il Perimetro
                return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(loadCoords(0)));
            }
        }

        // Comandi disponibili
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }

        // ExecuteAction
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Every action goes to the base handler.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // Definisce alcuni parametri del comando
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)reservedCommands.cmGridView)
            {
                if (ac.mode == (int)csiActionCommand.hmode.omDataListView)
                    ac.columns = "Nome;Descrizione;Superficie";
            }
            return ac;
        }

        // Modalità di editazione delle polilinee
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            // As with command areas, only setting the first vertex and moving a vertex work. The
            // other ICsiPolyline members below throw NotSupportedException.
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
            /// Reports an exclusive list but returns null, so no choices are offered.
            /// </summary>
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }


}
