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
    public class csiRetiPressione : csiComponent
    {
        private csiRPRete rete = null;

        public csiRetiPressione(string path) : base(path, "")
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
            registerObject(new csiRPRete(this));
            registerObject(new csiRPNodo(this));
            registerObject(new csiRPTratto(this));
            registerObject(new csiRPPattern(this));
            registerObject(new csiRPControllo(this));
            registerObject(new csiRPCurva(this));
            registerObject(new csiRPQualita(this));
            registerObject(new csiSimulazione(this));
            registerObject(new csiSimulRec(this));
            registerObject(new csiCurveTab(this));
            registerObject(new csiProfilo(this));
            registerObject(new csiPuntoTopografico(this));
            registerObject(new csiEtichetta(this));
            registerObject(new csiTerritorio(this));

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
            warnings = new System.Collections.Generic.List<csiObjectMsgLink>();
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
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;

            switch (ot_type)
            {
                case 1111:
                    obj = new csiRPPattern(this, index); break;
                case 1112:
                    obj = new csiRPCurva(this, index); break;
                case 1110:
                    obj = new csiRPQualita(this, index); break;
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

        public override csiObject getMainObject()
        {
            return getRete();
        }

        public csiRPRete getRete()
        {
            return (csiRPRete)getObject(5075, 1);
        }

        public override bool canAddNode(csiDataNode node)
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
            csiRPRete r = (csiRPRete)getObject(5075, 1);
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

            csiRPRete rete = getRete();
            if (rete != null)
                rete.importINP(filename);
        }

        #endregion
        #region Export Acquedotto

        public override csiMenu[] getExportTask()
        {
            // The base tasks are copied into a list so that an entry can be appended. The aqueduct
            // entry exists only while the test flag is set.
            List<csiMenu> L = new List<csiMenu>((csiMenu[])base.getExportTask());
            if (csiTaskManager.test) L.Add(new csiMenu("Acquedotto", "ExportAcq"));
            return L.ToArray();
        }

        public void ExportToAcqNet()
        {
            csiDomainInfo d = csiTaskManager.findDomain("Acquedotto");
            if (d != null)
            {
                // The target keeps the active file's path and name and takes the acq extension, so
                // rete.xyz becomes rete.acq. Answering no to the overwrite prompt returns before
                // any component is created, and a missing domain does nothing.
                string filename = System.IO.Path.ChangeExtension(this.getActiveFileName(0), "acq");
                if (System.IO.File.Exists(filename))
                    if (!csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?")) return;
                csiComponent c = csiTaskManager.CreateNewComponent(d, filename, false);
                if (c != null)
                {
                    makeReteAcq(c);
                }
            }
        }

        private void makeReteAcq(csiComponent cmp)
        {
            csiObject[] nodi = this.getObjects(1104);
            if (nodi != null)
            {

            }
        }
        #endregion



    }
}
