/*
 * Defines a named selection of objects, the base of the group types. Its members are kept in one
 * string variable, Elementi: links of the form type.id separated by ';', with 0 marking an empty
 * slot. The Elementi property converts that string to and from csiObjectInSelection arrays.
 * remove, insert, up and down edit the string directly, by 1-based position or by token.
 * setElements stores a raw string only when every link passes the type filter from getFilter;
 * subclasses change the type number, the names and the filter.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiSelection : csiObject, ICsiViewObject, IGroup
    {
        public csiSelection(csiComponent component) : base(component, 0)
        {}
        public csiSelection(csiComponent component, int index) : base(component, index)
        {}
        /// <summary>
        /// Unlike the other constructors, this one runs init, and only when bInit is true; the base
        /// constructor is not given the flag.
        /// </summary>
        public csiSelection(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// csiType() is virtual, so getNextName receives the subclass's type number, not 906. The
        /// generated value passes through the Nome setter and its key check.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }
        public override string objectName()
        {
            return ("Selezione");
        }
        public override string objectListName()
        {
            return ("Selezioni");
        }
        public override int csiType()
        {
            return (906);
        }
        //====================================================================================================================
        //  Methods: virtual
        //
        //                                                                               Ultima revisione        Stato
        //====================================================================================================================
        public virtual List<int> getFilter()
        {
            return (null);
        }
        /// <summary>
        /// All-or-nothing: the string is stored only if every ';'-separated link has a type in the
        /// filter. With filter {208}, 208.4;208.9 is stored but 208.4;150.2 is not. A null
        /// selection, a null filter or any rejected link returns without changing Elementi, and no
        /// result reports it.
        /// </summary>
        public virtual void setElements(string selection)
        {
            if (object.Equals(selection, null)) return;
            string[] tmp = selection.Split(';');
            if (tmp.Length == 0) return;
            List<int> listFilter = getFilter();
            if (object.Equals(listFilter, null)) return;
            for (int i = 1; i <= tmp.Length; i++)
            {
                csiObjectLink objl = new csiObjectLink(tmp[i - 1]);
                if (!listFilter.Contains(objl.ot_type)) return;
            }
            setVar("Elementi", selection);
        }
        public override List<string> getViewMode(int drawmode)
        {
            return null;
        }
        public virtual bool includiInTavola()
        {
            return (false);
        }
        //====================================================================================================================
        //  Methods: group management
        //
        //                                                                               Ultima revisione        Stato
        //====================================================================================================================
        public virtual void saveElements(csiObjectInSelection[] list)
        {
            // Goes through the Elementi setter, so null entries are stored as 0.
            Elementi = list;
        }
        public virtual csiObjectInSelection[] getElements()
        {
            return (Elementi);
        }
        /// <summary>
        /// c is a 1-based position, and the string is rebuilt without token c, so a;b;c with c = 2
        /// becomes a;c. A c outside 1..count removes nothing, yet the string is still rewritten and
        /// true is returned.
        /// </summary>
        public bool remove(int c)
        {
            string e = getVarS("Elementi");
            string[] tmp = e.Split(';');
            if (!object.Equals(tmp, null) && tmp.Length > 0)
            {
                e = "";
                for (int k = 1; k <= tmp.Length; k++)
                    if (k != c)
                    {
                        if (!e.Equals("")) e += ";";
                        e += tmp[k - 1];
                    }
                setVar("Elementi", e);
                return (true);
            }
            else return (false);
        }
        /// <summary>
        /// Joins the tokens with ';' and no trailing separator; an empty list gives an empty
        /// string.
        /// </summary>
        public string makeSelectionByList(List<string> list)
        {
            string selection = "";
            for (int i = 1; i <= list.Count; i++)
            {
                selection += list[i - 1];
                if (i < list.Count)
                    selection += ";";
            }
            return (selection);
        }
        /// <summary>
        /// Inserts elem right after each token equal to elem_prec, so 1.5;1.7 with elem_prec 1.5
        /// and elem 1.9 becomes 1.5;1.9;1.7. If elem_prec occurs twice, elem is added twice.
        /// Returns false without writing when ExtStrings.existsString reports elem_prec absent.
        /// </summary>
        public bool insert(string elem, string elem_prec)
        {
            string selection = getVarS("Elementi");
            if (!ExtStrings.existsString(elem_prec, selection)) return (false);
            string[] tmp = selection.Split(';');
            if (!object.Equals(tmp, null) && tmp.Length > 0)
            {
                List<string> newSelection = new List<string>();
                for (int i = 1; i <= tmp.Length; i++)
                {
                    newSelection.Add(tmp[i - 1]);
                    if (tmp[i - 1].Equals(elem_prec))
                        newSelection.Add(elem);
                }
                setVar("Elementi", makeSelectionByList(newSelection));
                return (true);
            }
            else return (false);
        }
        /// <summary>
        /// Swaps token c with the one before it, using 1-based positions; valid c runs from 2 to
        /// the count. With a;b;c, up(3) gives a;c;b, while up(1) returns false and leaves the
        /// string as it is.
        /// </summary>
        public bool up(int c)
        {
            string s = getVarS("Elementi");
            string[] tmp = s.Split(';');
            if (!object.Equals(tmp, null) && tmp.Length != 0)
            {
                if (c >= 2 && c <= tmp.Length)
                {
                    string d = tmp[c - 2];
                    tmp[c - 2] = tmp[c - 1];
                    tmp[c - 1] = d;
                }
                else return (false);
                s = "";
                for (int k = 1; k <= tmp.Length; k++)
                {
                    if (!s.Equals("")) s += ";";
                    s += tmp[k - 1];
                }
                setVar("Elementi", s);
            }
            return (true);
        }
        /// <summary>
        /// Mirror of up: swaps token c with the one after it, valid for c from 1 to count minus 1.
        /// down(1) on a;b;c gives b;a;c.
        /// </summary>
        public bool down(int c)
        {
            string s = getVarS("Elementi");
            string[] tmp = s.Split(';');
            if (!object.Equals(tmp, null) && tmp.Length != 0)
            {
                if (c >= 1 && c < tmp.Length)
                {
                    string d = tmp[c];
                    tmp[c] = tmp[c - 1];
                    tmp[c - 1] = d;
                }
                else return (false);
                s = "";
                for (int k = 1; k <= tmp.Length; k++)
                {
                    if (!s.Equals("")) s += ";";
                    s += tmp[k - 1];
                }
                setVar("Elementi", s);
            }
            return (true);
        }
        //====================================================================================================================
        //  Proprietà
        //
        //                                                                               Ultima revisione        Stato
        //====================================================================================================================
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return (getVarS("Nome")); }
            set
            {
                // The name acts as a primary key: checkPrimaryKey decides whether the value is
                // written. On rejection, showPrimaryKey is called and the old name stays.
                if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }
        [System.ComponentModel.Description("Elementi del gruppo")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(0, -1, 0)]
        public csiObjectInSelection[] Elementi
        {
            // Returns null when the stored string is empty or exactly 0. Otherwise each token
            // fills one slot of an array of the same count. A 0 token stays null, and a type.id
            // token is looked up by ID in the component. A token that is not in two dot-separated
            // parts, or whose object is not found, also stays null. A non-numeric part makes
            // Convert.ToInt32 throw.
            get
            {
                string list = getVarS("Elementi");
                if (list.Equals("") || list.Equals("0")) return (null);
                string[] ar = list.Split(';');
                if (ar.Length == 0) return (null);
                csiObjectInSelection[] s = new csiObjectInSelection[ar.Length];
                for (int i = 1; i <= ar.Length; i++)
                {
                    if (ar[i - 1].Equals("0")) s[i - 1] = null;
                    else
                    {
                        string[] olink = ar[i - 1].Split('.');
                        if (olink.Length == 2)
                        {
                            int ot_type = Convert.ToInt32(olink[0]);
                            int id = Convert.ToInt32(olink[1]);
                            csiObject o = component.getObject(ot_type, "ID", id.ToString());
                            // Objects of type 208 missing from the component are looked up again
                            // in cmpTipologie, when that component exists; 208 is the type
                            // csiTipologieGroup filters on.
                            if (object.Equals(o, null) && ot_type == 208 && !object.Equals(component.cmpTipologie, null))
                                o = component.cmpTipologie.getObject(ot_type, "ID", id.ToString());
                            // The display name joins the object's type name and its own name with
                            // a dot.
                            if (!object.Equals(o, null))
                                s[i - 1] = new csiObjectInSelection(o.objectName() + "." + o.getName(), ot_type, id, 0);
                        }
                    }
                }
                return (s);
            }
            // Writes each entry's link, or 0 for a null entry, separated by ';'; for example {a,
            // null} stores a's link followed by ;0. A null array writes an empty string, which the
            // getter turns back into null.
            set
            {
                string elems = "";
                for (int i = 1; value != null && i <= value.Length; i++)
                {
                    if (value[i - 1] != null)
                        elems += value[i - 1].getLink();
                    else
                        elems += "0";
                    if (i < value.Length)
                        elems += ";";
                }
                setVar("Elementi", elems);
            }
        }
    }

}
