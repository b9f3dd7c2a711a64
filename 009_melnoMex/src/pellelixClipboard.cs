/*
 * Keeps an in-memory clipboard of (object type, ID) entries copied from one source component and
 * pastes them into a target component. Each paste looks every entry up again in the source by ID,
 * so the source must still hold those objects. An object paste adds a new object to the target,
 * renaming it when its key value already exists there. A format paste copies the source values
 * onto one existing target object. A separate helper parses the system clipboard text as key/value
 * lines.
 */
using System;
using selbeZa;
using System.Collections.Generic;
using System.Windows.Forms;

namespace melnoMex {
    public static class edsClipboard {

        /// <summary>
        /// Each copy overwrites this, so all entries are resolved against the component passed in
        /// the latest copy.
        /// </summary>
        public static csiComponent sourceComponent = null;
        public static List<ClipboardData> clipboard;

        static edsClipboard() {
            clipboard = new List<ClipboardData>();
        }

        public static void clearClipboard() {
            clipboard.Clear();
        }

        /// <summary>
        /// Entries accumulate until clearClipboard is called, and duplicates are not filtered.
        /// </summary>
        public static void copyObjectToClipboard(Object component, int ot_type, int ID) {
            sourceComponent = (csiComponent)component;
            clipboard.Add(new ClipboardData(ot_type, ID));
        }

        public static void pasteObjectFromClipboard(Object component, int ot_type) {
            csiObject objToPasteFrom;
            csiObject objToPasteTo;
            csiComponent csiTo = (csiComponent)component;
            foreach (ClipboardData data in clipboard) {
                // An ot_type of 0 pastes entries of every type.
                if ((data.ot_type == ot_type) || (ot_type==0)) {
                    objToPasteTo = null;
                    objToPasteFrom = sourceComponent.getObject(data.ot_type, "ID", data.ID.ToString());
                    if (!Equals(objToPasteFrom, null)) {
                        string keyName = objToPasteFrom.getPropKeyName();
                        string varAsString = Convert.ToString(objToPasteFrom.getVar(keyName));
                        // Without a usable key (empty or "ID"), objToPasteTo stays null and a new
                        // object is always created.
                        if (!keyName.Equals("") && !keyName.Equals("ID")) {
                            objToPasteTo = csiTo.getObject(data.ot_type, keyName, varAsString);

                        }
                        if (Equals(objToPasteTo, null)) {
                            // Table sync is off while the object is built and is turned back on
                            // even when addNewObject fails. In that case nothing is copied.
                            csiTo.setSyncronizeTable(data.ot_type, false);
                            objToPasteTo = csiTo.getObject(data.ot_type, 0);
                            objToPasteTo.createDataRow(true);
                            objToPasteTo.setDefault();
                            objToPasteTo.init();
                            if (csiTo.addNewObject(objToPasteTo)) {
                                objToPasteTo.copyFrom(objToPasteFrom);
                                objToPasteTo.onPasteClipboard();
                            }
                            csiTo.setSyncronizeTable(data.ot_type, true);
                        }
                        else {
                            // On a key clash, the new key is derived from the old one plus "_". If
                            // that derived name also exists, this entry is skipped.
                            varAsString = csiTo.getNextName(data.ot_type, varAsString + "_");
                            objToPasteTo = csiTo.getObject(data.ot_type, keyName, varAsString);
                            if (Equals(objToPasteTo, null)) {
                                csiTo.setSyncronizeTable(data.ot_type, false);
                                objToPasteTo = csiTo.getObject(data.ot_type, 0);
                                objToPasteTo.createDataRow(true);
                                objToPasteTo.setDefault();
                                objToPasteTo.setVar(keyName, varAsString);
                                if (csiTo.addNewObject(objToPasteTo)) {
                                    objToPasteTo.copyFrom(objToPasteFrom);
                                    // copyFrom can carry over the source's key value, so the
                                    // derived name is set again.
                                    if (objToPasteTo.getVarS(keyName).Equals(objToPasteFrom.getVarS(keyName))) {
                                        objToPasteTo.setVar(keyName, varAsString);
                                    }
                                }
                                csiTo.setSyncronizeTable(data.ot_type, true);
                            }
                        }
                    }
                }

            }
        }

        public static void pasteFormatFromClipboard(Object component, int ot_type, int objID) {
            csiObject objToPasteFrom;
            csiComponent csiTo = (csiComponent)component;

            foreach (ClipboardData data in clipboard) {
                if (data.ot_type == ot_type) {
                    objToPasteFrom = sourceComponent.getObject(data.ot_type, "ID", data.ID.ToString());
                    if (!Equals(objToPasteFrom, null)) {
                        // Every matching entry is copied onto this one target, so with several
                        // entries of this type the last one wins.
                        csiObject objToPasteTo = csiTo.getObject(ot_type, "ID", objID.ToString());
                        objToPasteTo.copyFrom(objToPasteFrom);
                    }
                }
            }
        }

        public static Dictionary<string, string> getMap() {
            Dictionary<string, string> rv = new Dictionary<string, string>();
            // Splitting on both CR and LF with RemoveEmptyEntries accepts either line-ending
            // style.
            string[] lines = Clipboard.GetText().Split(new char[] { '\r', '\n' },
                                     StringSplitOptions.RemoveEmptyEntries);
            if ((lines != null) && (lines.Length > 0)) {
                foreach (string line in lines) {
                    // "a=b" and "a b" both parse. "a = b" splits into four parts and is skipped,
                    // as is any value containing a space or '='. A repeated key keeps its last
                    // value.
                    string[] eqPair = line.Split(new char[]{'=',' '});
                    if ((eqPair != null) && (eqPair.Length == 2)) {
                        rv[eqPair[0]] = eqPair[1];
                    }
                }
            }



            return rv;
        }
    }
}
