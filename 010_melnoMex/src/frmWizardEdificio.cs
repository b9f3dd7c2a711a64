/*
 * A dialog for setting up a building object: on OK it fills the object's component with levels,
 * floors, slabs and stair objects built from the counts in the form. Load restores the last
 * confirmed choices from static fields, and OK writes them back, so each new dialog opens with the
 * previous values. The caller must set csiObj before the form is shown. Cancel removes that
 * object. The site button changes the geographic position and sets a flag, so OK also refreshes
 * the building and, for "edimur", reruns its calculation.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public partial class frmWizardEdificio : Form
    {
        /// <summary>
        /// These fields are static, so values confirmed with OK outlive the dialog and preload the
        /// next one. These defaults apply only until the first OK.
        /// </summary>
        private static string Categoria = "Edificio multipiano";
        private static string Struttura = "Muratura";
        private static int nPiani = 2;
        private static int nScale = 1;
        private static int nPianiInterrati = 0;
        
        
        
        /// <summary>
        /// Load fills the controls only when this is non-null, but OK and the site button
        /// dereference it without a check.
        /// </summary>
        public selbeZa.csiObject csiObj;

        /// <summary>
        /// Becomes true only once a site position has actually been entered, so OK refreshes the
        /// building and its calculation only when the site changed.
        /// </summary>
        bool bSito = false;
        public frmWizardEdificio()
        {
            InitializeComponent();
        }



        private void frmWizardUI_Load(object sender, EventArgs e)
        {

            if (csiObj != null)
            {
                txtNome.Text = csiObj.getVarS("Nome");
                // IndexOf gives -1 for a stored text that is not in the list, which leaves the
                // combo with no selection. The numeric controls keep the default 0 to 100 range,
                // and the stored counts came from those same controls, so they stay in range.
                cmbCategoria.SelectedIndex = cmbCategoria.Items.IndexOf(Categoria);
                cmbStruttura.SelectedIndex = cmbStruttura.Items.IndexOf(Struttura);
                numPiani.Value = nPiani;
                numScale.Value = nScale;
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel discards the object being created, so the component keeps nothing from an
            // abandoned wizard.
            if (csiObj != null)
                csiObj.component.removeObject(csiObj.csiType(), csiObj.ID);

            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each storey rises hp + ha = 3.00, and z accumulates the elevation of the current
            // level.
            double z = 0;
            double hp = 2.70;
            double ha = 0.30;
            Categoria = cmbCategoria.Text;
            Struttura = cmbStruttura.Text;
            nPiani = (int)numPiani.Value;
            nScale = (int)numScale.Value;
            nPianiInterrati = (int)numPianiInterrati.Value;


            // The name is stored first because every level, floor, slab and stair created below
            // copies it into Edificio.
            csiObj.setVar("Nome", txtNome.Text);
            // Floors created below are attached to this building; the cast gives null when the
            // object is not a csiEdificio.
            csiPiano.edificio = csiObj as csiEdificio;


            // Only these two extensions get the model built on levels. Any other extension takes
            // the else branch and gets floors only.
            if (csiObj.getExt() == "edimur" || csiObj.getExt() == "edi")
            {
                //Livelli
                csiLivello liv = null;
                liv = csiLivello.add(csiObj.component, "LIV_0.00", "Livello piano campagna", 0);
                for (int j = 1; j <= nPiani; j++)
                {
                    // For nPiani = 2 this adds LIV_3.00 and LIV_6.00 after LIV_0.00. ToString uses
                    // the current culture, so under Italian settings the names read LIV_3,00.
                    liv = csiLivello.add(csiObj.component, $"LIV_{(z + hp + ha).ToString("0.00")}", $"Livello a quota {(z + hp + ha).ToString("0.00")}", z + hp + ha);
                    if (liv != null)
                        liv.Edificio = csiObj.getVarS("Nome");
                    z += hp + ha;

                }
                csiPiano pi = null;
                csiSolaio sol = null;
                //Piani
                //Prima elenca i livelli
                csiObject[] livelli = csiObj.component.getObjects((int)OGGETTI.LIVELLO);
                // Floors, slabs and basements are built only when the component holds exactly
                // nPiani + 1 levels. The indexing below treats livelli[k] as the level k storeys
                // above ground.
                if (livelli != null && livelli.Length == nPiani + 1)
                {
                    z = 0;
                    for (int j = 1; j <= nPiani; j++)
                    {
                        string ID = "P" + (j - 1).ToString();
                        string sDescr = "Piano " + (j - 1).ToString();
                        if (j == 1)
                        {
                            ID = "PT";
                            sDescr = "Piano terra";
                        }
                        // Floor j spans level j-1 to level j. With nPiani = 2, PT runs from 0.00
                        // to 3.00 and P1 from 3.00 to 6.00.
                        pi = csiPiano.add(csiObj.component, ID, null, livelli[j - 1].getVarS("Nome"), livelli[j].getVarS("Nome"));
                        if (pi != null)
                        {
                            pi.Edificio = csiObj.getVarS("Nome");
                            pi.Descrizione = sDescr;
                        }
                        z += hp + ha;

                    }
                    //Piano di copertura
                    pi = csiPiano.add(csiObj.component, "PC", null, livelli[nPiani].getVarS("Nome"), (z + 1).ToString());
                    // The roof floor just added starts at the top level and gets (z + 1) as its
                    // second bound. With two floors z is 6, so that bound is "7".
                    if (pi != null)
                    {
                        pi.Edificio = csiObj.getVarS("Nome");
                        pi.Descrizione = "Piano di copertura";
                    }

                    //Solai
                    csiObject[] piani = csiObj.component.getObjects((int)OGGETTI.PIANO);
                    // This expects the nPiani regular floors plus PC, in the order they were
                    // created.
                    if (piani != null && piani.Length == nPiani + 1)
                    {
                        z = 0;
                        for (int j = 1; j <= nPiani; j++)
                        {
                            string ID = "S" + j.ToString();
                            string sDescr = "Solaio al piano " + j.ToString();
                            if (j == nPiani)
                            {
                                ID = "SC";
                                sDescr = "Solaio di copertura";
                            }


                            // Slab j lies at the top level of floor j and separates piani[j-1]
                            // from piani[j]. With nPiani = 2, S1 sits at 3.00 between PT and P1,
                            // and SC at 6.00 between P1 and PC. With nPiani = 1, only SC is made.
                            sol = csiSolaio.add(csiObj.component, ID, sDescr, livelli[j].getVarS("quota"), ha, piani[j - 1].getVarS("Nome"), piani[j].getVarS("Nome"));
                            if (sol != null)
                                sol.Edificio = csiObj.getVarS("Nome");
                            z += hp + ha;
                        }
                    }
                    if (nPianiInterrati > 0)
                    {
                        z = 0;
                        //Livelli
                        for (int j = 1; j <= nPianiInterrati; j++)
                        {
                            // Basement levels step downward from 0.00: LIV_-3.00, then LIV_-6.00,
                            // and so on.
                            liv = csiLivello.add(csiObj.component, $"LIV_{(z - (hp + ha)).ToString("0.00")}", $"Livello a quota {(z - (hp + ha)).ToString("0.00")}", z - (hp + ha));
                            if (liv != null)
                                liv.Edificio = csiObj.getVarS("Nome");
                            z -= hp + ha;
                        }
                        // The list is read again so it includes the basement levels, which are
                        // expected at index nPiani + j, after the above-ground entries.
                        livelli = csiObj.component.getObjects((int)OGGETTI.LIVELLO);

                        //Piani
                        z = 0;
                        for (int j = 1; j <= nPianiInterrati; j++)
                        {
                            string ID = "P-" + j.ToString();
                            string sDescr = "Piano -" + j.ToString();

                            // P-1 spans from the first basement level up to ground level
                            // livelli[0]. Each deeper floor reaches up to the basement level above
                            // it; for example, P-2 spans -6.00 to -3.00.
                            if (j == 1)
                                pi = csiPiano.add(csiObj.component, ID, null, livelli[nPiani+j].getVarS("Nome"), livelli[0].getVarS("Nome"));
                            else
                                pi = csiPiano.add(csiObj.component, ID, null, livelli[nPiani + j].getVarS("Nome"), livelli[nPiani + j-1].getVarS("Nome"));
                            if (pi != null)
                            {
                                pi.Edificio = csiObj.getVarS("Nome");
                                pi.Descrizione = sDescr;
                            }
                            z -= hp + ha;
                        }
                        //Solai
                        piani = csiObj.component.getObjects((int)OGGETTI.PIANO);
                        for (int j = 1; j <= nPianiInterrati; j++)
                        {
                            string ID = "S-" + (j-1).ToString();
                            string sDescr = "Solaio al piano -" + (j - 1).ToString();
                            if (j == 1)
                            {
                                ID = "SPT";
                                sDescr = "Solaio a piano terra";
                            }
                                

                            // SPT, at the quota of livelli[0], separates P-1 from PT (piani[0]).
                            // Each later slab sits at level nPiani + j - 1; for example, S-1 at
                            // -3.00 lies between P-2 and P-1.
                            if(j==1)
                                sol = csiSolaio.add(csiObj.component, ID, sDescr, livelli[0].getVarS("quota"), ha, piani[nPiani + j].getVarS("Nome"), piani[0].getVarS("Nome"));
                            else
                                sol = csiSolaio.add(csiObj.component, ID, sDescr, livelli[nPiani+j-1].getVarS("quota"), ha, piani[nPiani + j].getVarS("Nome"), piani[nPiani+j-1].getVarS("Nome"));
                            if (sol != null)
                                sol.Edificio = csiObj.getVarS("Nome");
                        }
                    }
                }

            }
            else
            {
                //Piani
                for (int j = 1; j <= nPiani; j++)
                {
                    string ID = "P" + (j - 1).ToString();
                    if (j == 1)
                        ID = "PT";
                    // In this branch no levels or slabs are made, and above-ground floors receive
                    // the fixed numbers -1, 0, 0.
                    csiPiano pi = csiPiano.add(csiObj.component, ID, null, -1, 0, 0);
                    if (pi != null)
                        pi.Edificio = csiObj.getVarS("Nome");

                }
                z = 0;
                for (int j = 1; j <= nPianiInterrati; j++)
                {
                    string ID = "P-" + j.ToString();
                    string sDescr = "Piano -" + j.ToString();
                    // Basement floors receive z - (hp + ha), which is -3.00 for P-1 and -6.00 for
                    // P-2, along with hp and ha.
                    csiPiano pi = csiPiano.add(csiObj.component, ID, null, z - (hp + ha), hp, ha);
                    if (pi != null)
                    {
                        pi.Edificio = csiObj.getVarS("Nome");
                    }
                    z -= hp + ha;
                }
            }
            //Scale
            for (int j = 1; j <= nScale; j++)
            {
                // Stairs are added for every extension, and each takes the component's next free
                // name for stair objects.
                csiVanoScala sc = csiVanoScala.add(csiObj.component, csiObj.component.getNextName((int)OGGETTI.VANOSCALA));
                if (sc != null)
                    sc.Edificio = csiObj.getVarS("Nome");

            }

            //Se il sito è stato modificato, aggiorna l'edificio e ne ripete il calcolo
            if (bSito)
            {
                // With a direct cast, a null result passes through and is skipped, while an object
                // of another type would throw.
                selbeZa.csiEdificio edi = (selbeZa.csiEdificio)csiObj.component.getObject((int)selbeZa.OGGETTI.EDIFICIO, 1);

                if (edi != null)
                {
                    edi.update();
                }

                // Only edimur buildings rerun the calculation held in their first VERIFICA_EDI_N
                // object.
                if (csiObj.getExt() == "edimur")
                {
                    //Esegue il calcolo
                    selbeZa.csiCalcoloEdificio o = (selbeZa.csiCalcoloEdificio)csiObj.component.getObject((int)selbeZa.OGGETTI.VERIFICA_EDI_N, 1);

                    if (o != null)
                        o.calcAutomatic();
                }
            }
            // This leaves the building as the current object once all its parts exist.
            csiObj.component.setCurrentObject(csiObj);
        }

        private void cmbStruttura_SelectedIndexChanged(object sender, EventArgs e)
        {
        }


        private void btnSito_Click(object sender, EventArgs e)
        {
            selbeZa.csiSito si = (selbeZa.csiSito)csiObj.component.getObject((int)selbeZa.OGGETTI.SITO, 1);
            if (si != null)
            {
                // The prompt is owned by this dialog. A null point means no position was given,
                // and then the site and the flag stay unchanged.
                selbeZa.point2D p = selbeZa.csiActionCommand.getInputLatLon(csiObj.component, this, 0, 0);
                if (p != null)
                {
                    // The position is stored as "x;y" text, and the numbers are formatted with the
                    // current culture.
                    si.PosizioneGeo = new selbeZa.LatLon(p.x.ToString() + ";" + p.y.ToString());
                    bSito = true;
                }
            }
        }
    }
}
