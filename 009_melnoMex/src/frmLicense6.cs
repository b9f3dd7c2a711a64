/*
 * Runs a product activation dialog that picks one of three paths from appCode: free, subscription
 * or standard. Each path checks its inputs and asks the user to go online. It then fetches a
 * license config, authenticates against the server with an installation code and an activation
 * code computed from the file in _SoftKeyFilename, and stores the key locally with activateSWKey.
 * It reads the key back with checkSWKey before updating app, config and csiTaskManager. On Load a
 * stored key is checked locally, and setStatus drives the status label and the activation button.
 * EdsDIR and versionInfo must be set before the form loads, since Load builds the file path from
 * EdsDIR and every SoftKey call dereferences versionInfo.
 */
using System;

using System.Windows.Forms;
using System.Security.Principal;

namespace melnoMex
{
    public partial class frmLicense6 : Form
    {
        /// <summary>
        /// Result of checkKey at Load; it stays false when no product key is stored in config.
        /// </summary>
        bool bCheckSWKey = false;
        /// <summary>
        /// Set only in frmLicense_Load and passed to every SoftKey call, so activating before Load
        /// would pass null as the file name.
        /// </summary>
        private static string _SoftKeyFilename;

        /// <summary>
        /// Chooses the activation path by substring. "SS2024" contains neither "free" nor "sub", so
        /// it takes the standard path. A code containing both goes through ActivationFree, because
        /// "free" is tested first.
        /// </summary>
        public string appCode = "SS2024";
        /// <summary>
        /// Sent only by the free path's registration check and email link; the other paths send
        /// versionInfo.getCompactVersion() instead.
        /// </summary>
        public string appVersion = "4.0";

        /// <summary>
        /// Base directory; Load appends \bin\MatrixLib.dll to it to form _SoftKeyFilename.
        /// </summary>
        public static string EdsDIR = "";
        /// <summary>
        /// May be null; every write to it in this form is guarded by a null check.
        /// </summary>
        public static selbeZa.csiApp app = null;

        /// <summary>
        /// When true, setStatus keeps the activation button visible after a successful activation.
        /// </summary>
        public static bool debug = false;

        /// <summary>
        /// Its appCode and compact version, rather than the appCode field, key the local store in
        /// activateSWKey and checkSWKey; it is never null-checked here.
        /// </summary>
        public static selbeZa.csiVersionInfo versionInfo;


        //api keys
        public string GoogleApiKeyMap = "YOUR_GOOGLE_MAPS_API_KEY";
        /// <summary>
        /// These three keys are copied to csiConfig and to selbeZa.maps at the end of every
        /// activation click.
        /// </summary>
        public string GoogleApiKeyMapElevation = "YOUR_GOOGLE_ELEVATION_API_KEY";
        public string GoogleApiKeyMapGeoCoding = "YOUR_GOOGLE_MAPS_API_KEY";

        /// <summary>
        /// Only builds the controls; all license state is read in frmLicense_Load.
        /// </summary>
        public frmLicense6()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dispatches on appCode, free first, then sub, then standard.
        /// </summary>
        private void AttivaButton_Click(object sender, EventArgs e)
        {
            if (appCode.Contains("free"))
            {
                ActivationFree();
            }
            else if (appCode.Contains("sub")) {
                ActivationSubscription();
            }
            else {
                ActivationStandard();
            }
            // Runs after the chosen path returns, even if it returned early on an error or the
            // user answered No.
            selbeZa.csiConfig.setValue("GKey.Map", GoogleApiKeyMap);
            selbeZa.csiConfig.setValue("GKey.Elevation", GoogleApiKeyMapElevation);
            selbeZa.csiConfig.setValue("GKey.Geocoding", GoogleApiKeyMapGeoCoding);
            selbeZa.maps.GoogleApiKeyMap = GoogleApiKeyMap;
            selbeZa.maps.GoogleApiKeyMapElevation = GoogleApiKeyMapElevation;
            selbeZa.maps.GoogleApiKeyMapGeoCoding = GoogleApiKeyMapGeoCoding;
        }

        /// <summary>
        /// Standard path: validates the email and the key, authenticates online, then writes and
        /// verifies the key locally. On success it sets both free and subscription to false in
        /// csiTaskManager.
        /// </summary>
        private void ActivationStandard()
        {
            if (EMailTextBox.Text.Equals(""))
            {
                MessageBox.Show("Riempire il campo relativo all'email", "Attivazione");
                return;
            }

            // 19 fits four groups of four characters with three dashes, e.g.
            // "ABCD-EFGH-IJKL-MNOP"; stripping the dashes leaves the 16 characters used below.
            if (ProductKeyTextBox.Text.Length != 19)
            {
                MessageBox.Show("Il codice di prodotto è errato", "Attivazione");
                return;
            }

            // Answering No leaves silently, before the cursor is changed.
            if (MessageBox.Show("Per l'attivazione del software è richiesta una connessione ad internet. Procedo?", "Attivazione",MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                selbeZa.SoftKey.AuthenticateObject ao = null;

                // Every exit below resets the cursor to Default before returning.
                this.Cursor = Cursors.WaitCursor;

                string productKey = ProductKeyTextBox.Text;
                // The dashed key goes to the server, and the dashless productKeyN goes to the
                // local store and config.
                string productKeyN = productKey.Replace("-", "");

                selbeZa.SoftKey.LicenseConfig lc = null;
                try {
                    lc = selbeZa.SoftKey.getLicenseConfig();
                    // A null config is reported as a connection problem (#79) and ends the
                    // attempt.
                    if (lc == null) {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Impossibile effettuare l'attivazione #79 - Probabile problema di connessione ad internet", "Attivazione");
                        return;
                    }

                    // The installation code comes from the key file. The activation code is
                    // computed from that file and the same installation code, and both travel to
                    // the server as strings.
                    short[] inCode = selbeZa.SoftKey.getInstallationCode(frmLicense6._SoftKeyFilename);

                    ao = selbeZa.SoftKey.authenticateLicense6(lc.server, EMailTextBox.Text, productKey, appCode, versionInfo.getCompactVersion(), selbeZa.SoftKey.CodeToString(inCode), System.Convert.ToString(selbeZa.SoftKey.CodeToString(selbeZa.SoftKey.getActivationCode(frmLicense6._SoftKeyFilename, inCode))));
                }
                catch (Exception exc) {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("Impossibile effettuare l'attivazione #83: " + exc.Message, "Attivazione");
                    return;
                }

                // A null result (#81) and a server-side error (#82, with the server's info text)
                // are reported separately.
                if (ao == null)
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #81", "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (ao.bError) {
                    MessageBox.Show("Impossibile effettuare l'attivazione #82: " + ao.info, "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (ao.getFlag() > Int64.MaxValue)
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #80", "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }
                
                // The server's flag value is written into the local key by activateSWKey.
                long flag = ao.getFlag();

                // Without bScadenza the key is stored with zero day, month and year; with it, the
                // server's date parts are passed.
                if (!ao.bScadenza) {
                    if (!selbeZa.SoftKey.activateSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN, flag, 0, 0, 0, 0))
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #84", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    // Reads the key back with the same file, app code, version and key, so a store
                    // that did not take shows #85.
                    selbeZa.SoftKey.AuthenticateObject got = selbeZa.SoftKey.checkSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN);
                    
                    if (got != null && !got.bError)
                    {
                        if (app != null)
                        {
                            // flags arrives as a string and is parsed to long; configEx comes from
                            // the server result ao, not from the read-back.
                            app.config = System.Convert.ToInt64(got.flags);
                            app.configEx = System.Convert.ToInt64(ao.getExtendedFlag());
                            app.scadenza = got.scadenza.Value;
                        }

                        // The key is saved without dashes, the same form Load strips to before
                        // checkKey.
                        selbeZa.csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));

                        MessageBox.Show("Attivazione effettuata con successo", "Attivazione");

                        // Marks the form active, hides the button unless debug is set, and
                        // refreshes the main menu.
                        setStatus(true);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    // The server's day, month and year are passed so the local key carries the
                    // scadenza date.
                    if (!selbeZa.SoftKey.activateSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN, flag, 0, ao.getScadenzaDD(), ao.getScadenzaMM(), ao.getScadenzaYY()))
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #86", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    selbeZa.SoftKey.AuthenticateObject got = selbeZa.SoftKey.checkSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN);

                    // Also requires the read-back to report bScadenza with a date not before now.
                    // A stored date of yesterday gives #85 even though activateSWKey succeeded.
                    if (got != null && !got.bError && got.bScadenza && got.scadenza >= DateTime.Now)
                    {
                        if (app != null)
                        {
                            app.config = System.Convert.ToInt64(got.flags);
                            app.configEx = System.Convert.ToInt64(got.getExtendedFlag());
                            app.scadenza = got.scadenza.Value;
                        }

                        selbeZa.csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));

                        MessageBox.Show("Attivazione effettuata con successo", "Attivazione");

                        setStatus(true);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }

                // Reached only when the activation succeeded; the early returns above each restore
                // the cursor themselves.
                this.Cursor = Cursors.Default;

                // The flags are set before registerLicenseMode is called, so the server
                // registration sees the standard mode.
                selbeZa.csiTaskManager.UpdateUserWithEmail(EMailTextBox.Text);
                selbeZa.csiTaskManager.free = false;
                selbeZa.csiTaskManager.subscription = false;
                selbeZa.csiTaskManager.registerLicenseMode(); //per registrare sul server dopo l'attivazione
            }
        }

        /// <summary>
        /// Free path: needs only an email, uses fixed FREE keys, and requires a completed free
        /// registration before authenticating.
        /// </summary>
        private void ActivationFree()
        {
            if (EMailTextBox.Text.Equals(""))
            {
                MessageBox.Show("Riempire il campo relativo all'email", "Attivazione");
                return;
            }



            if (MessageBox.Show("Per l'attivazione del software è richiesta una connessione ad internet. Procedo?", "Attivazione", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                selbeZa.SoftKey.AuthenticateObject ao = null;

                this.Cursor = Cursors.WaitCursor;

                // The dashless 16-character form goes to the local store and config; the dashed
                // 19-character form goes to the server.
                string productKey = "FREEFREEFREEFREE";
                string rawProductKey = "FREE-FREE-FREE-FREE";

                try {
                    selbeZa.SoftKey.LicenseConfig lc = selbeZa.SoftKey.getLicenseConfig();
                    if (lc == null) {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Impossibile effettuare l'attivazione #79. Probabilmente c'è un problema di connessione", "Attivazione");
                        return;
                    }
                    // When the email is not registered, the user may request a registration link.
                    // The method returns either way, so activation has to be retried after the
                    // link is used.
                    if (!selbeZa.SoftKey.checkFreeRegistration(lc.server,EMailTextBox.Text, appCode, appVersion)) {
                        if(MessageBox.Show("Utente non registrato. Effettuare la registrazione?", "Registrazione free", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            if (selbeZa.SoftKey.sendEmailLink(lc.server, EMailTextBox.Text, "FREE-FREE-FREE-FREE", appCode, appVersion))
                            {
                                MessageBox.Show("E' stata inviata una email all'indirizzo richiesto. Accedere alla email e utilizzare il link per completare la registrazione");
                            }
                            else {
                                MessageBox.Show("Impossibile inviare l'email all'indirizzo richiesto. Contattare l'assistenza");
                            }
                        }

                        return;
                    }

                    short[] inCode = selbeZa.SoftKey.getInstallationCode(frmLicense6._SoftKeyFilename);

                    ao = selbeZa.SoftKey.authenticateLicense6(lc.server, EMailTextBox.Text, rawProductKey, appCode, versionInfo.getCompactVersion(), selbeZa.SoftKey.CodeToString(inCode), System.Convert.ToString(selbeZa.SoftKey.CodeToString(selbeZa.SoftKey.getActivationCode(frmLicense6._SoftKeyFilename, inCode))));
                }
                catch {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("Impossibile effettuare l'attivazione #83", "Attivazione");
                    return;
                }

                if (Object.Equals(ao, null))
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #81", "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (ao.bError)
                {
                    // Unlike the other paths, #82 here does not append ao.info.
                    MessageBox.Show("Impossibile effettuare l'attivazione #82", "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (ao.getFlag() > Int64.MaxValue)
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #80", "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                long flag = ao.getFlag();

                if (!ao.bScadenza)
                {
                    if (!selbeZa.SoftKey.activateSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKey, flag, 0, 0, 0, 0))
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #84", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    selbeZa.SoftKey.AuthenticateObject got = selbeZa.SoftKey.checkSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKey);

                    if (got != null && !got.bError)
                    {
                        if (!Object.Equals(app, null))
                        {
                            app.config = System.Convert.ToInt64(got.flags);
                            app.configEx = System.Convert.ToInt64(ao.getExtendedFlag());
                            // Sets app.scadenza to the zero DateTime, which setStatus treats as
                            // having no date to show.
                            app.scadenza = new DateTime(0);
                        }

                        selbeZa.csiConfig.setValue("Protection.ProductKey", productKey);
                        // This branch saves csiConfig right after setting the key.
                        selbeZa.csiConfig.save();

                        MessageBox.Show("Attivazione effettuata con successo", "Attivazione");

                        setStatus(true);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    if (!selbeZa.SoftKey.activateSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKey, flag, 0, ao.getScadenzaDD(), ao.getScadenzaMM(), ao.getScadenzaYY()))
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #86", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    selbeZa.SoftKey.AuthenticateObject got = selbeZa.SoftKey.checkSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKey);

                    // Same read-back rule as the standard path: bScadenza must be set and the date
                    // must not be in the past.
                    if (got != null && !got.bError && got.bScadenza && got.scadenza >= DateTime.Now)
                    {
                        if (!Object.Equals(app, null))
                        {
                            app.config = System.Convert.ToInt64(got.flags);
                            app.configEx = System.Convert.ToInt64(got.getExtendedFlag());
                            app.scadenza = new DateTime(0);
                        }

                        selbeZa.csiConfig.setValue("Protection.ProductKey", productKey);

                        MessageBox.Show("Attivazione effettuata con successo", "Attivazione");

                        setStatus(true);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }

                this.Cursor = Cursors.Default;

                selbeZa.csiTaskManager.UpdateUserWithEmail(EMailTextBox.Text);
                // Marks csiTaskManager as free and not subscription before registering the mode.
                selbeZa.csiTaskManager.free = true;
                selbeZa.csiTaskManager.subscription = false;
                selbeZa.csiTaskManager.registerLicenseMode(); //per registrare sul server dopo l'attivazione
            }
        }

        /// <summary>
        /// Subscription path: same checks and server calls as ActivationStandard. On success it
        /// sets app.scadenza to the zero DateTime and marks csiTaskManager as subscription.
        /// </summary>
        private void ActivationSubscription()
        {
            if (EMailTextBox.Text.Equals(""))
            {
                MessageBox.Show("Riempire il campo relativo all'email", "Attivazione");
                return;
            }

            if (ProductKeyTextBox.Text.Length != 19)
            {
                MessageBox.Show("Il codice di prodotto è errato", "Attivazione");
                return;
            }

            if (MessageBox.Show("Per l'attivazione del software è richiesta una connessione ad internet. Procedo?", "Attivazione", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                selbeZa.SoftKey.AuthenticateObject ao = null;

                this.Cursor = Cursors.WaitCursor;

                string productKey = ProductKeyTextBox.Text;
                // The dashed key goes to the server and the dashless key to the local store, as in
                // the standard path.
                string productKeyN = productKey.Replace("-", "");

                selbeZa.SoftKey.LicenseConfig lc = null;
                try {
                    lc = selbeZa.SoftKey.getLicenseConfig();
                    if (lc == null) {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Impossibile effettuare l'attivazione #79 - Probabile problema di connessione ad internet", "Attivazione");
                        return;
                    }

                    short[] inCode = selbeZa.SoftKey.getInstallationCode(frmLicense6._SoftKeyFilename);

                    ao = selbeZa.SoftKey.authenticateLicense6(lc.server, EMailTextBox.Text, productKey, appCode, versionInfo.getCompactVersion(), selbeZa.SoftKey.CodeToString(inCode), System.Convert.ToString(selbeZa.SoftKey.CodeToString(selbeZa.SoftKey.getActivationCode(frmLicense6._SoftKeyFilename, inCode))));
                }
                catch (Exception exc) {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("Impossibile effettuare l'attivazione #83: " + exc.Message, "Attivazione");
                    return;
                }

                if (Object.Equals(ao, null))
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #81", "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (ao.bError)
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #82: " + ao.info, "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (ao.getFlag() > Int64.MaxValue)
                {
                    MessageBox.Show("Impossibile effettuare l'attivazione #80", "Attivazione");
                    this.Cursor = Cursors.Default;
                    return;
                }

                long flag = ao.getFlag();

                if (!ao.bScadenza)
                {
                    if (!selbeZa.SoftKey.activateSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN, flag, 0, 0, 0, 0))
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #84", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    selbeZa.SoftKey.AuthenticateObject got = selbeZa.SoftKey.checkSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN);

                    if (got != null && !got.bError)
                    {
                        if (!Object.Equals(app, null))
                        {
                            app.config = System.Convert.ToInt64(got.flags);
                            // As in the standard path, the non-expiring branch takes configEx from
                            // the server result rather than from the read-back.
                            app.configEx = System.Convert.ToInt64(ao.getExtendedFlag());
                            app.scadenza = new DateTime(0);
                        }

                        selbeZa.csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));

                        MessageBox.Show("Attivazione effettuata con successo", "Attivazione");

                        setStatus(true);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    if (!selbeZa.SoftKey.activateSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN, flag, 0, ao.getScadenzaDD(), ao.getScadenzaMM(), ao.getScadenzaYY()))
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #86", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    selbeZa.SoftKey.AuthenticateObject got = selbeZa.SoftKey.checkSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKeyN);

                    // The read-back must have bScadenza set and a date not before now, or #85 is
                    // shown.
                    if (got != null && !got.bError && got.bScadenza && got.scadenza >= DateTime.Now)
                    {
                        if (!Object.Equals(app, null))
                        {
                            app.config = System.Convert.ToInt64(got.flags);
                            app.configEx = System.Convert.ToInt64(got.getExtendedFlag());
                            // The date read back is not kept here; app.scadenza is zeroed as in
                            // the free path.
                            app.scadenza = new DateTime(0);
                        }

                        selbeZa.csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));

                        MessageBox.Show("Attivazione effettuata con successo", "Attivazione");

                        setStatus(true);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile effettuare l'attivazione #85", "Attivazione");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }

                this.Cursor = Cursors.Default;

                selbeZa.csiTaskManager.UpdateUserWithEmail(EMailTextBox.Text);
                selbeZa.csiTaskManager.free = false;
                // Marks csiTaskManager as subscription and not free before registering the mode.
                selbeZa.csiTaskManager.subscription = true;
                selbeZa.csiTaskManager.registerLicenseMode(); //per registrare sul server dopo l'attivazione
            }
        }

        /// <summary>
        /// Stores whatever key and email are typed, whether or not activation succeeded, then
        /// closes. The key is skipped for free codes, since their key field is hidden.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (!appCode.Contains("free"))
            {
                selbeZa.csiConfig.setValue("Protection.ProductKey", ProductKeyTextBox.Text.Replace("-", ""));
            }
            selbeZa.csiConfig.setValue("Protection.Email", EMailTextBox.Text);
            this.Close();
        }

        /// <summary>
        /// Order matters: _SoftKeyFilename must be built before checkKey uses it, and setStatus
        /// runs before the button and title adjustments that follow.
        /// </summary>
        private void frmLicense_Load(object sender, EventArgs e)
        {
            _SoftKeyFilename = frmLicense6.EdsDIR + @"\bin\MatrixLib.dll";

            // Dashes are stripped before the check; an empty value skips checkKey, so the status
            // stays not activated.
            string productKey = selbeZa.csiConfig.getValue("Protection.ProductKey", "").Replace("-", "");
            if (!productKey.Equals("")) {
                bCheckSWKey = checkKey(productKey);
            }

            EMailTextBox.Text = selbeZa.csiConfig.getValue("Protection.Email", "");
            // The key is shown without dashes in the masked box.
            ProductKeyTextBox.Text = productKey;

            setStatus(bCheckSWKey);

            // This runs after setStatus, so the button is visible after Load even when the key is
            // valid; it then reads Riattiva.
            ActivationButton.Visible = true;

            if (bCheckSWKey) {
                ActivationButton.Text = "Riattiva";
            }

            

            //se è la versione free nascondo il campo
            ProductKeyTextBox.Visible = !appCode.Contains("free");
            // Free codes use the fixed FREE key, so the key box and its label are hidden.
            ProductKeyLabel.Visible = !appCode.Contains("free");

            
            // The sub test runs second, so a code containing both substrings ends up with the
            // subscription title.
            if (appCode.Contains("free")) {
                this.Text = "Attivazione prodotto free";
            }
            if (appCode.Contains("sub"))
            {
                this.Text = "Attivazione prodotto abbonamento";
            }
        }

        /// <summary>
        /// Returns true only when checkSWKey gives a non-null, error-free result whose flags are
        /// not "-1" and, if bScadenza is set, whose date is after now. A date exactly equal to now
        /// returns false.
        /// </summary>
        private bool checkKey(string productKey)
        {
            bool b = false;
            selbeZa.SoftKey.AuthenticateObject a = null;

            a = selbeZa.SoftKey.checkSWKey(frmLicense6._SoftKeyFilename, versionInfo.appCode, versionInfo.getCompactVersion(), productKey);

            if (a != null  && !a.bError)
            {
                // A flags value of "-1" counts as not activated, and app is left untouched.
                if (!a.flags.Equals("-1"))
                {
                    if (!Object.Equals(app, null)) {
                        // app is updated before the date test, so an expired key still leaves its
                        // flags and date in app while the method returns false.
                        app.config = System.Convert.ToInt64(a.flags);
                        if (a.bScadenza)
                        {
                            app.scadenza = a.scadenza.Value;
                        }
                    }

                    b = true;

                    // Example: with bScadenza set and a date of yesterday, b goes from true back
                    // to false.
                    if (a.bScadenza && a.scadenza <= System.DateTime.Now)
                    {
                        b = false;
                    }
                }
                else
                {
                    b = false;
                }
            }
            else
            {
                b = false;
            }

            return b;
        }

        /// <summary>
        /// Updates the status label, its color and the button visibility. When active, it also
        /// tells the main form's menu to update with the key "activate".
        /// </summary>
        private void setStatus(bool active)
        {
            if (active)
            {
                string scadenza = "";

                // The date suffix needs app set, a nonzero app.scadenza and an appCode containing
                // "sub". After the free and subscription activation paths app.scadenza is zero, so
                // a date can come only from checkKey or the standard path.
                if (!Object.Equals(app,null) && app.scadenza != new DateTime(0) && appCode.Contains("sub"))
                {
                    scadenza = " fino al " + app.scadenza.ToShortDateString();
                }

                statusLabel.Text = "Il software è attivato" + scadenza;
                statusLabel.ForeColor = System.Drawing.Color.Green;
                // The button hides after activation unless debug is set.
                ActivationButton.Visible = debug;

                (selbeZa.csiTaskManager.mainForm as selbeZa.ICsiMenu).updateMenu("activate", null, null);
            }
            else
            {
                statusLabel.Text = "Il software non è attivato";
                statusLabel.ForeColor = System.Drawing.Color.Red;
                // When not active, the button is always shown so the user can try again.
                ActivationButton.Visible = true;
            }
        }

        private void EMailTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the email shows the button again, even after setStatus hid it.
            ActivationButton.Visible = true;
        }

        private void ProductKeyTextBox_ModifiedChanged(object sender, EventArgs e)
        {
            // ModifiedChanged fires when the key box's modified flag toggles, which shows the
            // button again.
            ActivationButton.Visible = true;
        }

        private void label3_DoubleClick(object sender, EventArgs e)
        {
            // Only shows a message; no activation happens from this handler.
            MessageBox.Show("Attivazione manuale");
        }
    }
}
