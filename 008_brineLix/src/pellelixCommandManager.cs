/*
 * Routes numbered action commands for a csiComponent to import and export handlers that either
 * open a modal dialog (frmImport, frmExport, frmExportFattura) or work directly on a file.
 * handleCommand first lets the model object of the action's type veto the command, then dispatches
 * on the command code. Most handlers branch on ac.mode: 0 shows a dialog, 1 runs without one and
 * reports through csiActionCommand messages. The export handlers other than the spreadsheet one
 * save the component before doing anything, so the exported file reflects the current model. The
 * class holds only static state shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;

/// <summary>
/// gestore di comandi per componenti csidbs
/// </summary>

namespace brineLix
{
    public class edsCommandManager
    {
        public static Form mainForm;
        /// <summary>
        /// Shared by all callers and returned by handleCommand; it is reset at the start of each
        /// call.
        /// </summary>
        public static Dictionary<string, string> results = null;
        public static csiActionCommand lastAction = null;

        static edsCommandManager() { }

        /****************************************
         * gestione dei comandi
         ****************************************/
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            csiObject co = null;
            // Cleared first so that a value left by an earlier command is never returned for this
            // one.
            results = null;


            // With a non-zero ot_type, the matching model object gets a chance to reject the
            // command. A null from checkActionCommand stops here, before any handler runs. If no
            // object is found, dispatch goes ahead.
            if (action.ot_type != 0)
            {
                co = action.component.getObject(action.ot_type);
                if (co != null)
                {
                    if (co.checkActionCommand(action) == null)
                    {
                        return results;
                    }
                }
            }
            // Codes not listed here fall through without any action, and results stays null.
            switch (action.cmd)
            {
                case 148: // import xls
                    {
                        ImportXLS(action);
                    };
                    break;

                case 131: // export xls
                    {
                        ExportXLS(action);
                    };
                    break;

                case 160: // export ifc
                    {
                        ExportIfc(action);
                    };
                    break;

                case 157: // export fattura xml
                    {
                        ExportFattura(action);
                    };
                    break;

                case 151: // import kml
                    {
                        ImportKML(action);
                    };
                    break;

                case 152: // export kml
                    {
                        ExportKML(action);
                    };
                    break;

                case 168: // export swmm
                    {
                        ExportSWMM(action);
                    };
                    break;
            }

            return results;
        }

        /// <summary>
        /// Import xls 
        /// action.mode==0 -> modalità interattiva
        /// action.mode==1 -> modalità bloccante
        /// </summary>
        /// <param name="ac"></param>
        public static void ImportXLS(csiActionCommand ac)
        {
            string msg;
            // Mode 0 leaves the confirmation, file choice and import to the dialog. Any other mode
            // except 1 does nothing.
            if (ac.mode == 0)  //interattiva
            {
                frmImport frm = new frmImport{component=ac.component, ext="xls"};
                frm.ShowDialog();
            }
            else if (ac.mode == 1) // bloccante
            {
                // The user must confirm first because an import replaces the whole current model.
                // Answering no returns silently.
                if (csiActionCommand.ShowQueryYesNo(ac.component, ac.sender, "Importazione in Excel. Verrà eliminato tutto il modello corrente. Sei sicuro?"))
                {
                    // The path is checked before importing so that a missing file gets its own
                    // message instead of an exception. Import errors are caught and reported by
                    // message, never rethrown.
                    if (System.IO.File.Exists(ac.filename))
                    {
                        try
                        {
                            Xls.importFgn(ac.component, ac.filename, null);
                            msg = String.Format("Modello importato");
                            csiActionCommand.ShowMessage(ac.component, ac.sender, msg);
                        }
                        catch (Exception e)
                        {
                            msg = String.Format("Impossibile importare il file: {0}", e.Message);
                            csiActionCommand.ShowMessage(ac.component, ac.sender, msg);
                        }
                    }
                    else
                    {
                        msg = String.Format("Il file <{0}> non esiste!", ac.filename);
                        csiActionCommand.ShowMessage(ac.component, ac.sender, msg);
                    }
                }
            }
        }

        /// <summary>
        /// Export xls: fgn,dbs
        /// action.mode=0 -> interattiva
        /// action.mode=1 -> bloccante
        /// </summary>
        /// <param name="ac"></param>
        public static void ExportXLS(csiActionCommand ac)
        {
            if (ac.mode == 0)  //interattiva
            {
                frmExport frm = new frmExport{component = ac.component, ext="xls"};
                frm.ShowDialog();
            }
            else if (ac.mode == 1) // bloccante
            {
                // The direct export runs only when the model extension is exactly ".fgn". For any
                // other model, mode 1 returns without writing a file or showing a message.
                if (ac.component.getModelExt() == ".fgn")
                {
                    try
                    {
                        Xls.exportFgn(ac.component, ac.filename, null);
                        csiActionCommand.ShowMessage(ac.component, ac.sender, String.Format("Modello esportato in <{0}>", ac.filename));
                        return;
                    }
                    catch (Exception e)
                    {
                        csiActionCommand.ShowMessage(ac.component, ac.sender, String.Format("Impossibile esportare il modello: {0}", e.Message));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Export fattura xml
        /// </summary>
        /// <param name="ac"></param>
        public static void ExportFattura(csiActionCommand ac)
        {
            // interattiva
                frmExportFattura frm = new frmExportFattura{component = ac.component, numero=ac.name};
                // ac.name is passed as the invoice number. The dialog uses it to look up the
                // invoice and to name the output file.
                frm.ShowDialog();
        }


        /// <summary>
        /// Import kml 
        /// </summary>
        /// <param name="ac"></param>
        public static void ImportKML(csiActionCommand ac)
        {
            // interattiva
            frmImport frm = new frmImport{component=ac.component, ext="kml"};
            frm.ShowDialog();
        }

        /// <summary>
        /// Export kml
        /// action.mode=0 -> interattiva
        /// action.mode=1 -> bloccante
        /// </summary>
        /// <param name="ac"></param>
        public static void ExportKML(csiActionCommand ac)
        {
            // The component is saved before either mode, so both the dialog and the direct export
            // read the stored model.
            ac.component.Save();
            if (ac.mode == 0)  //interattiva
            {
                frmExport frm = new frmExport{component = ac.component, ext="kml"};
                frm.ShowDialog();
            }
            else if (ac.mode == 1) // bloccante
            {
                // In mode 1 the output sits beside the active file with its extension changed, for
                // example "rete.fgn" becomes "rete.kml". The editor opens only when Kml.export
                // returns true.
                string filenameOut = System.IO.Path.ChangeExtension(ac.component.getActiveFileName(0), "kml");
                if(Kml.export(ac.component, filenameOut, null))
                    csiActionCommand.ShowDocumentEditor(ac.component, ac.sender, filenameOut);
            }
        }

        public static void ExportIfc(csiActionCommand ac)
        {
            ac.component.Save();
            // Only mode 0 is handled: any other mode saves the model and returns without
            // exporting.
            if (ac.mode == 0)  //interattiva
            {
                frmExport frm = new frmExport{component = ac.component, ext="ifc"};
                frm.ShowDialog();
            }
        }

        public static void ExportSWMM(csiActionCommand ac)
        {
            // As with the IFC export, only mode 0 opens the dialog; any other mode just saves.
            ac.component.Save();
            if (ac.mode == 0)  //interattiva
            {
                frmExport frm = new frmExport{component = ac.component, ext="swmm"};
                frm.ShowDialog();
            }
        }
    } 
}
