// Stand-in for the FatturaElettronica.NET library, which can't be had here. It holds only what the program calls:
// an ordinary invoice (FatturaPA 1.2, "Privati" template FPR12 or "PubblicaAmministrazione" FPA12) written with
// WriteXml in the schema's element order; empty fields are left out, amounts have two decimals (invariant culture),
// dates are yyyy-MM-dd. There is no validation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using FatturaElettronica.Ordinaria.FatturaElettronicaHeader;
using FatturaElettronica.Ordinaria.FatturaElettronicaHeader.DatiTrasmissione;
using FatturaElettronica.Ordinaria.FatturaElettronicaHeader.CedentePrestatore;
using FatturaElettronica.Ordinaria.FatturaElettronicaHeader.CessionarioCommittente;
using FatturaElettronica.Ordinaria.FatturaElettronicaBody.DatiGenerali;
using FatturaElettronica.Ordinaria.FatturaElettronicaBody.DatiBeniServizi;
using Body = FatturaElettronica.Ordinaria.FatturaElettronicaBody.FatturaElettronicaBody;

namespace FatturaElettronica
{
	/// <summary>The templates: transmission format of the invoice.</summary>
	public class Defaults
	{
		public static readonly Defaults Instance = new Defaults();
		public string PubblicaAmministrazione { get { return "FPA12"; } }
		public string Privati { get { return "FPR12"; } }
	}

	internal static class Xml
	{
		private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		public static void Text(XmlWriter w, string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
				w.WriteElementString(name, value);
		}

		public static void Amount(XmlWriter w, string name, decimal? value)
		{
			if (value.HasValue)
				w.WriteElementString(name, value.Value.ToString("0.00", inv));
		}

		public static void Quantity(XmlWriter w, string name, decimal? value)
		{
			if (value.HasValue)
				w.WriteElementString(name, value.Value.ToString("0.00######", inv));
		}
	}
}

namespace FatturaElettronica.Ordinaria
{
	public class FatturaOrdinaria
	{
		public const string Namespace = "http://ivaservizi.agenziaentrate.gov.it/docs/xsd/fatture/v1.2";

		public string SistemaEmittente { get; set; }
		public string Versione { get; set; }
		public FatturaElettronicaHeader.FatturaElettronicaHeader FatturaElettronicaHeader { get; } = new FatturaElettronicaHeader.FatturaElettronicaHeader();
		public List<Body> FatturaElettronicaBody { get; } = new List<Body>();

		public static FatturaOrdinaria CreateInstance(string formato)
		{
			var f = new FatturaOrdinaria { Versione = formato };
			f.FatturaElettronicaHeader.DatiTrasmissione.FormatoTrasmissione = formato;
			f.FatturaElettronicaHeader.DatiTrasmissione.CodiceDestinatario = formato == "FPA12" ? "999999" : "0000000";
			return f;
		}

		public void WriteXml(XmlWriter w)
		{
			w.WriteStartElement("p", "FatturaElettronica", Namespace);
			w.WriteAttributeString("versione", Versione ?? "FPR12");
			w.WriteAttributeString("xmlns", "ds", null, "http://www.w3.org/2000/09/xmldsig#");
			w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			FatturaElettronicaHeader.Write(w);
			foreach (Body b in FatturaElettronicaBody)
				b.Write(w);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Common
{
	public class IdFiscaleIVA
	{
		public string IdPaese { get; set; }
		public string IdCodice { get; set; }

		internal void Write(System.Xml.XmlWriter w, string name)
		{
			if (string.IsNullOrEmpty(IdPaese) && string.IsNullOrEmpty(IdCodice)) return;
			w.WriteStartElement(name);
			Xml.Text(w, "IdPaese", IdPaese);
			Xml.Text(w, "IdCodice", IdCodice);
			w.WriteEndElement();
		}
	}

	public class Anagrafica
	{
		public string Denominazione { get; set; }
		public string Nome { get; set; }
		public string Cognome { get; set; }

		internal void Write(System.Xml.XmlWriter w)
		{
			w.WriteStartElement("Anagrafica");
			Xml.Text(w, "Denominazione", Denominazione);
			Xml.Text(w, "Nome", Nome);
			Xml.Text(w, "Cognome", Cognome);
			w.WriteEndElement();
		}
	}

	public class Sede
	{
		public string Indirizzo { get; set; }
		public string NumeroCivico { get; set; }
		public string CAP { get; set; }
		public string Comune { get; set; }
		public string Provincia { get; set; }
		public string Nazione { get; set; }

		internal void Write(System.Xml.XmlWriter w)
		{
			w.WriteStartElement("Sede");
			Xml.Text(w, "Indirizzo", Indirizzo);
			Xml.Text(w, "NumeroCivico", NumeroCivico);
			Xml.Text(w, "CAP", CAP);
			Xml.Text(w, "Comune", Comune);
			Xml.Text(w, "Provincia", Provincia);
			Xml.Text(w, "Nazione", Nazione);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaHeader.DatiTrasmissione
{
	public class DatiTrasmissione
	{
		public FatturaElettronica.Common.IdFiscaleIVA IdTrasmittente { get; } = new FatturaElettronica.Common.IdFiscaleIVA();
		public string ProgressivoInvio { get; set; }
		public string FormatoTrasmissione { get; set; }
		public string CodiceDestinatario { get; set; }
		public string PECDestinatario { get; set; }

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DatiTrasmissione");
			IdTrasmittente.Write(w, "IdTrasmittente");
			Xml.Text(w, "ProgressivoInvio", ProgressivoInvio);
			Xml.Text(w, "FormatoTrasmissione", FormatoTrasmissione);
			Xml.Text(w, "CodiceDestinatario", CodiceDestinatario);
			Xml.Text(w, "PECDestinatario", PECDestinatario);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaHeader.CedentePrestatore
{
	public class DatiAnagraficiCedentePrestatore
	{
		public FatturaElettronica.Common.IdFiscaleIVA IdFiscaleIVA { get; } = new FatturaElettronica.Common.IdFiscaleIVA();
		public string CodiceFiscale { get; set; }
		public FatturaElettronica.Common.Anagrafica Anagrafica { get; } = new FatturaElettronica.Common.Anagrafica();
		public string RegimeFiscale { get; set; }

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DatiAnagrafici");
			IdFiscaleIVA.Write(w, "IdFiscaleIVA");
			Xml.Text(w, "CodiceFiscale", CodiceFiscale);
			Anagrafica.Write(w);
			Xml.Text(w, "RegimeFiscale", RegimeFiscale);
			w.WriteEndElement();
		}
	}

	public class IscrizioneREA
	{
		public string Ufficio { get; set; }
		public string NumeroREA { get; set; }
		public decimal? CapitaleSociale { get; set; }
		public string SocioUnico { get; set; }
		public string StatoLiquidazione { get; set; }

		internal void Write(XmlWriter w)
		{
			if (string.IsNullOrEmpty(NumeroREA)) return;
			w.WriteStartElement("IscrizioneREA");
			Xml.Text(w, "Ufficio", Ufficio);
			Xml.Text(w, "NumeroREA", NumeroREA);
			Xml.Amount(w, "CapitaleSociale", CapitaleSociale);
			Xml.Text(w, "SocioUnico", SocioUnico);
			Xml.Text(w, "StatoLiquidazione", StatoLiquidazione);
			w.WriteEndElement();
		}
	}

	public class Contatti
	{
		public string Telefono { get; set; }
		public string Fax { get; set; }
		public string Email { get; set; }

		internal void Write(XmlWriter w)
		{
			if (string.IsNullOrEmpty(Telefono) && string.IsNullOrEmpty(Fax) && string.IsNullOrEmpty(Email)) return;
			w.WriteStartElement("Contatti");
			Xml.Text(w, "Telefono", Telefono);
			Xml.Text(w, "Fax", Fax);
			Xml.Text(w, "Email", Email);
			w.WriteEndElement();
		}
	}

	public class CedentePrestatore
	{
		public DatiAnagraficiCedentePrestatore DatiAnagrafici { get; } = new DatiAnagraficiCedentePrestatore();
		public FatturaElettronica.Common.Sede Sede { get; } = new FatturaElettronica.Common.Sede();
		public IscrizioneREA IscrizioneREA { get; } = new IscrizioneREA();
		public Contatti Contatti { get; } = new Contatti();

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("CedentePrestatore");
			DatiAnagrafici.Write(w);
			Sede.Write(w);
			IscrizioneREA.Write(w);
			Contatti.Write(w);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaHeader.CessionarioCommittente
{
	public class DatiAnagraficiCessionarioCommittente
	{
		public FatturaElettronica.Common.IdFiscaleIVA IdFiscaleIVA { get; } = new FatturaElettronica.Common.IdFiscaleIVA();
		public string CodiceFiscale { get; set; }
		public FatturaElettronica.Common.Anagrafica Anagrafica { get; } = new FatturaElettronica.Common.Anagrafica();

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DatiAnagrafici");
			IdFiscaleIVA.Write(w, "IdFiscaleIVA");
			Xml.Text(w, "CodiceFiscale", CodiceFiscale);
			Anagrafica.Write(w);
			w.WriteEndElement();
		}
	}

	public class CessionarioCommittente
	{
		public DatiAnagraficiCessionarioCommittente DatiAnagrafici { get; } = new DatiAnagraficiCessionarioCommittente();
		public FatturaElettronica.Common.Sede Sede { get; } = new FatturaElettronica.Common.Sede();

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("CessionarioCommittente");
			DatiAnagrafici.Write(w);
			Sede.Write(w);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaHeader
{
	public class FatturaElettronicaHeader
	{
		public DatiTrasmissione.DatiTrasmissione DatiTrasmissione { get; } = new DatiTrasmissione.DatiTrasmissione();
		public CedentePrestatore.CedentePrestatore CedentePrestatore { get; } = new CedentePrestatore.CedentePrestatore();
		public CessionarioCommittente.CessionarioCommittente CessionarioCommittente { get; } = new CessionarioCommittente.CessionarioCommittente();

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("FatturaElettronicaHeader");
			DatiTrasmissione.Write(w);
			CedentePrestatore.Write(w);
			CessionarioCommittente.Write(w);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaBody.DatiGenerali
{
	public class DatiGeneraliDocumento
	{
		public string TipoDocumento { get; set; }
		public string Divisa { get; set; }
		public DateTime Data { get; set; }
		public string Numero { get; set; }
		public decimal? ImportoTotaleDocumento { get; set; }

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DatiGeneraliDocumento");
			Xml.Text(w, "TipoDocumento", TipoDocumento);
			Xml.Text(w, "Divisa", Divisa);
			w.WriteElementString("Data", Data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			Xml.Text(w, "Numero", Numero);
			Xml.Amount(w, "ImportoTotaleDocumento", ImportoTotaleDocumento);
			w.WriteEndElement();
		}
	}

	public class DatiGenerali
	{
		public DatiGeneraliDocumento DatiGeneraliDocumento { get; } = new DatiGeneraliDocumento();

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DatiGenerali");
			DatiGeneraliDocumento.Write(w);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaBody.DatiBeniServizi
{
	public class DettaglioLinee
	{
		public int NumeroLinea { get; set; }
		public string Descrizione { get; set; }
		public decimal? Quantita { get; set; }
		public string UnitaMisura { get; set; }
		public decimal PrezzoUnitario { get; set; }
		public decimal PrezzoTotale { get; set; }
		public decimal AliquotaIVA { get; set; }

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DettaglioLinee");
			w.WriteElementString("NumeroLinea", NumeroLinea.ToString(CultureInfo.InvariantCulture));
			Xml.Text(w, "Descrizione", Descrizione);
			Xml.Quantity(w, "Quantita", Quantita);
			Xml.Text(w, "UnitaMisura", UnitaMisura);
			Xml.Quantity(w, "PrezzoUnitario", PrezzoUnitario);
			Xml.Amount(w, "PrezzoTotale", PrezzoTotale);
			Xml.Amount(w, "AliquotaIVA", AliquotaIVA);
			w.WriteEndElement();
		}
	}

	public class DatiRiepilogo
	{
		public decimal AliquotaIVA { get; set; }
		public decimal ImponibileImporto { get; set; }
		public decimal Imposta { get; set; }
		public string EsigibilitaIVA { get; set; }

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DatiRiepilogo");
			Xml.Amount(w, "AliquotaIVA", AliquotaIVA);
			Xml.Amount(w, "ImponibileImporto", ImponibileImporto);
			Xml.Amount(w, "Imposta", Imposta);
			Xml.Text(w, "EsigibilitaIVA", EsigibilitaIVA);
			w.WriteEndElement();
		}
	}

	public class DatiBeniServizi
	{
		public List<DettaglioLinee> DettaglioLinee { get; } = new List<DettaglioLinee>();
		public List<DatiRiepilogo> DatiRiepilogo { get; } = new List<DatiRiepilogo>();

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("DatiBeniServizi");
			foreach (var d in DettaglioLinee) d.Write(w);
			foreach (var r in DatiRiepilogo) r.Write(w);
			w.WriteEndElement();
		}
	}
}

namespace FatturaElettronica.Ordinaria.FatturaElettronicaBody
{
	public class FatturaElettronicaBody
	{
		public DatiGenerali.DatiGenerali DatiGenerali { get; } = new DatiGenerali.DatiGenerali();
		public DatiBeniServizi.DatiBeniServizi DatiBeniServizi { get; } = new DatiBeniServizi.DatiBeniServizi();

		internal void Write(XmlWriter w)
		{
			w.WriteStartElement("FatturaElettronicaBody");
			DatiGenerali.Write(w);
			DatiBeniServizi.Write(w);
			w.WriteEndElement();
		}
	}
}
