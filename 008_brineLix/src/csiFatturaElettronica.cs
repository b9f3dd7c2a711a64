/*
 * Writes a sales invoice as a FatturaPA XML file through the FatturaElettronica library. Export
 * recalculates the invoice, finds the client by code and then its registry record by name to fill
 * the buyer, fills the seller from the passed registry record plus fixed registration values, and
 * adds one body with a detail line and a VAT summary entry for every invoice item. It returns
 * false without writing when the client or its registry record is missing, and true once the XML
 * is written; other failures propagate as exceptions.
 */
using System;
using System.Xml;
using selbeZa;
using FatturaElettronica;
using FatturaElettronica.Ordinaria;
using FatturaElettronica.Ordinaria.FatturaElettronicaBody;
using FatturaElettronica.Ordinaria.FatturaElettronicaBody.DatiBeniServizi;
using FatturaElettronica.Ordinaria.FatturaElettronicaHeader;

namespace brineLix
{
    public class csiFatturaElettronica
    {
        // Esporta in formato FatturaPA XML
        public static bool Export(csiComponent component, csiFatturaVendita fattura, csiAnagrafica Prestatore, string filename)
        {
            int capitaleSociale = 27; // Capitale sociale
                                      // Create a FatturaElettronica instance from default template
            var fatturaElettronica = new FatturaOrdinaria();
            // The template for private recipients replaces the instance created on the previous
            // line.
            fatturaElettronica = FatturaOrdinaria.CreateInstance(FatturaElettronica.Defaults.Instance.Privati);
            // The invoice is recalculated before its totals and numbers are read below.
            fattura.recalc("@calc");

            // The client is matched by its Codice against the invoice's Cliente field, then its
            // Nominativo finds the registry record used as buyer.
            var cliente = (csiCliente)fattura.component.getObject(csiClasse.cliente, "Codice", fattura.Cliente);
            if (cliente == null)
                return false;

            var cessionarioCommittente = (csiAnagrafica)fattura.component.getObject(csiClasse.anagrafica, "Nominativo", cliente.Nominativo);
            if (cessionarioCommittente == null)
                return false;

            var header = fatturaElettronica.FatturaElettronicaHeader;
            var body = fatturaElettronica.FatturaElettronicaBody;
            // Fill in FatturaElettronica data
            header.DatiTrasmissione.CodiceDestinatario = "KRRH6B9";

            header.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdPaese = "IT";
            header.CedentePrestatore.DatiAnagrafici.IdFiscaleIVA.IdCodice = Prestatore.PIVA;
            // The seller's VAT number also fills the tax code field.
            header.CedentePrestatore.DatiAnagrafici.CodiceFiscale = Prestatore.PIVA;
            header.CedentePrestatore.DatiAnagrafici.Anagrafica.Denominazione = Prestatore.Nominativo;
            header.CedentePrestatore.DatiAnagrafici.RegimeFiscale = "RF01"; // regime ordinario
            header.CedentePrestatore.Sede.Indirizzo = Prestatore.Indirizzo;
            header.CedentePrestatore.Sede.NumeroCivico = "";
            header.CedentePrestatore.Sede.CAP = Prestatore.CAP;
            header.CedentePrestatore.Sede.Comune = Prestatore.Comune; // Comune
            header.CedentePrestatore.Sede.Provincia = Prestatore.Provincia;
            header.CedentePrestatore.Sede.Nazione = "IT";
            header.CedentePrestatore.IscrizioneREA.Ufficio = "NA"; // Proprietà fissa 
            header.CedentePrestatore.IscrizioneREA.NumeroREA = "490060"; // CCIAA 
            header.CedentePrestatore.IscrizioneREA.CapitaleSociale = capitaleSociale; // capitale Sociale 
            header.CedentePrestatore.IscrizioneREA.SocioUnico = "SM"; // Socio Unico 
            header.CedentePrestatore.IscrizioneREA.StatoLiquidazione = "LN"; // Liquidazione 
            header.CedentePrestatore.Contatti.Email = Prestatore.Email; // Contatti
            header.CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA.IdPaese = "IT";
            header.CessionarioCommittente.DatiAnagrafici.IdFiscaleIVA.IdCodice = cessionarioCommittente.PIVA;
            header.CessionarioCommittente.DatiAnagrafici.Anagrafica.Denominazione = cessionarioCommittente.Nominativo;
            header.CessionarioCommittente.Sede.Indirizzo = cessionarioCommittente.Indirizzo;
            header.CessionarioCommittente.Sede.NumeroCivico = "";
            header.CessionarioCommittente.Sede.CAP = cessionarioCommittente.CAP;
            header.CessionarioCommittente.Sede.Comune = cessionarioCommittente.Comune;
            header.CessionarioCommittente.Sede.Provincia = cessionarioCommittente.Provincia;
            header.CessionarioCommittente.Sede.Nazione = "IT";



            // Gestico le fatture ordinarie, quindi sarà SEMPRE uno
            // Un blocco di codice per ogni fattura inserita, se elettronica sono compresi tutti i record inseriti nell'ambito dello stesso progetto
            body.Add(new FatturaElettronicaBody());
            body[0].DatiGenerali.DatiGeneraliDocumento.TipoDocumento = "TD01"; //Ovviamente è fattura
            body[0].DatiGenerali.DatiGeneraliDocumento.Divisa = "EUR";
            body[0].DatiGenerali.DatiGeneraliDocumento.Numero = fattura.Numero;
            body[0].DatiGenerali.DatiGeneraliDocumento.Data = fattura.Data;
            // The document total is taken from the recalculated invoice, not summed from the lines
            // below.
            body[0].DatiGenerali.DatiGeneraliDocumento.ImportoTotaleDocumento = Convert.ToDecimal(fattura.Totale);

            // Lines are the sales items whose Fattura field equals this invoice number; with none,
            // the body has no detail lines.
            var items = component.getObjects(csiClasse.voceFatturaVendita, "Fattura", fattura.Numero);
            if (items != null)
            {
                int n = 0; // Numero di linea
                foreach (csiObject item in items)
                {
                    // An item that is not a csiVoceFatturaVendita makes voce null, and the
                    // property reads below throw.
                    var voce = item as csiVoceFatturaVendita;
                    // Creo dettaglio
                    var det = new DettaglioLinee();
                    // Line numbers start at 1 and follow the order getObjects returns.
                    det.NumeroLinea = ++n;
                    det.Descrizione = voce.Descrizione;
                    det.Quantita = Convert.ToDecimal(voce.Qta);
                    det.UnitaMisura = "NR.";
                    det.PrezzoUnitario = Convert.ToDecimal(voce.PrezzoU);
                    det.PrezzoTotale = Convert.ToDecimal(voce.Importo);
                    // The rate is set only when the VAT code contains "22"; any other code leaves
                    // AliquotaIVA at the library default.
                    if (voce.codIVA.Contains("22")) { det.AliquotaIVA = 22; }
                    body[0].DatiBeniServizi.DettaglioLinee.Add(det);
                    //Creo riepilogo
                    var rie = new DatiRiepilogo();
                    // Each item adds its own summary entry instead of one per rate, so two items
                    // at 22% give two summary entries.
                    if (voce.codIVA.Contains("22")) { rie.AliquotaIVA = 22; }
                    rie.ImponibileImporto = Convert.ToDecimal(voce.Imponibile);
                    rie.Imposta = Convert.ToDecimal(voce.IVA);
                    // "I" marks the VAT as due immediately.
                    rie.EsigibilitaIVA = "I";
                    body[0].DatiBeniServizi.DatiRiepilogo.Add(rie);

                }
            }



            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // XmlWriter.Create overwrites a file at this path; the writer is disposed, flushing
            // the XML, before true is returned.
            using (XmlWriter writer = XmlWriter.Create(filename, settings))
            {
                fatturaElettronica.WriteXml(writer);
            }

            return true;
        }
    }
}
