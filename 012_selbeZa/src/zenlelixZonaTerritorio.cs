using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Zona di Territorio
    /// </summary>
    public class csiZonaTerritorio : csiAnnotation
    {
        /// <summary>
        /// Set only in init(). The one-argument constructor, or bInit false, leaves it null, and
        /// getRif then throws NullReferenceException.
        /// </summary>
        csiTerritorio territorio = null;

        public csiZonaTerritorio(csiComponent component) : base(component) { }
        public csiZonaTerritorio(csiComponent component, int index) : base(component, index) { init(); }
        public csiZonaTerritorio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Imposta valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Values are copied from the component's object of this type. A new name with prefix
            // "Z" is assigned only after the copy.
            copyFrom((csiObject)component.getObject(csiType()));
            this.Nome = component.getNextName(csiType(), "Z");
        }

        /// <summary>
        /// operazioni di inizializzazione
        /// </summary>
        public override void init()
        {
            base.init();
            // The parent is looked up as type 113, index 1, matching csiParent(). References
            // and child positions come from it.
            this.territorio = (csiTerritorio)component.getObject(113, 1);
            // Rebuilds Abitanti from the stored density and the current area, so the population
            // follows the drawn outline.
            this.recalc("Densità");
        }

        /// <summary>
        /// descrizione del tipo oggetto
        /// </summary>
        public override string objectName()
        {
            return "ZonaTerritorio";
        }

        /// <summary>
        /// descrizione della lista
        /// </summary>
        /// <returns>stringa</returns>
        public override string objectListName()
        {
            return "ZonaTerritorio";
        }

        /// <summary>
        /// tipo oggetto
        /// </summary>
        /// <returns>tipo</returns>
        public override int csiType()
        {
            return 514;
        }

        /// <summary>
        /// tipo padre
        /// </summary>
        /// <returns>tipo padre</returns>
        public override int csiParent()
        {
            return 113;
        }

        /// <summary>
        /// icona
        /// </summary>
        /// <param name="mode">modo di rappresentazione</param>
        /// <returns>icona</returns>
        public override int getIcon(int mode)
        {
            return 377;
        }

        /// <summary>
        /// Riferimento dell'oggetto correlato
        /// </summary>
        /// <returns>riferimento</returns>
        public override csiRifInfo getRif()
        {
            return this.territorio.getChildRif();
        }

        /// <summary>
        /// Riferimento dell'oggetto correlato
        /// </summary>
        /// <returns>riferimento</returns>
        public override csiRifInfo getRif(double x, double y)
        {
            return this.territorio.getChildRif(x, y);
        }

        /// <summary>
        /// Verifica correttezza
        /// </summary>
        /// <param name="mode">modo</param>
        /// <returns>controllo</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// tipo di geometria
        /// </summary>
        /// <param name="viewtype">tipo vista</param>
        /// <returns>tipo di geometria</returns>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return "areale";
            return "";
        }

        /// <summary>
        /// Informazioni di riferimento per la stampa
        /// </summary>
        /// <param name="drawmode">tipo di stampa</param>
        /// <returns>stampa</returns>
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Area is shown with up to two decimals, inhabitants and density rounded to whole
            // numbers. Example: "Z1 S=2.5 kmq", then on a new line "1200 ab (480 ab/kmq)".
            string str = Nome + " S=" + Skmq.ToString("0.##") + " kmq \r\n" + Abitanti.ToString("0") + " ab (" + Densità.ToString("0") + " ab/kmq)";
            return str;
        }

        /// <summary>
        /// Copia un oggetto correlato 
        /// </summary>
        /// <param name="csiObj">oggetto</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiZonaTerritorio obj = (csiZonaTerritorio)csiObj;
            // Only Abitanti is added to the base copy; Densità is not copied here.
            this.Abitanti = obj.Abitanti;
        }

        /// <summary>
        /// Ricalcola il proprietà
        /// </summary>
        /// <param name="name">variabile</param>
        public override bool recalc(string name)
        {
            // Abitanti and Densità are tied through the area, so changing one rewrites the other.
            // With zero or negative area the derived value is set to 0 instead of dividing.
            // Example: 1200 inhabitants over 2.5 kmq give 480 ab/kmq.
            if (name.Equals("Abitanti"))
            {
                double Skmq = getSKmq();
                if (Skmq > 0)
                    this.Densità = this.Abitanti / Skmq;
                else
                    this.Densità = 0;
                return true;
            }
            else if (name.Equals("Densità"))
            {
                double Skmq = getSKmq();
                // With no area the population is forced to 0, which drops the count entered
                // before.
                if (Skmq > 0)
                    this.Abitanti = this.Densità * Skmq;
                else
                    this.Abitanti = 0;
                return true;
            }
            // Any other name changes nothing and returns false.
            return false;
        }
        /// <summary>
        /// ricava la superficie in kmq
        /// </summary>
        /// <returns> superficie in kmq</returns>
        public double getSKmq()
        {
            // Treats getSuperficie() as square metres: /10000 gives hectares, then /100 gives kmq.
            // Example: 2,500,000 becomes 250, then 2.5.
            return (getSuperficie() / 10000 / 100);
        }

        /// <summary>
        /// gestisce il nuovo oggetto grafico da creare
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 24;
            cmd.target = req.view;
            // The template object of this type gets a fresh data row and defaults before being
            // passed on with command 24. A non-null result from switchCommand is reported as
            // false.
            cmd.csiObj = component.getObject(csiType());
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            if (component.switchCommand(req.view, cmd) != null)
                return false;
            return true;
        }

        /// <summary>
        /// Esegue una azione dell'oggetto
        /// </summary>
        /// <param name="sender">richiedente</param>
        /// <param name="action">azione</param>
		/// <param name="param1">Parametro aggiuntivo</param>
		/// <param name="param2">Parametro aggiuntivo</param>
		/// <param name="param3">Parametro aggiuntivo</param>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
            {
                // Action 99 recalculates the property whose name is passed in param3.
                recalc(param3);
                return true;
            }
            else
                return false;
        }

        #region proprietà
        [DisplayName("Abitanti"), Description("Numero di abitanti nella zona"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(0)]
        [FilterColor(true)]
        public double Abitanti
        {
            get { return getVarD("Abitanti"); }
            set { setVar("Abitanti", value); }
        }

        [DisplayName("Densità abitativa"), Description("Densità abitativa [ab/kmq]"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(0)]
        [FilterColor(true)]
        public double Densità  // Densità abitativa [ab/kmq]
        {
            get { return getVarD("Densità"); }
            set { setVar("Densità", value); }
        }

        [DisplayName("Superficie"), Description("Superficie in kmq"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [FilterColor(true)]
        public double Skmq
        {
            // Read-only. Every read stores the current area under "Skmq", so the stored value
            // tracks the outline.
            get { return setVarD("Skmq", getSKmq()); }
        }
        #endregion

        #region Disegno
        /// <summary>
        /// disegno dell'oggetto
        /// </summary>
        /// <param name="mode">modo di stampa</param>
        public override void draw(csiDrawMode mode)
        {
            csiObject drawObj = component.getDrawObject(mode.view);
            mode.cadView().addLayer(objectName(), csiColor.foreground, 0, true);
            // changeLayer returns the previous layer name, which is restored after drawing. Only
            // drawmode 0 draws the outline.
            string nl = mode.cadView().changeLayer(objectName());
            if (mode.drawmode == 0)
            {
                csiShape2D s = getShape2D(mode, getRif(drawObj));
                if (s != null)
                    s.draw(mode.cadView());
            }
            mode.view.changeLayer(nl);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D(this);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            shape.color = csiColor.black;
            // The points are copied, so shifting them leaves coords unchanged.
            point3D[] pts = new point3D[coords.Length];
            for (int i = 1; i <= pts.Length; i++)
                pts[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);
            // Moves the outline so its first point is the origin. The loop runs in reverse so
            // pts[0] is shifted last. In forward order it would be zeroed first, and every other
            // point would then be shifted by zero. Example: (10,5),(12,5),(12,8) become
            // (0,0),(2,0),(2,3).
            foreach (point3D item in pts.Reverse())
            {
                item.x -= pts[0].x;
                item.y -= pts[0].y;
            }
            shape.setPolyline("//", csiColor.black, pts, true, 0, "");
            // The relative outline is placed at rif plus X, Y. With no rif it stays at the origin.
            if (rif != null)
                shape.translate(rif.x + this.X, rif.y + this.Y);
            point3D Baricentro = csiRappresentazioneArea.getBaricentro(pts);
            return shape;
        }
        #endregion
    }
}
