/*
 * Registers the pressurised-network element types and any subcomponents, builds the data set, and
 * then hands out objects by numeric type code, creating a data row for each object it returns. The
 * single network object, fetched with type 5075 and index 1, is the main object. It also decides
 * whether simulation-only tree nodes may be added. Import passes the whole INP file to that
 * network object. Export offers an aqueduct task only in test mode and creates a new component of
 * that domain beside the active file.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace selbeZa
{
    public class zenlelixRetiPressione : zenlelixComponent
    {
        private zenlelixRPRete rete = null;

        public zenlelixRetiPressione(string path) : base(path, "")
        {
        }

        /// <summary>
        /// Order matters here: this component's own objects register first, and createDataSet runs
        /// only after every subcomponent has registered, so the data set covers all of them. The
        /// warnings list is replaced with an empty one on every call.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            //registra gli oggetti
            registerObject(new zenlelixRPRete(this));
            registerObject(new zenlelixRPNodo(this));
            registerObject(new zenlelixRPTratto(this));
            registerObject(new zenlelixRPPattern(this));
            registerObject(new zenlelixRPControllo(this));
            registerObject(new zenlelixRPCurva(this));
            registerObject(new zenlelixRPQualita(this));

            // registra subcomponenti
            if (wizardData != null) wizardData = null;
            // Null entries are skipped. Each other subcomponent is bound to this component before
            // it registers, so its objects attach here.
            foreach (ISubComponent c in subComponents)
            {
                if (c != null)
                {
                    c.setComponent(this);
                    c.registerObjects();
                }
            }
            createDataSet();
            warnings = new System.Collections.Generic.List<zenlelixObjectMsgLink>();
        }

        public override int getRootImage()
        {
            return (180 - 4);
        }

        /// <summary>
        /// Three type codes are built here with the given index, and every other code goes to the
        /// base. createDataRow runs only when an object came back, so an unknown code yields null
        /// and no row. bInit reaches only the base call.
        /// </summary>
        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject obj = null;

            switch (ot_type)
            {
                case 1111:
                    obj = new zenlelixRPPattern(this, index); break;
                case 1112:
                    obj = new zenlelixRPCurva(this, index); break;
                case 1110:
                    obj = new zenlelixRPQualita(this, index); break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }

            if (!object.Equals(obj, null)) obj.createDataRow();

            return obj;
        }

        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "Reti in pressione";
        }

        public override int getCodeApp()
        {
            return 109;
        }

        public override string getDriverName()
        {
            return "RetiPressione";
        }

        public override string getObjectPrefix()
        {
            return "RP";
        }

        public override zenlelixObject getMainObject()
        {
            return getRete();
        }

        public zenlelixRPRete getRete()
        {
            return (zenlelixRPRete)getObject(5075, 1);
        }

        public override bool canAddNode(zenlelixDataNode node)
        {
            // These two captions are allowed only while the network reports simulation. Any other
            // caption follows the base rule.
            if (node.caption == "Controlli" || node.caption == "Modelli di distribuzione") return IsSimulation();
            return base.canAddNode(node);
        }

        /// <summary>
        /// Returns false when no network object exists yet.
        /// </summary>
        public bool IsSimulation()
        {
            zenlelixRPRete r = (zenlelixRPRete)getObject(5075, 1);
            if (r != null) return r.IsSimulation();
            return false;
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            // setModified(false) comes last so that loading by itself leaves the document marked
            // as unchanged.
            checkSingleObj(5075);
            setModified(false);
        }
        #region Import .INP Epanet

        public override void importFrom(string filename, int mode)
        {
            // Messages are cleared first so that only this import's messages remain. With no
            // network object, nothing is imported and no error is raised.
            clearMessages();

            zenlelixRPRete rete = getRete();
            if (rete != null)
                rete.importINP(filename);
        }

        #endregion
        #region Export Acquedotto

        public override zenlelixMenu[] getExportTask()
        {
            // The base tasks are copied into a list so that an entry can be appended. The aqueduct
            // entry exists only while the test flag is set.
            List<zenlelixMenu> L = new List<zenlelixMenu>((zenlelixMenu[])base.getExportTask());
            if (zenlelixTaskManager.test) L.Add(new zenlelixMenu("Acquedotto", "ExportAcq"));
            return L.ToArray();
        }

        public void ExportToAcqNet()
        {
            zenlelixDomainInfo d = zenlelixTaskManager.findDomain("Acquedotto");
            if (d != null)
            {
                // The target keeps the active file's path and name and takes the acq extension, so
                // rete.xyz becomes rete.acq. Answering no to the overwrite prompt returns before
                // any component is created, and a missing domain does nothing.
                string filename = System.IO.Path.ChangeExtension(this.getActiveFileName(0), "acq");
                if (System.IO.File.Exists(filename))
                    if (!zenlelixActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
                zenlelixComponent c = zenlelixTaskManager.CreateNewComponent(d, filename, false);
                if (c != null)
                {
                    makeReteAcq(c);
                }
            }
        }

        private void makeReteAcq(zenlelixComponent cmp)
        {
            zenlelixObject[] nodi = this.getObjects(1104);
            if (nodi != null)
            {

            }
        }
        #endregion



    }
}
