/*
 * Holds shared string constants: base web addresses, Italian error messages, placeholder labels,
 * lettered category captions, field descriptions and object type names. Being const, each value is
 * compiled into every caller, so changing one requires rebuilding the code that uses it.
 */
using System.Windows.Forms;

namespace selbeZa
{
    public static class keys
    {
        /// <summary>
        /// Each base address ends with a slash, so a relative path can be appended directly.
        /// </summary>
        public const string urlWelteTiaSite = "http://www.vendor-one.example/site2/";
        public const string urlWelteTiaApps = "http://www.vendor-one.example/apps/";
        public const string urlEdsIdraulicaSite = "http://www.vendor-two.example/idraulica/";

        /// <summary>
        /// Plain text with no format placeholders, so string.Format adds nothing to these messages.
        /// </summary>
        public const string msgErrNewDoc = "Impossibile creare un nuovo documento";
        public const string msgFileNotValid = "Il file non è valido";
        public const string msgErrExecCmd = "Impossibile eseguire il comando";

        /// <summary>
        /// These labels are wrapped in parentheses, which sets them apart from ordinary entry names
        /// in the same list.
        /// </summary>
        public const string NonAssegnato = "(non assegnato)";
        public const string Automatico = "(automatico)";
        public const string All = "(Tutti)";

        /// <summary>
        /// Unlike the captions below, this has no letter prefix and starts with an underscore.
        /// </summary>
        public const string catALL = "_ALL";
        /// <summary>
        /// Each caption starts with a letter and a closing parenthesis, so an ordinal sort follows
        /// that letter: "A) Generale" comes before "B) Anagrafica". Where letters repeat, the
        /// following text decides, e.g. "R) Recapiti" &lt; "R) Riepilogo" &lt; "R) Risultati".
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catAnagrafica = "B) Anagrafica";
        public const string catPosizione = "B) Posizione";
        public const string catBlocchi = "B) Blocchi";
        public const string catGeometria = "C) Geometria";
        public const string catConsulenza = "C) Consulenza";
        public const string catCalcolo = "D) Calcolo";
        public const string catCaratteristicheIdrauliche = "D) Caratteristiche idrauliche";
        public const string catElementi = "E) Elementi";
        public const string catGenerazione = "G) Generazione";
        /// <summary>
        /// A sub-level such as "G.1)" sorts after "G)", since ')' comes before '.' in ordinal
        /// order.
        /// </summary>
        public const string catGenerazione1 = "G.1) Generazione - criteri";
        public const string catGenerazione2 = "G.2) Generazione - pannello";
        public const string catGenerazione3 = "G.3) Generazione - opzioni";
        public const string catInfo = "I) Info";
        public const string catCaratteristiche = "K) Caratteristiche";
        public const string catImpostazioni = "I) Impostazioni";
        public const string catInfoFiscali = "I.1) Info fiscali";
        public const string catInfoTitoli = "I.2) Info iscrizioni/abilitazioni";
        public const string catMillesimi = "M) Tabelle millesimali";
        public const string catMonitoraggio = "N) Monitoraggio";
        public const string catCarichi = "Q) Carichi";
        public const string catRiepilogo = "R) Riepilogo";
        public const string catRecapiti = "R) Recapiti";
        public const string catRisultati = "R) Risultati";
        public const string catStatistiche = "S) Statistiche";
        public const string catVisualizzazione = "W) Visualizzazione";

        public const string dscNome = "Nome";
        public const string dscData = "Data";
        public const string dscPiano = "Piano";
        public const string dscCliente = "Cliente";
        public const string dscOggetto = "Oggetto";
        public const string dscTelefono = "Telefono";
        public const string dscDescrizione = "Descrizione";
        /// <summary>
        /// This one is absolute, while the X, Y and Z entries below are relative coordinates.
        /// </summary>
        public const string dscPuntoBase = "Coordinate assolute del punto base";
        public const string dscPuntoBaseX = "Coordinata relativa X del punto base";
        public const string dscPuntoBaseY = "Coordinata relativa Y del punto base";
        public const string dscPuntoBaseZ = "Coordinata relativa Z del punto base";
        public const string dscPuntoBaseRotX = "Rotazione X-X del punto base";
        public const string dscPuntoBaseRotY = "Rotazione Y-Y del punto base";
        public const string dscPuntoBaseRotZ = "Rotazione Z-Z del punto base";

        /// <summary>
        /// Object type names are single PascalCase words with no spaces or prefixes, unlike the
        /// captions.
        /// </summary>
        public const string objnCassettaSifonata = "CassettaSifonata";
        public const string objnCassettaElettrica = "CassettaElettrica";
        public const string objnPuntoLuce = "PuntoLuce";
        public const string objnQuadroElettrico = "QuadroElettrico";
        public const string objnLineaElettrica = "LineaElettrica";
    }
}
