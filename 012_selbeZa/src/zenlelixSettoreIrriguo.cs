/*
 * Holds two kinds of irrigation objects. zenlelixSettoreIrriguo is a named sector with no geometry,
 * and its Nome is the primary key. On init it totals the area and minimum flow of the command
 * areas whose "Settore" field equals that name, and rebuilds the shared list offered for Origine.
 * zenlelixDistrettoIrriguo is a district drawn as a closed area on plan or map views. Its
 * placement, creation from polylines, area, perimeter and drawing are delegated to
 * zenlelixRappresentazioneArea, with references from the territory fetched in init.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    public class zenlelixSettoreIrriguo : zenlelixObject
    {
        /// <summary>
        /// Static, so one list is shared by every sector. Each init rebuilds it, and
        /// objStringConverter serves it as the Origine choices.
        /// </summary>
        public static string[] _ListofOrigini;
        // Costruttore
        public zenlelixSettoreIrriguo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixSettoreIrriguo(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixSettoreIrriguo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        // Prepara i valori di defalut
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            // Nome is reassigned after copyFrom because copyFrom copies the source's Nome. Without
            // this, the new sector would carry an existing name and fail getCheck on insert.
            Nome = component.getNextName(zenlelixType(), "");
            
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
            double[] arr = component.getStatisticData2((int)selbeZaType.zenlelixComizioIrriguo, "SupArea", "Settore", Nome);
            if (!Object.Equals(arr, null) && arr.Length >= 1)
            {
                setVar("SupArea", arr[1]);
            }
            arr = component.getStatisticData2((int)selbeZaType.zenlelixComizioIrriguo, "Qmin", "Settore", Nome);
            if (!Object.Equals(arr, null) && arr.Length >= 1)
            {
                setVar("Qmin", arr[1]);
            }

        }

        public static zenlelixSettoreIrriguo add(zenlelixComponent component)
        {
            // Uses the constructor that skips init, so SupArea, Qmin and the origin list are not
            // computed here. The row is created before setDefault writes the default name into it.
            zenlelixSettoreIrriguo obj = new zenlelixSettoreIrriguo(component);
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
        public override Int32 zenlelixType()
        {
            return (int)selbeZaType.zenlelixSettoreIrriguo;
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
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Insertion is refused when a row already has this Nome, and an empty Nome is refused
            // in every mode.
            if(mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
            if(Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");

            return zenlelixCheck.getTrue();
        }

        // Proprietà da non visualizzare nella finestra proprietà
        public override String[] getHideProperties()
        {
            List<String> list = new List<String>(base.getHideProperties());
            return list.ToArray();
        }

        // ToolTip dell'Object
        public override String getTooltip(zenlelixDrawMode drawmode)
        {
            String testo = Nome;
            return testo;
        }

        // Copy parametri
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom((zenlelixObject)zenlelixObj);
            zenlelixSettoreIrriguo obj = (zenlelixSettoreIrriguo)((zenlelixObject)zenlelixObj);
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
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<String, zenlelixActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, zenlelixActionCommand>();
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
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == (int)reservedCommands.cmGridView)
            {
                if (ac.mode == (int)zenlelixActionCommand.hmode.omDataListView)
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
            zenlelixObject[] objs = component.getObjects((int)selbeZaType.zenlelixFunzione, "Funzione", "presa", false);
            if (objs != null && objs.Length != 0)
            {
                foreach (zenlelixObject item in objs) list.Add(item.getLinkName());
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
                if (context.PropertyDescriptor.Name.Equals("Origine")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(zenlelixSettoreIrriguo._ListofOrigini);
                else return null;
            }
        }

    }

    /// <summary>
    /// Mirrors zenlelixComizioIrriguo for geometry, tooltip, GIS and vertex editing. It has no flow
    /// calculation and no Calcola command, and it draws only its own outline.
    /// </summary>
    public class zenlelixDistrettoIrriguo : zenlelixAnnotation, IZenlelixPolyline
    {
        public static String[] _ListofRecapiti = null;
        public static String[] _ListofProfiloConsumi = null;

        public static bool bUpdateAut = true;

        // *** Oggetto di riferimento ***
        private zenlelixTerritorio territorio = null;

        // Costruttore
        public zenlelixDistrettoIrriguo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixDistrettoIrriguo(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixDistrettoIrriguo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        // Prepara i valori di defalut
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            // Assigned after copyFrom so the copied values do not replace the next name with
            // prefix "D" or the fixed style.
            Nome = component.getNextName(zenlelixType(), "D");
            Stile = "DistrettoIrriguo";
        }

        // Inizializza le variabil di comodo
        public override void init()
        {
            base.init();
            territorio = (zenlelixTerritorio)component.getTerritorio();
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
        public override Int32 zenlelixType()
        {
            return (int)selbeZaType.zenlelixDistrettoIrriguo;
        }

        // Questo obbligo a far nascere l'Object all'interno del proprio Parent
        public override Int32 zenlelixParent()
        {
            return (int)selbeZaType.zenlelixInfrastruttura;
        }
        public override String[] zenlelixParentRelation()
        {
            return new String[] { "$ID", "1" };
        }

        // Icona associata all'Object
        public override Int32 getIcon(int mode)
        {
            return 1206;
        }

        // rif
        public override zenlelixRifInfo getRif()
        {
            // Depends on territorio being set by init; constructors that skip init leave it null.
            return territorio.getChildRif();
        }
        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        // Valuta dove l'Object può essere inserito
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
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
            if (drawmode == (int)zenlelixDrawModeObjectList.modeDrawResume)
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
        public override String getTooltip(zenlelixDrawMode drawmode)
        {
            // Converts to hectares as Superficie does. For example, 12345 becomes 1.2345, shown as
            // "1.23" by the "0.##" format.
            double S = getSuperficie() / 10000.0;

            String testo = this.Nome + " (S=" + S.ToString("0.##") + " ha)";
            return testo;
        }

        // Copy parametri
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom((zenlelixObject)zenlelixObj);
            // The cast throws InvalidCastException for a source of another type, after the base
            // copy has run.
            zenlelixDistrettoIrriguo obj = (zenlelixDistrettoIrriguo)((zenlelixObject)zenlelixObj);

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
            return zenlelixTaskManager.app.getFlagGIS(getExt()) && zenlelixGeoreferenziazione.canGeoreference(component);
        }
        public override void updateObjByGIS()
        {
            zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
        }
        public override void updateObjByCAD()
        {
            zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
        }

        // Creazione del rettangolo
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, Int32 index)
        {
            return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        // Creazione di nuovo persorso da polilinee
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            return zenlelixRappresentazioneArea.newGraphObject(this, req);
        }

        // Calcolo della area del rettangolo
        public override double getSuperficie()
        {
            // Computed from the first coordinate set; the tooltip and Superficie divide it by
            // 10000 to get hectares.
            return zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01);
        }

        // Shape 2D
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif) { return zenlelixRappresentazioneArea.getShape2D(this, mode, rif); }


        // Draw
        public override void draw(zenlelixDrawMode mode)
        {
            // Draws only the district outline, without linked objects or a layer change.
            zenlelixRappresentazioneArea.draw(this, mode, false);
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
                return setVarD("Superficie", zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01) / 10000.0);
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
                return setVarD("Perimetro", zenlelixRappresentazioneArea.getPerimetro(loadCoords(0)));
            }
        }

        // Comandi disponibili
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<String, zenlelixActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, zenlelixActionCommand>();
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
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == (int)reservedCommands.cmGridView)
            {
                if (ac.mode == (int)zenlelixActionCommand.hmode.omDataListView)
                    ac.columns = "Nome;Descrizione;Superficie";
            }
            return ac;
        }

        // Modalità di editazione delle polilinee
        public void setFirstPointVertex(zenlelixDrawMode mode, int index)
        {
            // As with command areas, only setting the first vertex and moving a vertex work. The
            // other IZenlelixPolyline members below throw NotSupportedException.
            zenlelixRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }

        public void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy)
        {
            zenlelixRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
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
        public void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
        {
            throw new NotSupportedException();
        }
        public void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
        {
            throw new NotSupportedException();
        }
        public void invertVertex()
        {
            throw new NotSupportedException();
        }

        public int getNearestVertex(zenlelixDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            throw new NotSupportedException();
        }
        public string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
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
