/*
 * Manages fixed grid points: named plan points drawn in the "FiloFisso" style, whose parent type
 * is the same one init loads the structure from. add is the creation path: it reuses any existing
 * point within 0.1 in X and Y, and otherwise builds, fills and registers a new one. Reference
 * information is delegated to that structure. Points can be imported and exported as text files
 * with Nome, X and Y columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa {
    public class csiFiloFisso : csiElement {

        private const string catGenerale = "A) Generale";

		/// <summary>
		/// This field is set only by init, and both getRif overloads dereference it, so init must
		/// have run first.
		/// </summary>
		private csiStruttura struttura = null;

		public csiFiloFisso(csiComponent component) : base(component) { }
        public csiFiloFisso(csiComponent component, int index) : base(component, index) {
            init();
        }
        public csiFiloFisso(csiComponent component, int index, bool bInit) : base(component, index) {
            if(bInit) init();
        }

        public override void init() {
            base.init();
			// Tipologia is cleared every time the point is initialised.
			struttura = (csiStruttura2D)component.getObject(3236, 1);
			Tipologia = "";
        }

        public override void setDefault() {
            base.setDefault();
            Nome = component.getNextName(this.csiType(), "");
            Stile = "FiloFisso";
        }

        public override string objectName() {
            return "FiloFisso";
        }
        public override int csiType() {
            return 3337;
        }

        public override int getIcon(int mode) {
            return 460;
        }

		public override int csiParent() {
			return 3236;
		}
		public override string[] csiParentRelation() {
			return new string[] { "$ID", "1" };
		}

		public override csiCheck getCheck(csiObject.checkMode mode) {
            return csiCheck.getTrue();
        }

        public override string getTooltip(csiDrawMode drawmode) {
            string tt = Nome;
            return tt;
        }

		public override csiRifInfo getRif() {
			return struttura.getChildRif();
		}
		public override csiRifInfo getRif(double x,double y) {
			return struttura.getChildRif(x,y);
		}

		public override string[] getHideProperties() {
            List<string> l = new List<string>(base.getHideProperties());
			// Rotations, Z, the type fields and ribalta are added to the base list of hidden
			// properties.
			l.AddRange(new string[] { "rotX","rotY","Tipo","Tipologia","Z","rotZ","ribalta"});
            return l.ToArray();
        }

		/// <summary>
		/// Returns true for any piano passed in.
		/// </summary>
		public override bool isInPiano(csiObject piano) {
			return true;
		}
		public override point3D getBasePoint() {
			return new point3D(this.getX(0), this.getY(0), this.getZ(0));
		}

		/// <summary>
		/// Scans every fixed point and compares X and Y separately within prec, so the match area
		/// is a square and Z is ignored; the first match wins. With prec 0.1, a point at (5.0, 3.0)
		/// matches a query at (5.08, 2.95). Returns null when there are no points or none is close
		/// enough.
		/// </summary>
		public static csiFiloFisso find(csiComponent component, point3D pt, double prec) {
			csiObject[] objs = component.getObjects(3337);
			if(objs != null) {
				foreach(csiObject obj in objs) {
					point3D pt1 = new point3D((obj as csiElement).getX(0), (obj as csiElement).getY(0));
					if(Math.Abs(pt1.x - pt.x) <= prec && Math.Abs(pt1.y - pt.y) <= prec) return (csiFiloFisso)obj;
				}
			}

			return null;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac) {

            if(ac.cmd == 1) {
                if(ac.mode == 0) ac.columns = "Nome;X;Y";
            }

            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> items = base.getCommands();
            // Never returns null: a missing base dictionary is replaced by an empty one.
            if(items == null) items = new Dictionary<string, csiActionCommand>();

            return items;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string ui = component.getCommandKey(this.getCommands(), action);

            return false;
        }

		// === ALGORITMI ===
		public static csiFiloFisso add(csiComponent component,string Name, point3D pt) {
			csiFiloFisso filo;

			// When a point within 0.1 on both axes already exists, it is returned as is, and the
			// Name argument is not applied to it.
			filo = find(component, pt, 0.1);
			if(filo != null) return filo;       // Punto trovato
			else {  // Punto non trovato
				filo = new csiFiloFisso(component);
				// createDataRow runs before setDefault, which writes Nome and Stile. An empty Name
				// keeps the name that getNextName produced.
				filo.createDataRow();
				filo.setDefault();
				if(!Name.Equals("")) filo.Nome = Name;
				filo.setX(0, pt.x);
				filo.setY(0, pt.y);
				// Z is stored on the new point even though find matches on X and Y only.
				filo.setZ(0, pt.z);

				component.addNewObject(filo);
			}

			return filo;
		}

		// === IMPORT-EXPORT ===
		public override bool canLoadExternalData(int mode) {
			return true;
		}
		public override bool canSaveExternalData(int mode) {
			return true;
		}
		/// <summary>
		/// The Nome;X;Y layout matches the columns that checkActionCommand sets for command 1.
		/// </summary>
		public override string getFilterImportData(int mode) {
			return "Fili fissi (Nome;X;Y)|*.txt";
		}
		public override string getFilterExportData(int mode) {
			return "Fili fissi (Nome;X;Y)|*.txt";
		}

		private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                return null;
            }
        }
    } // class
} // NameSpace
