/*
 * Models an association between two linked instances, stored as the variables Link1, Descrizione1,
 * Tipo, Link2 and Descrizione2 through getVarS and setVar. The static fields, filled by set, make
 * up one shared context for every instance. That context drives creation through a list selection
 * and the columns the list editor shows. Call set before a new object is requested, because
 * onAlternativeNewObject and checkActionCommand read only these statics. The context stays in
 * place until set is called again.
 */
using System;
using System.ComponentModel;



namespace selbeZa
{
    public class csiAssociazione : csiObject
    {
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init(), so the instance has only
        /// what the base constructor sets up.
        /// </summary>
        public csiAssociazione(csiComponent component) : base(component, 0)
        {
        }
        public csiAssociazione(csiComponent component,int index) : base(component,index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        
        public override void init()
        {
            base.init();
        }
        
        //restituisce il nome dell'oggetto
        public override String objectName()
        {
            return "Associazione";
        }
        //restituisce il nome della lista nella component
        public override String objectListName()
        {
            return "Associazione";
        }

        //restituisce il tipo di oggetto
        public override int csiType()
        {
            return 162;
        }

        //check dell'oggetto
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }


        //converte a stringa
        public override String ToString()
        {
            return "";
        }

        /// <summary>
        /// Static, so every instance and every component share one value. Passing null through set
        /// makes the later Equals calls throw NullReferenceException.
        /// </summary>
        public static string objLink1 = "";
        public static string objLink2 = "";
        public static string TipoAssociazione = "";
        public static int ot_type_new = 0;
        /// <summary>
        /// Returning true sends new-object requests to onAlternativeNewObject.
        /// </summary>
        public override bool isAlternativeNew()
        {
            return true;
        }
        public override void onAlternativeNewObject()
        {
            // Acts only when the first link is open and the second link, the type and a positive
            // object type are all set. Otherwise no association is created.
            if (objLink1.Equals("") && !objLink2.Equals("") && !TipoAssociazione.Equals("") && ot_type_new>0)
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this,"Seleziona da lista",ot_type_new, "",true);
                // A null result or an index of 0 or below means nothing usable was picked.
                if (obj!=null && obj.index>0)
                {
                    // The picked object becomes the first link and objLink2 the second. Only
                    // Descrizione1 is filled; Descrizione2 is left as the new object has it.
                    csiAssociazione associazione = component.addAssociazione(obj.getLinkName(),TipoAssociazione,objLink2);
                    if (associazione != null)
                    {
                        associazione.Descrizione1 = obj.getTooltip(null);
                    }
                }
            }
        }
        public static void set(string objLink1,string TipoAssociazione,string objLink2,int ot_type)
        {
            csiAssociazione.objLink1 = objLink1;
            csiAssociazione.objLink2 = objLink2;
            csiAssociazione.TipoAssociazione = TipoAssociazione;
            csiAssociazione.ot_type_new = ot_type;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // In mode 0 of command 1, the columns follow the open side: Link1 when objLink1 is
            // empty, which also wins when both are empty, else Link2. When both links are set,
            // ac.columns is left unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    if (objLink1.Equals("")) ac.columns = "Link1;Descrizione1";
                    else if (objLink2.Equals("")) ac.columns = "Link2;Descrizione2";
                }
            }
            return ac;
        }



        [DisplayName("Nome"),
        Description("Link alla prima istanza"),
        Category("A) Generale")]
        public string Link1
        {
            get { return getVarS("Link1"); }
            set { setVar("Link1", value); }
        }

        [DisplayName("Descrizione"),
        Description("Descrizione della prima istanza"),
        Category("A) Generale")]
        public string Descrizione1
        {
            get { return getVarS("Descrizione1"); }
            set { setVar("Descrizione1", value); }
        }

        [Description("Nome della tipologia di associazione"),
        Category("A) Generale")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        [DisplayName("Nome"),
        Description("Link alla seconda istanza"),
        Category("A) Generale")]
        public string Link2
        {
            get { return getVarS("Link2"); }
            set { setVar("Link2", value); }
        }

        [DisplayName("Descrizione"),
        Description("Descrizione della seconda istanza"),
        Category("A) Generale")]
        public string Descrizione2
        {
            get { return getVarS("Descrizione2"); }
            set { setVar("Descrizione2", value); }
        }
    }
}
