/*
 * Stores one named combination record: an analysis type, a verification type and the Nome of an
 * STR load combination, plus coefficient, weight, inertia, thrust and result variables. init
 * refreshes the static _ListofCombinazioni, shared by all instances, from the Descrizione field of
 * the STR combinations, and the Combinazione getter uses its first entry as a fallback.
 * getParameters follows Combinazione to the STR combination with that Nome. getHideProperties
 * hides fields that do not apply to the current analysis, verification and Paratia setup, and
 * reset zeroes the computed variables. The static add builds, defaults, fills and registers a new
 * record in one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCombinazioneEdiMur : csiObject
    {

        public static string[] _ListofAnalisi;
        /// <summary>
        /// Shared by every instance and rewritten by each init() call. It stays null until some
        /// instance runs init, and until then the Combinazione getter returns the raw stored value.
        /// </summary>
        public static string[] _ListofCombinazioni;

        private const string catKSpinte = "K) Coeff. di Spinta";
        private const string catInerzie = "I) Inerzie";
        private const string catPesi = "P) Pesi";
        private const string catSpinteH = "S.1) Componente orizzontale spinte";
        private const string catSpinteV = "S.2) Componente verticale spinte";
        private const string catRisultanti = "T.1) Risultanti";
        private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
        private const string catVerifiche = "V) Verifiche";

        /// <summary>
        /// Does not call init(), so _ListofCombinazioni is not refreshed here. add uses this
        /// constructor and calls setDefault itself.
        /// </summary>
        public csiCombinazioneEdiMur(csiComponent component)
            : base(component, 0)
        {

        }

        public csiCombinazioneEdiMur(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiCombinazioneEdiMur(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            // Disabilitato is explicitly set to false after the base defaults are applied.
            base.setDefault();
            Disabilitato = false;
        }
        public override void init()
        {
            base.init();

            // Rebuilds the shared list from the Descrizione values of the STR load combinations,
            // passing the current array in. The result replaces the static field for all
            // instances.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, (int)(csiOType.oCombinazioneCaricoSTR), "Descrizione", false);
        }
        public override string objectName()
        {
            return "CombinazioneEdiMur";
        }

        public override int csiType()
        {
            return (int)csiOType.oCombinazioneEdiMur;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The duplicate-name check runs only in insert mode, and before the empty-name test.
            // For example, inserting a second record named "C1" fails with "Nome già utilizzato",
            // while an edit with an empty Nome fails with "Nome non assegnato".
            if (mode == csiObject.checkMode.insert && component.getDataCount(this.csiType(), "Nome", this.Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }
        public override string find(Object sender, string varname, string value)
        {
            // For "Combinazione", this opens a list selector over the STR load combinations and
            // returns the chosen one's Nome, or an empty string when nothing is chosen. Other
            // variables keep value unchanged.
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoSTR com = (csiCombinazioneCaricoSTR)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", (int)(csiOType.oCombinazioneCaricoSTR), "", true);
                if (com != null)
                    return com.Nome;
                else
                    return "";
            }
            return value;
        }

        public override string[] getHideProperties()
        {
            // Starts from the base list and always adds AltezzaC, QQ1, QQ2, SpintaN_H and
            // SpintaN_V.
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] { "AltezzaC", "QQ1", "QQ2", 
                                          "SpintaN_H", "SpintaN_V"});

            bool bPMonte = false;
            bool bPValle = false;
            int nPS = 0;

            // Only the first Paratia is inspected. Without one, both water flags stay false and
            // nPS stays 0, so the water thrusts and the SpintaQm/SpintaQv/Ppq fields are hidden as
            // well.
            csiParatia P = (csiParatia)component.getObject((int)csiOType.oParatia, 1);
            if (P != null)
            {
                bPMonte = !P.FaldaMonte.Equals("Assente");
                bPValle = !P.FaldaValle.Equals("Assente");
                // Counts the ParatiaSpalla objects whose Link equals this Paratia's link.
                nPS = component.getDataCount((int)csiOType.oParatiaSpalla, "Link", P.getLink());
            }

            // For example, Analisi "statica" with Verifica "ribaltamento" hides the inertias,
            // ksisma and SpintaS_H/V, and also Rd and Ed.
            if (Analisi == "statica")
                props.AddRange(new string[] { "InerziaGmV", "InerziaGmH", "InerziaPptV", "InerziaPptH", "ksisma",
                "SpintaS_H", "SpintaS_V"
                });
            if (Verifica == "ribaltamento")
                props.AddRange(new string[] { "Rd", "Ed" });
            if (!bPMonte && !bPValle) // no spinta acqua
                props.AddRange(new string[] { "SpintaW_H", "SpintaW_V" });
            if (nPS == 0) // no controfalda/malta ferroviarie/sovraccarichi spalla ai vari livelli
                props.AddRange(new string[] { "SpintaQm_H", "SpintaQm_V", "SpintaQv_H", "SpintaQv_V",
                "Ppq"});


            return props.ToArray();
        }
        public static csiCombinazioneEdiMur add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
        {
            // Creates the data row, applies defaults, sets the four fields, and only then
            // registers the object with addNewObject. Because the Nome setter validates the
            // primary key, a rejected name is not stored and showPrimaryKey is called instead.
            csiCombinazioneEdiMur Comb = new csiCombinazioneEdiMur(component);
            Comb.createDataRow();
            Comb.setDefault();
            Comb.Nome = Nome;
            Comb.Verifica = Verifica;
            Comb.Analisi = Analisi;
            Comb.Combinazione = comb;

            component.addNewObject(Comb);

            return Comb;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // lista
            if (ac.cmd == csiActionCommand.cmdLIST)
            {
                // Only the list command in view mode gets an explicit column set; every other
                // command and mode is returned unchanged.
                if (ac.mode == csiTask.cmdMODE_VIEW)
                    ac.columns = "Nome;Analisi;Verifica;Combinazione;Rd;Ed;k";
            }
            return ac;
        }

        /// <summary>
        /// Returns the parameters of the STR load combination whose Nome equals Combinazione. If
        /// there is none, or it has none, it returns an empty list named after this combination.
        /// </summary>
        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList allPar = new csiParameter.ParametersList(this.Nome);

            csiCombinazioneCaricoSTR Com = (csiCombinazioneCaricoSTR)this.component.getObject((int)csiOType.oCombinazioneCaricoSTR, "Nome", this.Combinazione);
            if (Com != null)
                return Com.getParameters() ?? allPar;

            return allPar;
        }

        public void reset()
        {
            // Zeroes the coefficients, weights, inertias, horizontal and vertical thrust
            // components, Snv, Taglio, QQ1, QQ2 and the results Rd, Ed and k.
            this.setVar("ka", 0);
            this.setVar("kp", 0);
            this.setVar("ksisma", 0);

            this.setVar("Gm", 0);
            this.setVar("Ppt", 0);

            this.setVar("InerziaGmV", 0);
            this.setVar("InerziaPptV", 0);
            this.setVar("InerziaGmH", 0);
            this.setVar("InerziaPptH", 0);

            this.setVar("SpintaTm_H", 0);
            this.setVar("SpintaTv_H", 0);
            this.setVar("SpintaQm_H", 0);
            this.setVar("SpintaQv_H", 0);
            this.setVar("SpintaC_H", 0);
            this.setVar("SpintaA_H", 0);
            this.setVar("SpintaP_H", 0);
            this.setVar("SpintaW_H", 0);
            this.setVar("SpintaS_H", 0);
            this.setVar("SpintaG_H", 0);

            this.setVar("SpintaTm_V", 0);
            this.setVar("SpintaTv_V", 0);
            this.setVar("SpintaQm_V", 0);
            this.setVar("SpintaQv_V", 0);
            this.setVar("SpintaC_V", 0);
            this.setVar("SpintaA_V", 0);
            this.setVar("SpintaP_V", 0);
            this.setVar("SpintaS_V", 0);
            this.setVar("SpintaG_V", 0);

            this.setVar("Snv", 0);
            this.setVar("Taglio", 0);

            this.setVar("QQ1", 0);
            this.setVar("QQ2", 0);
            this.setVar("Rd", 0);
            this.setVar("Ed", 0);
            this.setVar("k", 0);
        }

        [Category("A) Generale"), Description("Nome"), Position(1, 1, 1)]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                // When checkPrimaryKey rejects the value, the stored Nome is left unchanged and
                // showPrimaryKey is called.
                if (this.checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }
        [Category("A) Generale"), Description("Abilita/Disabilita la combinazione"), Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public Boolean Disabilitato
        {
            get
            {
                // A stored "0" or empty string reads as false without calling getVarB; any other
                // stored value is converted by getVarB.
                string s = this.getVarS("Disabilitato");
                if (s.Equals("0") || s.Equals(""))
                    return false;
                return getVarB("Disabilitato");
            }
            set
            {
                setVar("Disabilitato", value);
            }
        }

        [Category("A) Generale"), Description("Tipo di analisi")]
        [TypeConverter(typeof(objStringConverter))]
        public string Analisi
        {
            get
            {
                // Falls back to the first entry of Paratia._ListofAnalisi, while the drop-down in
                // objStringConverter lists EdiMur._ListofAnalisi. Verifica pairs
                // Paratia._ListofVerifica with EdiMur._ListofVerifica in the same way.
                return getCheckString("Analisi", Paratia._ListofAnalisi[0]);
            }
            set
            {
                setVar("Analisi", value);
            }
        }

        [Category("A) Generale"), Description("Tipo di verifica")]
        [TypeConverter(typeof(objStringConverter))]
        public string Verifica
        {
            get
            {
                return getCheckString("Verifica", Paratia._ListofVerifica[0]);
            }
            set
            {
                setVar("Verifica", value);
            }
        }

        [Category("A) Generale"), Description("Combinazione")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Combinazione
        {
            get
            {
                // When the shared list is null or empty, the raw stored text is returned with no
                // fallback.
                if (_ListofCombinazioni != null && _ListofCombinazioni.Length > 0)
                    return getCheckString("Combinazione", _ListofCombinazioni[0]);
                else
                    return getVarS("Combinazione");
            }
            set
            {
                setVar("Combinazione", value);
            }
        }

        class objStringConverter : StringConverter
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
                // Analisi and Verifica get exclusive drop-downs from the EdiMur lists; any other
                // property name gets null.
                if (context.PropertyDescriptor.Name.Equals("Analisi"))
                {
                    return new TypeConverter.StandardValuesCollection(EdiMur._ListofAnalisi);
                }
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                {
                    return new TypeConverter.StandardValuesCollection(EdiMur._ListofVerifica);
                }
                return null;
            }
        } // objStringConverter
    }
}
