/*
 * Copies sewer- and water-network model data between a selbeZa.csiComponent and spreadsheet
 * workbooks, using the Open XML SDK through a helper class named Excel. The get*Mode and
 * get*Options methods produce the option names a caller can offer. The export methods turn those
 * names back into flags, and each flag chooses one worksheet built from a collection fetched with
 * component.getObjects. On import, import dispatches on the model extension, and each read* method
 * clears one collection with clearData and rebuilds it row by row from fixed cells. The import
 * methods finish with component.Save(). The sewer export writes its sheets under the names and at
 * the cell positions that the sewer readers look for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace brineLix
{
	/// <summary>
	/// Holds only static methods and two nested holder classes, and keeps no state. Every method
	/// works only on the component, file name and options it is given.
	/// </summary>
	public class Xls
	{
		/// <summary>
		/// Plain holder of three public doubles. It is the element type of the array that
		/// readPuntiPicchetti returns and makeElementsAcq accepts.
		/// </summary>
		public class Picchetto
		{
			public double prog;
			public double parz;
			public double qt;
		}

		/// <summary>
		/// Plain holder of two public strings. It is the element type of the array that
		/// readPuntiLivellette returns.
		/// </summary>
		public class Livelletta
		{
			public string pic1;
			public string pic2;
		}

		/// <summary>
		/// Returns a one-entry array whatever component is passed. getExportOptions builds a list
		/// only when the mode it receives is 1.
		/// </summary>
		public static string[] getExportMode(selbeZa.csiComponent component)
		{
			List<string> list = new List<string>();
			list.Add("Rete");
			return list.ToArray();
		}

		/// <summary>
		/// Builds the option names a caller can tick. They are the same strings that exportAcq
		/// matches by prefix and exportFgn looks up as dictionary keys. Any mode other than 1, or
		/// an extension that contains neither "acq" nor "fgn", gives an empty array, never null.
		/// </summary>
		public static string[] getExportOptions(selbeZa.csiComponent component, int mode)
		{
			List<string> list = new List<string>();
			if (mode == 1)
			{
				string modelExt = component.getModelExt();
				// The extension is tested with Contains, and "acq" is tested first, so an
				// extension containing both substrings takes the water branch. A null extension
				// throws NullReferenceException here.
				if (modelExt.Contains("acq"))
				{
					list.Add("Acquedotto");
					list.Add("Punti");
					list.Add("Pozzetti");
					list.Add("Condotte");
				}
				else if (modelExt.Contains("fgn"))
				{
					// The hard cast throws InvalidCastException when the main object has another
					// type. A null main object passes the cast, and then none of the three options
					// that depend on Tipo is offered further down.
					selbeZa.csiFognatura csiFognatura = (selbeZa.csiFognatura)component.getMainObject();
					list.Add("Fognatura");
					// A data option is offered only when its collection holds at least one object.
					// getDataCount is called with the same id the exporter later passes to
					// getObjects: 523 for Punti, 116 for Pozzetti, 115 for Collettori and the
					// checks, and 5026 for Profili.
					if (component.getDataCount(523) > 0)
					{
						list.Add("Punti");
					}

					if (component.getDataCount(116) > 0)
					{
						list.Add("Pozzetti");
					}

					if (component.getDataCount(115) > 0)
					{
						list.Add("Collettori");
						// Worked case: Tipo "mista" offers the rain table and both black-water
						// checks, "nera" drops the rain table, and "bianca" drops the two
						// black-water checks. The comparison is ordinal and case-sensitive, so
						// "Nera" does not count as "nera" and still offers the rain table.
						if (csiFognatura != null && csiFognatura.Tipo != "nera")
						{
							list.Add("Tabella di pioggia");
						}

						// This check is offered whenever collectors exist, whatever the Tipo and
						// even when the main object is null.
						list.Add("Verifica portate massime");
						if (csiFognatura != null && csiFognatura.Tipo != "bianca")
						{
							list.Add("Verifica portate nere");
							list.Add("Verifica portate nere di punta");
						}
					}

					if (component.getDataCount(5026) > 0)
					{
						list.Add("Profili");
					}
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Writes the sewer workbook to filenameOut, one worksheet per enabled section. The sheets
		/// come in a fixed order: Fognatura, Punti, Pozzetti, Collettori, TabellaPioggia,
		/// VerificaPortateMassime, VerificaPortateNere, VerificaPortateNerePunta, Profili. options
		/// maps option names to text. A missing key, or a null dictionary, leaves the default of
		/// that section in place.
		/// </summary>
		public static void exportFgn(selbeZa.csiComponent component, string filenameOut, Dictionary<string, string> options)
		{
			SpreadsheetDocument spreadsheetDocument = Excel.CreateWorkbook(filenameOut);
			// A null result from CreateWorkbook is the only failure this method turns into its own
			// exception. There is no try block, so any later exception leaves the method before
			// the Save and Close at the end.
			if (spreadsheetDocument == null)
			{
				throw new Exception("Impossibile eseguire l'esportazione");
			}

			// Defaults when no option overrides them: Fognatura, VerificaPortateMassime and
			// Profili are on; TabellaPioggia and both black-water checks are off; Punti, Pozzetti
			// and Collettori are on only if their collections are non-empty. A default that is on
			// still yields no sheet when getObjects returns null below.
			bool value = true;
			bool flag = ((component.getDataCount(523) > 0) ? true : false);
			bool flag2 = ((component.getDataCount(116) > 0) ? true : false);
			bool flag3 = ((component.getDataCount(115) > 0) ? true : false);
			bool value2 = false;
			bool value3 = true;
			bool value4 = false;
			bool value5 = false;
			bool value6 = true;
			// A value turns a section on only when it equals "true" exactly. "True", "1" or "yes"
			// all turn the section off, because string equality here is ordinal and
			// case-sensitive. This applies even to sections whose default is on.
			if (options != null)
			{
				string value7 = "";
				if (options.TryGetValue("Fognatura", out value7))
				{
					value = value7 == "true";
				}

				if (options.TryGetValue("Punti", out value7))
				{
					flag = value7 == "true";
				}

				if (options.TryGetValue("Collettori", out value7))
				{
					flag3 = value7 == "true";
				}

				if (options.TryGetValue("Pozzetti", out value7))
				{
					flag2 = value7 == "true";
				}

				if (options.TryGetValue("Tabella di pioggia", out value7))
				{
					value2 = value7 == "true";
				}

				if (options.TryGetValue("Verifica portate massime", out value7))
				{
					value3 = value7 == "true";
				}

				if (options.TryGetValue("Verifica portate nere", out value7))
				{
					value4 = value7 == "true";
				}

				if (options.TryGetValue("Verifica portate nere di punta", out value7))
				{
					value5 = value7 == "true";
				}

				if (options.TryGetValue("Elenco prezzi", out value7))
				{
					_ = value7 == "true";
				}

				if (options.TryGetValue("Computo", out value7))
				{
					_ = value7 == "true";
				}

				if (options.TryGetValue("Sommario", out value7))
				{
					_ = value7 == "true";
				}

				if (options.TryGetValue("Capitoli", out value7))
				{
					_ = value7 == "true";
				}

				if (options.TryGetValue("Profili", out value7))
				{
					value6 = value7 == "true";
				}
			}

			// Styles are registered once, before any sheet is built, and the returned ids are
			// reused on every sheet. By their use below, styleId marks header labels, styleId2 the
			// unit row, styleId3 text values and styleId4 numeric values. styleId2 and styleId3
			// are created with identical arguments.
			Excel.AddBasicStyles(spreadsheetDocument);
			uint styleId = Excel.AddFormat(spreadsheetDocument, 0u, 1u, 1u, 0u, "center");
			uint styleId2 = Excel.AddFormat(spreadsheetDocument, 0u, 0u, 0u, 0u, "center");
			uint styleId3 = Excel.AddFormat(spreadsheetDocument, 0u, 0u, 0u, 0u, "center");
			uint styleId4 = Excel.AddFormat(spreadsheetDocument, 2u, 0u, 0u, 0u, "center");
			if (value)
			{
				// The Fognatura sheet is added before the main object is checked, so a null main
				// object still leaves an empty Fognatura sheet in the workbook.
				Excel.AddWorksheet(spreadsheetDocument, "Fognatura");
				selbeZa.csiTerritorio territorio = (selbeZa.csiTerritorio)component.getTerritorio();
				selbeZa.csiFognatura csiFognatura2 = (selbeZa.csiFognatura)component.getMainObject();
				// The rain law and the calculation settings are the first object of ids 3122 and
				// 3134. Each hard cast throws on an object of another type. A null object only
				// skips its block below and leaves those cells empty.
				selbeZa.csiLeggePioggia csiLeggePioggia = (selbeZa.csiLeggePioggia)component.getObject(3122, 1);
				selbeZa.csiCalcoloReteFognatura csiCalcoloReteFognatura = (selbeZa.csiCalcoloReteFognatura)component.getObject(3134, 1);
				if (csiFognatura2 != null)
				{
					// AddWorksheet returns no handle, so the new sheet is reached as the last
					// worksheet part. Every sheet in this file uses this pattern, and it holds
					// only while nothing adds a part between the two calls.
					Worksheet worksheet = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					// SetCellValue takes the column before the row. These labels go to A1, A2 and
					// A3 and the values to B1, B2 and B3, the cells readFognatura reads back for
					// Nome, Tipo and Ambito.
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 2u, "Tipo", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 3u, "Ambito", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 1u, csiFognatura2.Nome);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 2u, csiFognatura2.Tipo);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 3u, csiFognatura2.Ambito);
					if (csiLeggePioggia != null)
					{
						string descrizione = csiLeggePioggia.Descrizione;
						// The rain law occupies column A from row 5: the label goes in A5 and the
						// description in A6. readFognatura compares A6 with the four descriptions
						// below to choose which parameter cells to read.
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 5u, "Legge di pioggia", styleId);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 6u, descrizione, styleId3);
						// Parameters run across rows 5 and 6 from column B, names above values.
						// For "monomia ad un tratto" that puts a in B6 and n in C6. Any other
						// description text writes only the label and the description itself.
						if (descrizione == "monomia ad un tratto")
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 5u, "a", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 5u, "n", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 6u, csiLeggePioggia.a, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 6u, csiLeggePioggia.n, styleId4);
						}

						// The two-step law keeps a in B6 and n in C6 and adds to in D6, a1 in E6
						// and n1 in F6. These are the columns readFognatura reads for this
						// description.
						if (descrizione == "monomia a due tratti")
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 5u, "a", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 5u, "n", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 5u, "to", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 5u, 5u, "a'", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 6u, 5u, "n'", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 6u, csiLeggePioggia.a, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 6u, csiLeggePioggia.n, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 6u, csiLeggePioggia.to, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 5u, 6u, csiLeggePioggia.a1, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 6u, 6u, csiLeggePioggia.n1, styleId4);
						}

						if (descrizione == "a tre parametri")
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 5u, "a", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 5u, "b", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 5u, "m", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 6u, csiLeggePioggia.a, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 6u, csiLeggePioggia.b, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 6u, csiLeggePioggia.m, styleId4);
						}

						// For "vapi" the three values land in B6, C6 and D6. Compartimento uses
						// style 0 instead of the numeric styleId4.
						if (descrizione == "vapi")
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 5u, "Parametri", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 5u, "Valori", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 5u, "Compartimento", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 6u, csiLeggePioggia.ParametriVAPI, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 6u, csiLeggePioggia.ValoriVAPI, styleId4);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 6u, csiLeggePioggia.Compartimento, 0u);
						}

						// The two flags are written only when true, to H6 and I6. readFognatura
						// reads those cells with false as the default it passes, so a false flag
						// needs no cell at all.
						if (csiLeggePioggia.Puppini)
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 8u, 5u, "Puppini", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 8u, 6u, csiLeggePioggia.Puppini, styleId4);
						}

						if (csiLeggePioggia.Fantoli)
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 9u, 5u, "Fantoli", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 9u, 6u, csiLeggePioggia.Fantoli, styleId4);
						}
					}

					if (csiCalcoloReteFognatura != null)
					{
						// The calculation settings use more label/value pairs in column A: Metodo
						// in A8 and A9, the resistance formula in A11 and A12, and Precisione in
						// A14 and A15. B9 holds Cotecchia for "Invaso-Iannelli" or FormulaK for
						// "Invaso-K". Any other method leaves B9 empty.
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 8u, "Metodo", styleId);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 9u, csiCalcoloReteFognatura.Metodo, styleId3);
						if (csiCalcoloReteFognatura.Metodo == "Invaso-Iannelli")
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 8u, "Cotecchia", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 9u, csiCalcoloReteFognatura.Cotecchia, styleId4);
						}

						if (csiCalcoloReteFognatura.Metodo == "Invaso-K")
						{
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 8u, "FormulaK", styleId);
							Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 9u, csiCalcoloReteFognatura.FormulaK, styleId3);
						}

						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 11u, "Formula di resistenza", styleId);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 12u, csiCalcoloReteFognatura.Formula, styleId3);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 14u, "Precisione", styleId);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 15u, csiCalcoloReteFognatura.Precisione, styleId4);
					}

					// Only column A is widened, to fit labels such as "Formula di resistenza".
					// This is the one sheet in this method that calls worksheet.Save() itself.
					Excel.SetColumnWidth(worksheet, 1, 25);
					worksheet.Save();
				}
			}

			// Unlike Fognatura, the Punti sheet is added only after getObjects returns an array,
			// so a null result leaves no Punti sheet in the workbook at all.
			if (flag)
			{
				global::selbeZa.csiObject[] objects = component.getObjects(523);
				if (objects != null)
				{
					Excel.AddWorksheet(spreadsheetDocument, "Punti");
					Worksheet worksheet2 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, 1u, "X", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 3u, 1u, "Y", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 4u, 1u, "Z", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, 2u, "[m]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 3u, 2u, "[m]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 4u, 2u, "[m]", styleId2);
					// Rows 1 and 2 hold labels and units, so object n goes to row n+2; for
					// example, the first point lands in row 3. Every element must be a
					// csiPuntoTopografico: the as-cast gives null otherwise, and the next line
					// throws.
					for (uint num = 1u; num <= objects.Length; num++)
					{
						selbeZa.csiPuntoTopografico csiPuntoTopografico = objects[num - 1] as selbeZa.csiPuntoTopografico;
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, num + 2, csiPuntoTopografico.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, num + 2, csiPuntoTopografico.getX(0), styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 3u, num + 2, csiPuntoTopografico.getY(0), styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 4u, num + 2, csiPuntoTopografico.getZ(0), styleId4);
					}
				}
				else
				{
					flag = false;
				}
			}

			// Uses the same two-row header as Punti, with Funzione as text in column D and Salto
			// in column E. readPozzettiFognatura reads this sheet from row 3 and uses columns A to
			// D.
			if (flag2)
			{
				global::selbeZa.csiObject[] objects2 = component.getObjects(116);
				if (objects2 != null)
				{
					Excel.AddWorksheet(spreadsheetDocument, "Pozzetti");
					Worksheet worksheet3 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 1u, "X", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 3u, 1u, "Y", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 4u, 1u, "Funzione", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 5u, 1u, "Salto", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 2u, "[m]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 3u, 2u, "[m]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 5u, 2u, "[m]", styleId2);
					for (uint num2 = 1u; num2 <= objects2.Length; num2++)
					{
						// Every element must be a csiPozzettoFogna. Any other type makes the
						// as-cast return null, and the next access throws.
						selbeZa.csiPozzettoFogna csiPozzettoFogna = objects2[num2 - 1] as selbeZa.csiPozzettoFogna;
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, num2 + 2, csiPozzettoFogna.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, num2 + 2, csiPozzettoFogna.getX(0), styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 3u, num2 + 2, csiPozzettoFogna.getY(0), styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 4u, num2 + 2, csiPozzettoFogna.Funzione);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 5u, num2 + 2, csiPozzettoFogna.Salto, styleId4);
					}
				}
				else
				{
					flag2 = false;
				}
			}

			if (flag3)
			{
				global::selbeZa.csiObject[] objects3 = component.getObjects(115);
				if (objects3 != null)
				{
					Excel.AddWorksheet(spreadsheetDocument, "Collettori");
					Worksheet worksheet4 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 2u, 1u, "Tipologia", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 3u, 1u, "Pendenza", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 4u, 1u, "Qnera", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 5u, 1u, "Ac", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 6u, 1u, "Coeff.afflusso", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 7u, 1u, "Wp", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 8u, 1u, "Tr", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 9u, 1u, "Coordinate", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 3u, 2u, "[%]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 4u, 2u, "[l/s]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 5u, 2u, "[mq]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 7u, 2u, "[mc/ha]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 8u, 2u, "[min]", styleId2);
					for (uint num3 = 1u; num3 <= objects3.Length; num3++)
					{
						selbeZa.csiCollettoreScarico csiCollettoreScarico = objects3[num3 - 1] as selbeZa.csiCollettoreScarico;
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 1u, num3 + 2, csiCollettoreScarico.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 2u, num3 + 2, csiCollettoreScarico.Tipologia);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 3u, num3 + 2, csiCollettoreScarico.pendenza, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 4u, num3 + 2, csiCollettoreScarico.Qn, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 5u, num3 + 2, csiCollettoreScarico.Ac, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 6u, num3 + 2, csiCollettoreScarico.Phi, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 7u, num3 + 2, csiCollettoreScarico.Wp, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 8u, num3 + 2, csiCollettoreScarico.tr, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 9u, num3 + 2, csiCollettoreScarico.saveCoords(csiCollettoreScarico.loadCoords()));
					}

					Excel.SetColumnWidth(worksheet4, 2, 30);
					Excel.SetColumnWidth(worksheet4, 3, 10);
					Excel.SetColumnWidth(worksheet4, 4, 10);
					Excel.SetColumnWidth(worksheet4, 5, 10);
					Excel.SetColumnWidth(worksheet4, 6, 10);
					Excel.SetColumnWidth(worksheet4, 7, 10);
					Excel.SetColumnWidth(worksheet4, 8, 10);
					Excel.SetColumnWidth(worksheet4, 9, 50);
				}
				else
				{
					flag3 = false;
				}
			}

			// The rain table and the three checks all call getObjects(115) again and list the same
			// collection as the Collettori sheet, each showing different members. Only the
			// Collettori sheet is read back on import.
			if (value2)
			{
				global::selbeZa.csiObject[] objects4 = component.getObjects(115);
				if (objects4 != null)
				{
					// The sheet name TabellaPioggia has no spaces, unlike the option key "Tabella
					// di pioggia" that enables it. Any lookup by sheet name must use this
					// spelling.
					Excel.AddWorksheet(spreadsheetDocument, "TabellaPioggia");
					Worksheet worksheet5 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 2u, 1u, "Tipologia", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 3u, 1u, "Actot", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 4u, 1u, "Phi", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 5u, 1u, "Wp", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 6u, 1u, "u", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 7u, 1u, "tr", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 8u, 1u, "intensità", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 9u, 1u, "Qp", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 3u, 2u, "[ha]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 5u, 2u, "[mc]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 6u, 2u, "[l/s/ha]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 7u, 2u, "[min]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 8u, 2u, "[mm/h]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 9u, 2u, "[mc/s]", styleId2);
					for (uint num4 = 1u; num4 <= objects4.Length; num4++)
					{
						selbeZa.csiCollettoreScarico csiCollettoreScarico2 = objects4[num4 - 1] as selbeZa.csiCollettoreScarico;
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 1u, num4 + 2, csiCollettoreScarico2.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 2u, num4 + 2, csiCollettoreScarico2.Tipologia);
						// Columns C and D show SumAc and AvgPhi, while the Collettori sheet shows
						// Ac and Phi in its own columns E and F.
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 3u, num4 + 2, csiCollettoreScarico2.SumAc, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 4u, num4 + 2, csiCollettoreScarico2.AvgPhi, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 5u, num4 + 2, csiCollettoreScarico2.Wp, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 6u, num4 + 2, csiCollettoreScarico2.u, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 7u, num4 + 2, csiCollettoreScarico2.tr, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 8u, num4 + 2, csiCollettoreScarico2.intensità, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 9u, num4 + 2, csiCollettoreScarico2.Qpt, styleId4);
					}

					Excel.SetColumnWidth(worksheet5, 2, 30);
					Excel.SetColumnWidth(worksheet5, 3, 10);
					Excel.SetColumnWidth(worksheet5, 4, 10);
					Excel.SetColumnWidth(worksheet5, 5, 10);
					Excel.SetColumnWidth(worksheet5, 6, 10);
					Excel.SetColumnWidth(worksheet5, 7, 10);
					Excel.SetColumnWidth(worksheet5, 8, 10);
				}
				else
				{
					value2 = false;
				}
			}

			// This check is on by default, so it is written whenever getObjects(115) returns an
			// array, unless its option holds text other than "true".
			if (value3)
			{
				global::selbeZa.csiObject[] objects5 = component.getObjects(115);
				if (objects5 != null)
				{
					Excel.AddWorksheet(spreadsheetDocument, "VerificaPortateMassime");
					Worksheet worksheet6 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 2u, 1u, "Tipologia", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 3u, 1u, "Q", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 4u, 1u, "h", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 5u, 1u, "Gr", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 6u, 1u, "V", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 3u, 2u, "[mc/s]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 4u, 2u, "[cm]", styleId2);
					// Column E still gets a unit cell, written as an empty string with styleId2,
					// so all four unit cells of row 2 carry the same style.
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 5u, 2u, "", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 6u, 2u, "[m/s]", styleId2);
					for (uint num5 = 1u; num5 <= objects5.Length; num5++)
					{
						selbeZa.csiCollettoreScarico csiCollettoreScarico3 = objects5[num5 - 1] as selbeZa.csiCollettoreScarico;
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 1u, num5 + 2, csiCollettoreScarico3.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 2u, num5 + 2, csiCollettoreScarico3.Tipologia);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 3u, num5 + 2, csiCollettoreScarico3.Qo, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 4u, num5 + 2, csiCollettoreScarico3.h, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 5u, num5 + 2, csiCollettoreScarico3.Gr, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 6u, num5 + 2, csiCollettoreScarico3.V, styleId4);
					}

					Excel.SetColumnWidth(worksheet6, 2, 30);
					Excel.SetColumnWidth(worksheet6, 3, 10);
					Excel.SetColumnWidth(worksheet6, 4, 10);
					Excel.SetColumnWidth(worksheet6, 5, 10);
					Excel.SetColumnWidth(worksheet6, 6, 10);
				}
				else
				{
					value3 = false;
				}
			}

			// Same layout as VerificaPortateMassime, except that column C takes Qnt and column F
			// takes Vmin in place of Qo and V. h and Gr are the same members in both sheets.
			if (value4)
			{
				global::selbeZa.csiObject[] objects6 = component.getObjects(115);
				if (objects6 != null)
				{
					Excel.AddWorksheet(spreadsheetDocument, "VerificaPortateNere");
					Worksheet worksheet7 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 2u, 1u, "Tipologia", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 3u, 1u, "Q", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 4u, 1u, "h", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 5u, 1u, "Gr", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 6u, 1u, "V", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 3u, 2u, "[mc/s]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 4u, 2u, "[cm]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 5u, 2u, "", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 6u, 2u, "[m/s]", styleId2);
					for (uint num6 = 1u; num6 <= objects6.Length; num6++)
					{
						selbeZa.csiCollettoreScarico csiCollettoreScarico4 = objects6[num6 - 1] as selbeZa.csiCollettoreScarico;
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 1u, num6 + 2, csiCollettoreScarico4.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 2u, num6 + 2, csiCollettoreScarico4.Tipologia);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 3u, num6 + 2, csiCollettoreScarico4.Qnt, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 4u, num6 + 2, csiCollettoreScarico4.h, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 5u, num6 + 2, csiCollettoreScarico4.Gr, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 6u, num6 + 2, csiCollettoreScarico4.Vmin, styleId4);
					}

					Excel.SetColumnWidth(worksheet7, 2, 30);
					Excel.SetColumnWidth(worksheet7, 3, 10);
					Excel.SetColumnWidth(worksheet7, 4, 10);
					Excel.SetColumnWidth(worksheet7, 5, 10);
					Excel.SetColumnWidth(worksheet7, 6, 10);
				}
				else
				{
					value4 = false;
				}
			}

			// The peak check has only five columns: after the name and type come Qntp, hnp and
			// Vnp, with no Gr column. Its unit row covers columns C to E.
			if (value5)
			{
				global::selbeZa.csiObject[] objects7 = component.getObjects(115);
				if (objects7 != null)
				{
					Excel.AddWorksheet(spreadsheetDocument, "VerificaPortateNerePunta");
					Worksheet worksheet8 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 2u, 1u, "Tipologia", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 3u, 1u, "Q", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 4u, 1u, "h", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 5u, 1u, "V", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 3u, 2u, "[mc/s]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 4u, 2u, "[cm]", styleId2);
					Excel.SetCellValue(spreadsheetDocument, worksheet8, 5u, 2u, "[m/s]", styleId2);
					for (uint num7 = 1u; num7 <= objects7.Length; num7++)
					{
						selbeZa.csiCollettoreScarico csiCollettoreScarico5 = objects7[num7 - 1] as selbeZa.csiCollettoreScarico;
						Excel.SetCellValue(spreadsheetDocument, worksheet8, 1u, num7 + 2, csiCollettoreScarico5.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet8, 2u, num7 + 2, csiCollettoreScarico5.Tipologia);
						Excel.SetCellValue(spreadsheetDocument, worksheet8, 3u, num7 + 2, csiCollettoreScarico5.Qntp, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet8, 4u, num7 + 2, csiCollettoreScarico5.hnp, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet8, 5u, num7 + 2, csiCollettoreScarico5.Vnp, styleId4);
					}

					Excel.SetColumnWidth(worksheet8, 2, 30);
					Excel.SetColumnWidth(worksheet8, 3, 10);
					Excel.SetColumnWidth(worksheet8, 4, 10);
					Excel.SetColumnWidth(worksheet8, 5, 10);
				}
				else
				{
					value5 = false;
				}
			}

			// Profili uses id 5026 with a two-row header. Column F holds the text that
			// getDescriptionList builds from each profile's Elementi, and readProfili passes that
			// text to getLinkList on import.
			if (value6)
			{
				global::selbeZa.csiObject[] objects8 = component.getObjects(5026);
				if (objects8 != null)
				{
					Excel.AddWorksheet(spreadsheetDocument, "Profili");
					Worksheet worksheet9 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet9, 1u, 1u, "Nome", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet9, 2u, 1u, "Descrizione", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet9, 3u, 1u, "ScalaX", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet9, 4u, 1u, "ScalaY", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet9, 5u, 1u, "Fondamentale", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet9, 6u, 1u, "Elementi", styleId);
					Excel.SetCellValue(spreadsheetDocument, worksheet9, 5u, 2u, "[m]", styleId2);
					for (uint num8 = 1u; num8 <= objects8.Length; num8++)
					{
						selbeZa.csiProfilo csiProfilo = objects8[num8 - 1] as selbeZa.csiProfilo;
						Excel.SetCellValue(spreadsheetDocument, worksheet9, 1u, num8 + 2, csiProfilo.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet9, 2u, num8 + 2, csiProfilo.Descrizione);
						Excel.SetCellValue(spreadsheetDocument, worksheet9, 3u, num8 + 2, csiProfilo.ScalaDistanze, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet9, 4u, num8 + 2, csiProfilo.ScalaQuote, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet9, 5u, num8 + 2, csiProfilo.Fondamentale, styleId4);
						Excel.SetCellValue(spreadsheetDocument, worksheet9, 6u, num8 + 2, selbeZa.csiObjectInSelection.getDescriptionList(csiProfilo.Elementi));
					}

					// Columns A to F, the six written above, are sized with SetColumnBestFit
					// instead of the fixed widths the other sheets use.
					for (int i = 1; i <= 6; i++)
					{
						Excel.SetColumnBestFit(worksheet9, i);
					}
				}
				else
				{
					value6 = false;
				}
			}

			// Save comes before Close, and both are reached only if every enabled section finished
			// without an exception.
			spreadsheetDocument.Save();
			spreadsheetDocument.Close();
		}

		/// <summary>
		/// Writes a water-network workbook. Each options entry is matched by prefix with
		/// StartsWith, so "Punti" also matches "Punti extra", and a null array throws in the
		/// foreach. Sheets come in the fixed order Territorio, Acquedotto, Calcolo, Punti,
		/// Pozzetti, Condotte, VerificaPortateMassime, each only when its flag is set. The header
		/// style is applied to them by sheet name at the end.
		/// </summary>
		public static void exportAcq(selbeZa.csiComponent component, string filenameOut, string[] options)
		{
			SpreadsheetDocument spreadsheetDocument = Excel.CreateWorkbook(filenameOut);
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			bool flag5 = false;
			bool flag6 = false;
			bool flag7 = false;
			string[] array = options;
			// Every string is tested against all seven prefixes. The order of the entries does not
			// matter, and a duplicate entry only sets the same flag again.
			foreach (string text in array)
			{
				if (text.StartsWith("Territorio"))
				{
					flag = true;
				}

				if (text.StartsWith("Acquedotto"))
				{
					flag2 = true;
				}

				if (text.StartsWith("Calcolo"))
				{
					flag3 = true;
				}

				if (text.StartsWith("Punti"))
				{
					flag4 = true;
				}

				if (text.StartsWith("Pozzetti"))
				{
					flag5 = true;
				}

				if (text.StartsWith("Condotte"))
				{
					flag6 = true;
				}

				if (text.StartsWith("Verifiche"))
				{
					flag7 = true;
				}
			}

			// Unlike exportFgn, each sheet here is added before its object or collection is
			// checked. A missing object or a null array still leaves an empty sheet with that
			// name.
			Excel.AddBasicStyles(spreadsheetDocument);
			if (flag)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Territorio");
				selbeZa.csiTerritorio csiTerritorio = (selbeZa.csiTerritorio)component.getTerritorio();
				if (csiTerritorio != null)
				{
					Worksheet worksheet = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					// Territorio is laid out vertically: labels with the unit inside the text run
					// down column A, and values run down column B with style 0.
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 1u, "Xo[m]");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 2u, "Yo[m]");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 3u, "B[m]");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 4u, "H[m]");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 1u, csiTerritorio.getX(), 0u);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 2u, csiTerritorio.getY(), 0u);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 3u, csiTerritorio.Lunghezza, 0u);
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 4u, csiTerritorio.Larghezza, 0u);
					worksheet.Save();
				}
			}

			if (flag2)
			{
				// Only the Nome, Tipo and Ambito members are written, to B1 to B3 under labels in
				// A1 to A3, the same cells the sewer Fognatura sheet uses for them.
				Excel.AddWorksheet(spreadsheetDocument, "Acquedotto");
				// The main object is cast to csiFognatura here as well. An object of another
				// type throws InvalidCastException.
				selbeZa.csiFognatura csiFognatura = (selbeZa.csiFognatura)component.getMainObject();
				if (csiFognatura != null)
				{
					Worksheet worksheet2 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, 1u, "Nome");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, 2u, "Tipo");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, 3u, "Ambito");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, 1u, csiFognatura.Nome);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, 2u, csiFognatura.Tipo);
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, 3u, csiFognatura.Ambito);
					worksheet2.Save();
				}
			}

			if (flag3)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Calcolo");
				selbeZa.csiCalcoloReteFognatura csiCalcoloReteFognatura = (selbeZa.csiCalcoloReteFognatura)component.getObject(3134, 1);
				if (csiCalcoloReteFognatura != null)
				{
					Worksheet worksheet3 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					// Calcolo lists its labels down column A and its values down column B.
					// Cotecchia and Precisione go in as text through double.ToString(), which uses
					// the current culture, so the decimal separator follows the machine's regional
					// settings.
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 1u, "Metodo");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 2u, "Cotecchia");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 3u, "FormulaK");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 4u, "Formula di resistenza");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 5u, "Precisione");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 1u, csiCalcoloReteFognatura.Metodo);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 2u, csiCalcoloReteFognatura.Cotecchia.ToString());
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 3u, csiCalcoloReteFognatura.FormulaK);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 4u, csiCalcoloReteFognatura.Formula);
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 5u, csiCalcoloReteFognatura.Precisione.ToString());
					Excel.SetColumnWidth(worksheet3, 1, 25);
					Excel.SetColumnWidth(worksheet3, 2, 25);
				}
			}

			if (flag4)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Punti");
				global::selbeZa.csiObject[] objects = component.getObjects(523);
				if (objects != null)
				{
					Worksheet worksheet4 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 1u, 1u, "Nome");
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 2u, 1u, "X");
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 3u, 1u, "Y");
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 4u, 1u, "Z");
					// This Punti sheet has a single header row, so object n goes to row n+1.
					// importAcq reads the sheet back through readPunti starting at row 2.
					for (uint num = 1u; num <= objects.Length; num++)
					{
						selbeZa.csiPuntoTopografico csiPuntoTopografico = objects[num - 1] as selbeZa.csiPuntoTopografico;
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 1u, num + 1, csiPuntoTopografico.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 2u, num + 1, csiPuntoTopografico.getX(0), 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 3u, num + 1, csiPuntoTopografico.getY(0), 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 4u, num + 1, csiPuntoTopografico.getZ(0), 0u);
					}
				}
			}

			if (flag5)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Pozzetti");
				global::selbeZa.csiObject[] objects2 = component.getObjects(116);
				if (objects2 != null)
				{
					Worksheet worksheet5 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 1u, 1u, "Nome");
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 2u, 1u, "X");
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 3u, 1u, "Y");
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 4u, 1u, "Funzione");
					Excel.SetCellValue(spreadsheetDocument, worksheet5, 5u, 1u, "Salto");
					// Rows start at 2, with X and Y in columns B and C as numbers in style 0,
					// Funzione as text in D and Salto in E.
					for (uint num2 = 1u; num2 <= objects2.Length; num2++)
					{
						selbeZa.csiPozzettoFogna csiPozzettoFogna = objects2[num2 - 1] as selbeZa.csiPozzettoFogna;
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 1u, num2 + 1, csiPozzettoFogna.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 2u, num2 + 1, csiPozzettoFogna.getX(0), 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 3u, num2 + 1, csiPozzettoFogna.getY(0), 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 4u, num2 + 1, csiPozzettoFogna.Funzione);
						Excel.SetCellValue(spreadsheetDocument, worksheet5, 5u, num2 + 1, csiPozzettoFogna.Salto, 0u);
					}
				}
			}

			if (flag6)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Condotte");
				global::selbeZa.csiObject[] objects3 = component.getObjects(115);
				if (objects3 != null)
				{
					Worksheet worksheet6 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					// Units are part of the header text here, not a second row, so the data starts
					// at row 2.
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 1u, 1u, "Nome");
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 2u, 1u, "Tipologia");
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 3u, 1u, "Pendenza[%]");
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 4u, 1u, "Qnera[l/s]");
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 5u, 1u, "Ac[mq]");
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 6u, 1u, "Coeff.afflusso");
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 7u, 1u, "Q[mc/s]");
					Excel.SetCellValue(spreadsheetDocument, worksheet6, 8u, 1u, "V[m/s]");
					for (uint num3 = 1u; num3 <= objects3.Length; num3++)
					{
						selbeZa.csiCollettoreScarico csiCollettoreScarico = objects3[num3 - 1] as selbeZa.csiCollettoreScarico;
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 1u, num3 + 1, csiCollettoreScarico.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 2u, num3 + 1, csiCollettoreScarico.Tipologia);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 3u, num3 + 1, csiCollettoreScarico.pendenza, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 4u, num3 + 1, csiCollettoreScarico.Qn, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 5u, num3 + 1, csiCollettoreScarico.Ac, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 6u, num3 + 1, csiCollettoreScarico.Phi, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 7u, num3 + 1, csiCollettoreScarico.Qo, 0u);
						// V is rounded to two decimals with Math.Round, which by default rounds a
						// midpoint to the even neighbour: 0.125 becomes 0.12. The other numeric
						// columns are written unrounded.
						Excel.SetCellValue(spreadsheetDocument, worksheet6, 8u, num3 + 1, Math.Round(csiCollettoreScarico.V, 2), 0u);
					}

					Excel.SetColumnWidth(worksheet6, 2, 50);
					Excel.SetColumnWidth(worksheet6, 3, 20);
					Excel.SetColumnWidth(worksheet6, 4, 20);
					Excel.SetColumnWidth(worksheet6, 5, 20);
					Excel.SetColumnWidth(worksheet6, 6, 20);
					Excel.SetColumnWidth(worksheet6, 7, 20);
					Excel.SetColumnWidth(worksheet6, 8, 20);
				}
			}

			if (flag7)
			{
				// The "Verifiche" option builds a sheet named VerificaPortateMassime, which has a
				// two-row header with units in row 2. Its data therefore starts at row 3, unlike
				// the other water sheets.
				Excel.AddWorksheet(spreadsheetDocument, "VerificaPortateMassime");
				global::selbeZa.csiObject[] objects4 = component.getObjects(115);
				if (objects4 != null)
				{
					Worksheet worksheet7 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 1u, 1u, "Nome");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 2u, 1u, "Tipologia");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 3u, 1u, "Q");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 4u, 1u, "h");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 5u, 1u, "Gr");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 6u, 1u, "V");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 3u, 2u, "[mc/s]");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 4u, 2u, "[cm]");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 5u, 2u, "");
					Excel.SetCellValue(spreadsheetDocument, worksheet7, 6u, 2u, "[m/s]");
					for (uint num4 = 1u; num4 <= objects4.Length; num4++)
					{
						selbeZa.csiCollettoreScarico csiCollettoreScarico2 = objects4[num4 - 1] as selbeZa.csiCollettoreScarico;
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 1u, num4 + 2, csiCollettoreScarico2.Nome);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 2u, num4 + 2, csiCollettoreScarico2.Tipologia);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 3u, num4 + 2, csiCollettoreScarico2.Qo, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 4u, num4 + 2, csiCollettoreScarico2.h, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 5u, num4 + 2, csiCollettoreScarico2.Gr, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet7, 6u, num4 + 2, csiCollettoreScarico2.V, 0u);
					}

					Excel.SetColumnWidth(worksheet7, 2, 50);
					Excel.SetColumnWidth(worksheet7, 3, 20);
					Excel.SetColumnWidth(worksheet7, 4, 20);
					Excel.SetColumnWidth(worksheet7, 5, 20);
					Excel.SetColumnWidth(worksheet7, 6, 20);
				}
			}

			// The header style is created after every sheet exists, because ApplyFormat finds its
			// target by sheet name. Each block repeats the flag test that created its sheet.
			// Calcolo is formatted down A1 to A5, where its labels are. The other sheets are
			// formatted across row 1 for as many columns as they have labels; Condotte, for
			// example, covers columns 1 to 8. Territorio and Acquedotto headers stay unformatted.
			uint styleId = Excel.AddFormat(spreadsheetDocument, 0u, 1u, 1u);
			if (flag3)
			{
				for (uint index = 1u; index <= 5; index++)
				{
					Excel.ApplyFormat(spreadsheetDocument, "Calcolo", "A", index, styleId);
				}
			}

			if (flag4)
			{
				for (uint index2 = 1u; index2 <= 4; index2++)
				{
					Excel.ApplyFormat(spreadsheetDocument, "Punti", index2, 1u, styleId);
				}
			}

			if (flag5)
			{
				for (uint index3 = 1u; index3 <= 5; index3++)
				{
					Excel.ApplyFormat(spreadsheetDocument, "Pozzetti", index3, 1u, styleId);
				}
			}

			if (flag6)
			{
				for (uint index4 = 1u; index4 <= 8; index4++)
				{
					Excel.ApplyFormat(spreadsheetDocument, "Condotte", index4, 1u, styleId);
				}
			}

			if (flag7)
			{
				for (uint index5 = 1u; index5 <= 6; index5++)
				{
					Excel.ApplyFormat(spreadsheetDocument, "VerificaPortateMassime", index5, 1u, styleId);
				}
			}

			// The file is written only here. No null check follows CreateWorkbook in this method,
			// so a null result fails at the first use of the document.
			spreadsheetDocument.Save();
			spreadsheetDocument.Close();
		}

		/// <summary>
		/// Writes the sheets ElencoPrezzi, Computo, Sommario and Capitoli from ids 101, 102, 122
		/// and 189, selected by option prefixes. Each sheet has one header row, so item n sits on
		/// row n+1. Each sheet is added even when getObjects returns null, in which case it stays
		/// empty.
		/// </summary>
		public static void exportComputo(selbeZa.csiComponent component, string filenameOut, string[] options)
		{
			SpreadsheetDocument spreadsheetDocument = Excel.CreateWorkbook(filenameOut);
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			string[] array = options;
			foreach (string text in array)
			{
				if (text.StartsWith("Elenco prezzi"))
				{
					flag = true;
				}

				if (text.StartsWith("Computo"))
				{
					flag2 = true;
				}

				if (text.StartsWith("Sommario"))
				{
					flag3 = true;
				}

				if (text.StartsWith("Capitoli"))
				{
					flag4 = true;
				}
			}

			Excel.AddBasicStyles(spreadsheetDocument);
			if (flag)
			{
				Excel.AddWorksheet(spreadsheetDocument, "ElencoPrezzi");
				global::selbeZa.csiObject[] objects = component.getObjects(101);
				if (objects != null)
				{
					Worksheet worksheet = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 1u, "Articolo");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 1u, "Descrizione");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 1u, "UnMisura");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 1u, "Prezzo");
					// Each element is as-cast to csiVoceElencoPrezzi. An element of another type
					// gives null, and reading Articolo then throws.
					for (uint num = 1u; num <= objects.Length; num++)
					{
						selbeZa.csiVoceElencoPrezzi csiVoceElencoPrezzi = objects[num - 1] as selbeZa.csiVoceElencoPrezzi;
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, num + 1, csiVoceElencoPrezzi.Articolo);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, num + 1, csiVoceElencoPrezzi.Descrizione);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, num + 1, csiVoceElencoPrezzi.UnMisura);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, num + 1, csiVoceElencoPrezzi.Prezzo, 0u);
					}

					Excel.SetColumnWidth(worksheet, 1, 10);
					Excel.SetColumnWidth(worksheet, 2, 50);
					Excel.SetColumnWidth(worksheet, 3, 10);
					Excel.SetColumnWidth(worksheet, 4, 10);
				}
			}

			if (flag2)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Computo");
				global::selbeZa.csiObject[] objects2 = component.getObjects(102);
				if (objects2 != null)
				{
					Worksheet worksheet2 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, 1u, "Num");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, 1u, "Articolo");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 3u, 1u, "Descrizione");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 4u, 1u, "UnMisura");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 5u, 1u, "Quantita");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 6u, 1u, "Prezzo");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 7u, 1u, "Importo");
					for (uint num2 = 1u; num2 <= objects2.Length; num2++)
					{
						selbeZa.csiVoceComputo csiVoceComputo = objects2[num2 - 1] as selbeZa.csiVoceComputo;
						// Num is cast to double, like every numeric value written with style 0 in
						// this file.
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, num2 + 1, (double)csiVoceComputo.Num, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, num2 + 1, csiVoceComputo.Articolo);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 3u, num2 + 1, csiVoceComputo.Descrizione);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 4u, num2 + 1, csiVoceComputo.UnMisura);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 5u, num2 + 1, csiVoceComputo.Quantita, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 6u, num2 + 1, csiVoceComputo.Prezzo, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 7u, num2 + 1, csiVoceComputo.Importo, 0u);
					}

					Excel.SetColumnWidth(worksheet2, 1, 10);
					Excel.SetColumnWidth(worksheet2, 2, 10);
					Excel.SetColumnWidth(worksheet2, 3, 50);
					Excel.SetColumnWidth(worksheet2, 4, 10);
					Excel.SetColumnWidth(worksheet2, 5, 10);
					Excel.SetColumnWidth(worksheet2, 6, 10);
					Excel.SetColumnWidth(worksheet2, 7, 10);
				}
			}

			if (flag3)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Sommario");
				global::selbeZa.csiObject[] objects3 = component.getObjects(122);
				if (objects3 != null)
				{
					Worksheet worksheet3 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 1u, "Num");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 1u, "Articolo");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 3u, 1u, "Descrizione");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 4u, 1u, "UnMisura");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 5u, 1u, "Quantita");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 6u, 1u, "Prezzo");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 7u, 1u, "Importo");
					for (uint num3 = 1u; num3 <= objects3.Length; num3++)
					{
						selbeZa.csiVoceSommario csiVoceSommario = objects3[num3 - 1] as selbeZa.csiVoceSommario;
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, num3 + 1, (double)csiVoceSommario.Num, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, num3 + 1, csiVoceSommario.Articolo);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 3u, num3 + 1, csiVoceSommario.Descrizione);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 4u, num3 + 1, csiVoceSommario.UnMisura);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 5u, num3 + 1, csiVoceSommario.Quantita, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 6u, num3 + 1, csiVoceSommario.Prezzo, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 7u, num3 + 1, csiVoceSommario.Importo, 0u);
					}

					Excel.SetColumnWidth(worksheet3, 1, 10);
					Excel.SetColumnWidth(worksheet3, 2, 10);
					Excel.SetColumnWidth(worksheet3, 3, 50);
					Excel.SetColumnWidth(worksheet3, 4, 10);
					Excel.SetColumnWidth(worksheet3, 5, 10);
					Excel.SetColumnWidth(worksheet3, 6, 10);
					Excel.SetColumnWidth(worksheet3, 7, 10);
				}
			}

			if (flag4)
			{
				Excel.AddWorksheet(spreadsheetDocument, "Capitoli");
				// Only two columns are written, Categoria as text and Importo as a number, for
				// each csiVoceCategoriaComputo.
				global::selbeZa.csiObject[] objects4 = component.getObjects(189);
				if (objects4 != null)
				{
					Worksheet worksheet4 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 1u, 1u, "Categoria");
					Excel.SetCellValue(spreadsheetDocument, worksheet4, 2u, 1u, "Importo");
					for (uint num4 = 1u; num4 <= objects4.Length; num4++)
					{
						selbeZa.csiVoceCategoriaComputo csiVoceCategoriaComputo = objects4[num4 - 1] as selbeZa.csiVoceCategoriaComputo;
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 1u, num4 + 1, csiVoceCategoriaComputo.Categoria);
						Excel.SetCellValue(spreadsheetDocument, worksheet4, 2u, num4 + 1, csiVoceCategoriaComputo.Importo, 0u);
					}

					Excel.SetColumnWidth(worksheet4, 1, 30);
					Excel.SetColumnWidth(worksheet4, 2, 10);
				}
			}

			spreadsheetDocument.Save();
			spreadsheetDocument.Close();
		}

		/// <summary>
		/// Writes the sheets RegistrazioniAddetti, RegistrazioniMateriali and
		/// RegistrazioniAttrezzature from ids 365, 366 and 367, one header row each. Options are
		/// matched with an else-if chain, so one string sets at most one flag, tested in the order
		/// addetti, materiali, attrezzature.
		/// </summary>
		public static void exportCantiere(selbeZa.csiComponent component, string filenameOut, string[] options)
		{
			SpreadsheetDocument spreadsheetDocument = Excel.CreateWorkbook(filenameOut);
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			foreach (string text in options)
			{
				if (text.StartsWith("Registrazione addetti"))
				{
					flag = true;
				}
				else if (text.StartsWith("Registrazione materiali"))
				{
					flag2 = true;
				}
				else if (text.StartsWith("Registrazione attrezzature"))
				{
					flag3 = true;
				}
			}

			Excel.AddBasicStyles(spreadsheetDocument);
			if (flag)
			{
				Excel.AddWorksheet(spreadsheetDocument, "RegistrazioniAddetti");
				global::selbeZa.csiObject[] objects = component.getObjects(365);
				if (objects != null)
				{
					Worksheet worksheet = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, 1u, "Data");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, 1u, "Addetto");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, 1u, "Ore ordinarie");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, 1u, "Ore straordinarie");
					Excel.SetCellValue(spreadsheetDocument, worksheet, 5u, 1u, "Ore assenza");
					for (uint num = 1u; num <= objects.Length; num++)
					{
						selbeZa.csiRegistrazioneAddettoCantiere csiRegistrazioneAddettoCantiere = objects[num - 1] as selbeZa.csiRegistrazioneAddettoCantiere;
						// Data is written as text formatted by ToShortDateString in the current
						// culture. The cell is not a date value, and the same date reads
						// differently on machines with other regional settings.
						Excel.SetCellValue(spreadsheetDocument, worksheet, 1u, num + 1, csiRegistrazioneAddettoCantiere.Data.ToShortDateString());
						Excel.SetCellValue(spreadsheetDocument, worksheet, 2u, num + 1, csiRegistrazioneAddettoCantiere.Addetto);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 3u, num + 1, csiRegistrazioneAddettoCantiere.hOrd, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 4u, num + 1, csiRegistrazioneAddettoCantiere.hStr, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet, 5u, num + 1, csiRegistrazioneAddettoCantiere.hAss, 0u);
					}

					Excel.SetColumnWidth(worksheet, 1, 20);
					Excel.SetColumnWidth(worksheet, 2, 30);
					Excel.SetColumnWidth(worksheet, 3, 20);
					Excel.SetColumnWidth(worksheet, 4, 20);
					Excel.SetColumnWidth(worksheet, 5, 20);
				}
			}

			if (flag2)
			{
				Excel.AddWorksheet(spreadsheetDocument, "RegistrazioniMateriali");
				global::selbeZa.csiObject[] objects2 = component.getObjects(366);
				if (objects2 != null)
				{
					Worksheet worksheet2 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, 1u, "Data");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, 1u, "Materiale");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 3u, 1u, "Descrizione");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 4u, 1u, "Quantità");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 5u, 1u, "Costo");
					Excel.SetCellValue(spreadsheetDocument, worksheet2, 6u, 1u, "Costo totale");
					for (uint num2 = 1u; num2 <= objects2.Length; num2++)
					{
						// The as-cast needs a csiRegistrazioneMaterialeCantiere. Quantity, unit
						// cost and total cost are written as separate numbers, and no value is
						// derived here.
						selbeZa.csiRegistrazioneMaterialeCantiere csiRegistrazioneMaterialeCantiere = objects2[num2 - 1] as selbeZa.csiRegistrazioneMaterialeCantiere;
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 1u, num2 + 1, csiRegistrazioneMaterialeCantiere.Data.ToShortDateString());
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 2u, num2 + 1, csiRegistrazioneMaterialeCantiere.Materiale);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 3u, num2 + 1, csiRegistrazioneMaterialeCantiere.Descrizione);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 4u, num2 + 1, csiRegistrazioneMaterialeCantiere.Qta, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 5u, num2 + 1, csiRegistrazioneMaterialeCantiere.Costo, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet2, 6u, num2 + 1, csiRegistrazioneMaterialeCantiere.CostoTot, 0u);
					}

					Excel.SetColumnWidth(worksheet2, 1, 20);
					Excel.SetColumnWidth(worksheet2, 2, 30);
					Excel.SetColumnWidth(worksheet2, 3, 50);
					Excel.SetColumnWidth(worksheet2, 4, 20);
					Excel.SetColumnWidth(worksheet2, 5, 20);
					Excel.SetColumnWidth(worksheet2, 6, 20);
				}
			}

			if (flag3)
			{
				Excel.AddWorksheet(spreadsheetDocument, "RegistrazioniAttrezzature");
				global::selbeZa.csiObject[] objects3 = component.getObjects(367);
				if (objects3 != null)
				{
					Worksheet worksheet3 = spreadsheetDocument.WorkbookPart.WorksheetParts.Last().Worksheet;
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, 1u, "Data");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, 1u, "Attrezzatura");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 3u, 1u, "Udm");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 4u, 1u, "Quantità");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 5u, 1u, "Costo");
					Excel.SetCellValue(spreadsheetDocument, worksheet3, 6u, 1u, "Costo totale");
					for (uint num3 = 1u; num3 <= objects3.Length; num3++)
					{
						selbeZa.csiRegistrazioneAttrezzaturaCantiere csiRegistrazioneAttrezzaturaCantiere = objects3[num3 - 1] as selbeZa.csiRegistrazioneAttrezzaturaCantiere;
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 1u, num3 + 1, csiRegistrazioneAttrezzaturaCantiere.Data.ToShortDateString());
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 2u, num3 + 1, csiRegistrazioneAttrezzaturaCantiere.Attrezzatura);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 3u, num3 + 1, csiRegistrazioneAttrezzaturaCantiere.Udm);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 4u, num3 + 1, csiRegistrazioneAttrezzaturaCantiere.Qta, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 5u, num3 + 1, csiRegistrazioneAttrezzaturaCantiere.Costo, 0u);
						Excel.SetCellValue(spreadsheetDocument, worksheet3, 6u, num3 + 1, csiRegistrazioneAttrezzaturaCantiere.CostoTot, 0u);
					}

					Excel.SetColumnWidth(worksheet3, 1, 20);
					Excel.SetColumnWidth(worksheet3, 2, 30);
					Excel.SetColumnWidth(worksheet3, 3, 20);
					Excel.SetColumnWidth(worksheet3, 4, 20);
					Excel.SetColumnWidth(worksheet3, 5, 20);
					Excel.SetColumnWidth(worksheet3, 6, 20);
					// Only this sheet gets bold headers, applied by sheet name to A1 to F1 after
					// the data is written. The other two sheets keep plain headers.
					Excel.AddBold(spreadsheetDocument, "RegistrazioniAttrezzature", "A", 1u);
					Excel.AddBold(spreadsheetDocument, "RegistrazioniAttrezzature", "B", 1u);
					Excel.AddBold(spreadsheetDocument, "RegistrazioniAttrezzature", "C", 1u);
					Excel.AddBold(spreadsheetDocument, "RegistrazioniAttrezzature", "D", 1u);
					Excel.AddBold(spreadsheetDocument, "RegistrazioniAttrezzature", "E", 1u);
					Excel.AddBold(spreadsheetDocument, "RegistrazioniAttrezzature", "F", 1u);
				}
			}

			spreadsheetDocument.Save();
			spreadsheetDocument.Close();
		}

		/// <summary>
		/// Returns two fixed modes whatever component is passed. getImportOptions builds a list
		/// only for mode 1.
		/// </summary>
		public static string[] getImportMode(selbeZa.csiComponent component)
		{
			List<string> list = new List<string>();
			list.Add("Rete");
			list.Add("Profili");
			return list.ToArray();
		}

		/// <summary>
		/// For mode 1 this returns fixed lists that do not depend on data counts, unlike
		/// getExportOptions. Any other mode, or an extension containing neither "acq" nor "fgn",
		/// returns null rather than an empty array, so callers must check for null.
		/// </summary>
		public static string[] getImportOptions(selbeZa.csiComponent component, int mode)
		{
			if (mode == 1)
			{
				string modelExt = component.getModelExt();
				if (modelExt.Contains("acq"))
				{
					List<string> list = new List<string>();
					list.Add("Acquedotto");
					list.Add("Condotte");
					list.Add("Pozzetti");
					return list.ToArray();
				}

				if (modelExt.Contains("fgn"))
				{
					List<string> list2 = new List<string>();
					list2.Add("Fognatura");
					list2.Add("Collettori");
					list2.Add("Pozzetti");
					return list2.ToArray();
				}
			}

			return null;
		}

		/// <summary>
		/// Maps each sheet name to its SheetId. The file is opened read-only and disposed by using.
		/// The loop over WorksheetParts only counts: the n-th pass takes the n-th Sheet element, so
		/// the result has one entry per worksheet part. More parts than Sheet elements make
		/// ElementAt throw, and a repeated name makes Dictionary.Add throw ArgumentException.
		/// </summary>
		public static Dictionary<string, string> getSheetsList(string filenameIn)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(filenameIn, isEditable: false))
			{
				WorkbookPart workbookPart = spreadsheetDocument.WorkbookPart;
				int num = 0;
				foreach (WorksheetPart worksheetPart in workbookPart.WorksheetParts)
				{
					Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().ElementAt(num++);
					dictionary.Add(sheet.Name, sheet.SheetId);
				}
			}

			return dictionary;
		}

		/// <summary>
		/// A null options array enables all five readers. Otherwise each reader needs an exact,
		/// case-sensitive entry, so "punti" or "Punti " enables nothing. The readers run in the
		/// order Fognatura, Punti, Collettori, Pozzetti, Profili. A sheet that is not found is
		/// skipped without error.
		/// </summary>
		public static void importFgn(selbeZa.csiComponent component, string filenameIn, string[] options)
		{
			bool flag = true;
			bool flag2 = true;
			bool flag3 = true;
			bool flag4 = true;
			bool flag5 = true;
			if (options != null)
			{
				flag = options.Contains("Fognatura");
				flag2 = options.Contains("Punti");
				flag3 = options.Contains("Collettori");
				flag4 = options.Contains("Pozzetti");
				flag5 = options.Contains("Profili");
			}

			// The workbook is opened read-only and closed when the using block ends, which comes
			// before component.Save() writes the model.
			using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(filenameIn, isEditable: false))
			{
				if (flag)
				{
					// The sheet is found by exact name among the workbook's Sheet elements.
					// FirstOrDefault gives null when no sheet has that name, and the reader is
					// then skipped.
					Sheet sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Fognatura";
					}).FirstOrDefault();
					if (sheet != null)
					{
						// GetPartById resolves the sheet's relationship Id. The cast to
						// WorksheetPart throws InvalidCastException if that Id points to a part of
						// another type.
						WorksheetPart fgn = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet.Id);
						if (fgn != null)
						{
							readFognatura(component, fgn);
						}
					}
				}

				if (flag2)
				{
					Sheet sheet2 = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Punti";
					}).FirstOrDefault();
					if (sheet2 != null)
					{
						WorksheetPart punti = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet2.Id);
						if (punti != null)
						{
							readPunti(component, punti, 3);
						}
					}
				}

				if (flag3)
				{
					Sheet sheet3 = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Collettori";
					}).FirstOrDefault();
					if (sheet3 != null)
					{
						WorksheetPart wp = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet3.Id);
						if (wp != null)
						{
							readCollettori(component, wp);
						}
					}
				}

				if (flag4)
				{
					Sheet sheet4 = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Pozzetti";
					}).FirstOrDefault();
					if (sheet4 != null)
					{
						WorksheetPart wp2 = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet4.Id);
						if (wp2 != null)
						{
							readPozzettiFognatura(component, wp2);
						}
					}
				}

				if (flag5)
				{
					Sheet sheet5 = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Profili";
					}).FirstOrDefault();
					if (sheet5 != null)
					{
						WorksheetPart wp3 = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet5.Id);
						if (wp3 != null)
						{
							readProfili(component, wp3);
						}
					}
				}
			}

			// Runs even when no reader ran, so the model is saved after every call that opened the
			// file without an exception.
			component.Save();
		}

		/// <summary>
		/// Dispatches only on the exact extension ".acq" or ".fgn", dot and case included. Any
		/// other value does nothing, even when it contains "acq" or "fgn" as getExportOptions
		/// checks. importProfiliAcq is not reached from here.
		/// </summary>
		public static void import(selbeZa.csiComponent component, string filenameIn, string[] options)
		{
			if (component.getModelExt().Equals(".acq"))
			{
				importAcq(component, filenameIn, options);
			}
			else if (component.getModelExt().Equals(".fgn"))
			{
				importFgn(component, filenameIn, options);
			}
		}

		/// <summary>
		/// Unlike importFgn, options must not be null: Enumerable.Contains on a null array throws
		/// ArgumentNullException. Punti runs before Condotte and Pozzetti, and both of those look
		/// points up by name in id 523, which readPunti clears and refills. Without the Punti
		/// option they use the points the component already holds.
		/// </summary>
		public static void importAcq(selbeZa.csiComponent component, string filenameIn, string[] options)
		{
			using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(filenameIn, isEditable: false))
			{
				if (options.Contains("Acquedotto"))
				{
					Sheet sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Acquedotto";
					}).FirstOrDefault();
					if (sheet != null)
					{
						WorksheetPart wp = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet.Id);
						if (wp != null)
						{
							readAcquedotto(component, wp);
						}
					}
				}

				if (options.Contains("Punti"))
				{
					Sheet sheet2 = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Punti";
					}).FirstOrDefault();
					if (sheet2 != null)
					{
						WorksheetPart punti = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet2.Id);
						if (punti != null)
						{
							readPunti(component, punti, 2);
						}
					}
				}

				if (options.Contains("Condotte"))
				{
					Sheet sheet3 = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Condotte";
					}).FirstOrDefault();
					if (sheet3 != null)
					{
						WorksheetPart wp2 = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet3.Id);
						if (wp2 != null)
						{
							readCondotte(component, wp2);
						}
					}
				}

				if (options.Contains("Pozzetti"))
				{
					Sheet sheet4 = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Pozzetti";
					}).FirstOrDefault();
					if (sheet4 != null)
					{
						WorksheetPart wp3 = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet4.Id);
						if (wp3 != null)
						{
							readPozzettiAcquedotto(component, wp3);
						}
					}
				}
			}

			component.Save();
		}

		private static void readFognatura(selbeZa.csiComponent component, WorksheetPart wp)
		{
			selbeZa.csiFognatura csiFognatura = (selbeZa.csiFognatura)component.getMainObject();
			selbeZa.csiLeggePioggia csiLeggePioggia = (selbeZa.csiLeggePioggia)component.getObject(3122, 1);
			selbeZa.csiCalcoloReteFognatura csiCalcoloReteFognatura = (selbeZa.csiCalcoloReteFognatura)component.getObject(3134, 1);
			if (csiFognatura != null)
			{
				string sheetS = Excel.getSheetS(wp, "B1", "1");
				string sheetS2 = Excel.getSheetS(wp, "B2", "mista");
				string sheetS3 = Excel.getSheetS(wp, "B3", "lottizzazione");
				csiFognatura.Nome = sheetS;
				csiFognatura.Tipo = sheetS2;
				csiFognatura.Ambito = sheetS3;
			}

			if (csiLeggePioggia != null)
			{
				// A6 selects the parameter layout by exact comparison with the four descriptions
				// exportFgn writes. Any other text, including the fallback "monomia", stores the
				// description and reads no parameters, though H6 and I6 are still read.
				string sheetS = Excel.getSheetS(wp, "A6", "monomia");
				csiLeggePioggia.Descrizione = sheetS;
				bool value;
				bool value2;
				if (sheetS == "monomia ad un tratto")
				{
					// Worked case: when A6 is "monomia ad un tratto", B6 goes to a and C6 goes to
					// n, with "62" and "0.65" passed as their fallbacks.
					string sheetS2 = Excel.getSheetS(wp, "B6", "62");
					csiLeggePioggia.a = selbeZa.ExtConvert.ToDouble(sheetS2);
					string sheetS3 = Excel.getSheetS(wp, "C6", "0.65");
					csiLeggePioggia.n = selbeZa.ExtConvert.ToDouble(sheetS3);
				}
				else if (sheetS == "monomia a due tratti")
				{
					// The two-step layout reads the same B6 and C6 as the one-step case and adds
					// D6, E6 and F6 for to, a1 and n1. These are the cells exportFgn fills for
					// this description.
					string sheetS4 = Excel.getSheetS(wp, "B6", "62");
					csiLeggePioggia.a = selbeZa.ExtConvert.ToDouble(sheetS4);
					string sheetS5 = Excel.getSheetS(wp, "C6", "0.65");
					csiLeggePioggia.n = selbeZa.ExtConvert.ToDouble(sheetS5);
					string sheetS6 = Excel.getSheetS(wp, "D6", "15");
					csiLeggePioggia.to = selbeZa.ExtConvert.ToDouble(sheetS6);
					string sheetS18 = Excel.getSheetS(wp, "E6", "60");
					csiLeggePioggia.a1 = selbeZa.ExtConvert.ToDouble(sheetS18);
					string sheetS19 = Excel.getSheetS(wp, "F6", "0.6");
					csiLeggePioggia.n1 = selbeZa.ExtConvert.ToDouble(sheetS19);
				}
				else if (sheetS == "a tre parametri")
				{
					string sheetS7 = Excel.getSheetS(wp, "B6", "62");
					csiLeggePioggia.a = selbeZa.ExtConvert.ToDouble(sheetS7);
					string sheetS8 = Excel.getSheetS(wp, "C6", "30");
					csiLeggePioggia.b = selbeZa.ExtConvert.ToDouble(sheetS8);
					string sheetS9 = Excel.getSheetS(wp, "D6", "0.5");
					csiLeggePioggia.m = selbeZa.ExtConvert.ToDouble(sheetS9);
				}
				else if (sheetS == "vapi")
				{
					// ParametriVAPI is stored through setVar, while ValoriVAPI and Compartimento
					// are assigned as properties. All three remain strings and are not converted.
					string sheetS10 = Excel.getSheetS(wp, "B6", "a;n");
					csiLeggePioggia.setVar("ParametriVAPI", sheetS10);
					string sheetS11 = Excel.getSheetS(wp, "C6", "62;0.65");
					csiLeggePioggia.ValoriVAPI = sheetS11;
					string sheetS12 = Excel.getSheetS(wp, "D6", "Torino, Milano, Genova");
					csiLeggePioggia.Compartimento = sheetS12;
				}

				// The bool overload of getSheetS is used for the two flags, with false as the
				// fallback. This matches exportFgn, which writes H6 and I6 only when a flag is
				// true.
				value = Excel.getSheetS(wp, "H6", false);
				csiLeggePioggia.Puppini = value;
				value2 = Excel.getSheetS(wp, "I6", false);
				csiLeggePioggia.Fantoli = value2;
			}

			// Without a calculation object the method returns here, after the main object and the
			// rain law have already been updated.
			if (csiCalcoloReteFognatura == null)
			{
				return;
			}

			// A9 selects the method. Only "Invaso-Iannelli" and "Invaso-K" read B9: the first as a
			// number into Cotecchia, the second as text into FormulaK. A12 and A15 are read for
			// every method.
			string sheetS13 = Excel.getSheetS(wp, "A9", "Invaso");
			csiCalcoloReteFognatura.Metodo = sheetS13;
			if (sheetS13 == "Invaso-Iannelli")
			{
				string sheetS14 = Excel.getSheetS(wp, "B9", "0.27");
				csiCalcoloReteFognatura.Cotecchia = selbeZa.ExtConvert.ToDouble(sheetS14);
			}
			else if (sheetS13 == "Invaso-K")
			{
				string sheetS15 = Excel.getSheetS(wp, "B9", "Desbordes");
				csiCalcoloReteFognatura.FormulaK = sheetS15;
			}

			string sheetS16 = Excel.getSheetS(wp, "A12", "Gauckler-Strickler");
			csiCalcoloReteFognatura.Formula = sheetS16;
			string sheetS17 = Excel.getSheetS(wp, "A15", "0.01");
			csiCalcoloReteFognatura.Precisione = selbeZa.ExtConvert.ToDouble(sheetS17);
		}

		private static void readAcquedotto(selbeZa.csiComponent component, WorksheetPart wp)
		{
			Excel.getSheetS(wp, "B1", "1");
			Excel.getSheetS(wp, "B2", "mista");
			Excel.getSheetS(wp, "B3", "lottizzazione");
			Excel.getSheetD(wp, "B4", 1.0);
			Excel.getSheetD(wp, "B5", 0.1);
		}

		/// <summary>
		/// Replaces all objects of id 523 with the rows of the sheet. clearData runs before any row
		/// is read, so an empty sheet still removes every existing point.
		/// </summary>
		private static void readPunti(selbeZa.csiComponent component, WorksheetPart wp, int first)
		{
			component.clearData(523);
			// Data starts at row first: 3 for the sewer Punti export, whose rows 1 and 2 hold labels
			// and units, 2 for the water one, which has no unit row. The list ends at row 1000 or at
			// the first empty name in column A.
			for (int num = first; num <= 1000; num++)
			{
				string sheetS = Excel.getSheetS(wp, "A" + num, "");
				if (sheetS.Equals(""))
				{
					break;
				}

				// B, C and D become X, Y and Z, with 0.0 passed as the fallback for each.
				double sheetD = Excel.getSheetD(wp, "B" + num, 0.0);
				double sheetD2 = Excel.getSheetD(wp, "C" + num, 0.0);
				double sheetD3 = Excel.getSheetD(wp, "D" + num, 0.0);
				selbeZa.csiPuntoTopografico csiPuntoTopografico = selbeZa.csiPuntoTopografico.add(component, sheetS, new selbeZa.point3D(sheetD, sheetD2, sheetD3));
				// A row for which add returns null is left out without stopping the loop. Each
				// point that is added gets the Stile variable "PuntoTopografico".
				if (csiPuntoTopografico != null)
				{
					csiPuntoTopografico.setVar("Stile", "PuntoTopografico");
				}
			}
		}

		/// <summary>
		/// Rebuilds id 5026 from the layout exportFgn writes to Profili: rows from 3 up to the
		/// first empty name or row 1000. Nome is in A, Descrizione in B, three numbers in C to E,
		/// and the element list in F.
		/// </summary>
		private static void readProfili(selbeZa.csiComponent component, WorksheetPart wp)
		{
			component.clearData(5026);
			for (int num = 3; num <= 1000; num++)
			{
				string sheetS = Excel.getSheetS(wp, "A" + num, "");
				if (sheetS.Equals(""))
				{
					break;
				}

				string sheetS2 = Excel.getSheetS(wp, "B" + num, "");
				double sheetD = Excel.getSheetD(wp, "C" + num, 0.0);
				double sheetD2 = Excel.getSheetD(wp, "D" + num, 0.0);
				double sheetD3 = Excel.getSheetD(wp, "E" + num, 0.0);
				string sheetS3 = Excel.getSheetS(wp, "F" + num, "");
				string linkList = selbeZa.csiObjectInSelection.getLinkList(component, sheetS3);
				// A row becomes a profile only when getLinkList returns neither null nor an empty
				// string. Otherwise the row is skipped and the loop continues. Because the
				// collection was cleared, that profile is then absent from the model.
				if (linkList != null && !(linkList == ""))
				{
					// Descrizione is passed to add and assigned again afterwards. The name and the
					// three numbers are set only when add returns an object.
					selbeZa.csiProfilo csiProfilo = selbeZa.csiProfilo.add(component, 1, sheetS2, linkList);
					if (csiProfilo != null)
					{
						csiProfilo.Nome = sheetS;
						csiProfilo.Descrizione = sheetS2;
						csiProfilo.ScalaDistanze = sheetD;
						csiProfilo.ScalaQuote = sheetD2;
						csiProfilo.Fondamentale = sheetD3;
					}
				}
			}
		}

		/// <summary>
		/// Clears id 143 and, from row 2, creates one pozzetto per row. It is placed at the X and Y
		/// of the point whose Nome matches column B, looked up in id 523. A row whose point name
		/// matches no object is skipped, so the points must already exist; importAcq reads its
		/// Punti sheet before this one.
		/// </summary>
		private static void readPozzettiAcquedotto(selbeZa.csiComponent component, WorksheetPart wp)
		{
			component.clearData(143);
			for (int num = 2; num <= 1000; num++)
			{
				string sheetS = Excel.getSheetS(wp, "A" + num, "");
				if (sheetS.Equals(""))
				{
					break;
				}

				string sheetS2 = Excel.getSheetS(wp, "B" + num, "");
				// The hard cast throws InvalidCastException if the object found is not a
				// csiPuntoTopografico. A null result passes the cast and skips the row.
				selbeZa.csiPuntoTopografico csiPuntoTopografico = (selbeZa.csiPuntoTopografico)component.getObject(523, "Nome", sheetS2);
				if (csiPuntoTopografico != null)
				{
					selbeZa.csiPozzettoAcquedotto csiPozzettoAcquedotto = selbeZa.csiPozzettoAcquedotto.add(component, new selbeZa.point3D(csiPuntoTopografico.getX(), csiPuntoTopografico.getY()));
					if (csiPozzettoAcquedotto != null)
					{
						csiPozzettoAcquedotto.Nome = sheetS;
						csiPozzettoAcquedotto.setVar("Stile", "PozzettoAcquedotto");
					}
				}
			}
		}

		/// <summary>
		/// Clears id 116 and adds one csiPozzettoFogna per row from row 3. add receives only the
		/// name from column A.
		/// </summary>
		private static void readPozzettiFognatura(selbeZa.csiComponent component, WorksheetPart wp)
		{
			component.clearData(116);
			for (int num = 3; num <= 1000; num++)
			{
				string sheetS = Excel.getSheetS(wp, "A" + num, "");
				if (sheetS.Equals(""))
				{
					break;
				}

				double sheetD = Excel.getSheetD(wp, "B" + num, 0.0);
				double sheetD2 = Excel.getSheetD(wp, "C" + num, 0.0);
				string sheetS2 = Excel.getSheetS(wp, "D" + num, "");
				selbeZa.csiPozzettoFogna csiPozzettoFogna = selbeZa.csiPozzettoFogna.add(component, sheetS);
				if (csiPozzettoFogna != null)
				{
					// X and Y are set at index 0 after creation, the same index exportFgn reads
					// with getX(0) and getY(0). Funzione comes from column D.
					csiPozzettoFogna.setX(0, sheetD);
					csiPozzettoFogna.setY(0, sheetD2);
					csiPozzettoFogna.Funzione = sheetS2;
					csiPozzettoFogna.setVar("Stile", "PozzettoFogna");
				}
			}
		}

		/// <summary>
		/// Clears id 124 and builds each pipe's polyline from point names: the start in column B,
		/// the end in column C, and any intermediate names in column D separated by spaces or
		/// semicolons. A name that matches no object of id 523 is dropped from the path.
		/// </summary>
		private static void readCondotte(selbeZa.csiComponent component, WorksheetPart wp)
		{
			selbeZa.csiObject csiObject = null;
			component.clearData(124);
			for (int num = 2; num <= 1000; num++)
			{
				string sheetS = Excel.getSheetS(wp, "A" + num, "");
				if (sheetS.Equals(""))
				{
					break;
				}

				string sheetS2 = Excel.getSheetS(wp, "B" + num, "");
				string sheetS3 = Excel.getSheetS(wp, "C" + num, "");
				string sheetS4 = Excel.getSheetS(wp, "D" + num, "");
				List<selbeZa.point3D> list = new List<selbeZa.point3D>();
				selbeZa.csiPuntoTopografico csiPuntoTopografico = (selbeZa.csiPuntoTopografico)component.getObject(523, "Nome", sheetS2);
				if (csiPuntoTopografico != null)
				{
					list.Add(new selbeZa.point3D(csiPuntoTopografico.getX(), csiPuntoTopografico.getY()));
				}

				if (!sheetS4.Equals(""))
				{
					// Worked case: B "P1", C "P4" and D "P2;P3" give the path P1, P2, P3, P4. If
					// "P3" matches no point, the path is P1, P2, P4.
					string[] array = sheetS4.Split(' ', ';');
					if (array != null && array.Length != 0)
					{
						string[] array2 = array;
						foreach (string name in array2)
						{
							csiPuntoTopografico = (selbeZa.csiPuntoTopografico)component.getObject(523, "Nome", name);
							if (csiPuntoTopografico != null)
							{
								list.Add(new selbeZa.point3D(csiPuntoTopografico.getX(), csiPuntoTopografico.getY()));
							}
						}
					}
				}

				csiPuntoTopografico = (selbeZa.csiPuntoTopografico)component.getObject(523, "Nome", sheetS3);
				if (csiPuntoTopografico != null)
				{
					list.Add(new selbeZa.point3D(csiPuntoTopografico.getX(), csiPuntoTopografico.getY()));
				}

				// At least two points must be found. With fewer, csiCondotta.add is not called for
				// this row.
				if (list.Count >= 2)
				{
					csiObject = selbeZa.csiCondotta.add(component, sheetS, list.ToArray());
				}

				if (csiObject != null)
				{
					csiObject.setVar("Stile", "Condotta");
				}
			}
		}

		private static void readCollettori(selbeZa.csiComponent component, WorksheetPart wp)
		{
			selbeZa.csiCollettoreScarico csiCollettoreScarico = null;
			component.clearData(115);
			for (int num = 3; num <= 1000; num++)
			{
				string sheetS = Excel.getSheetS(wp, "A" + num, "");
				if (sheetS.Equals(""))
				{
					break;
				}

				string sheetS2 = Excel.getSheetS(wp, "B" + num, "");
				string sheetS3 = Excel.getSheetS(wp, "C" + num, "");
				string sheetS4 = Excel.getSheetS(wp, "D" + num, "");
				string sheetS5 = Excel.getSheetS(wp, "E" + num, "");
				string sheetS6 = Excel.getSheetS(wp, "F" + num, "");
				string sheetS7 = Excel.getSheetS(wp, "G" + num, "");
				string sheetS8 = Excel.getSheetS(wp, "H" + num, "");
				string sheetS9 = Excel.getSheetS(wp, "I" + num, "");
				selbeZa.point3D[] array = selbeZa.csiRappresentazioneMultiLinea.loadCoords(component, sheetS9);
				csiCollettoreScarico = null;
				if (array != null)
				{
					csiCollettoreScarico = selbeZa.csiCollettoreScarico.add(component, sheetS, array);
				}

				if (csiCollettoreScarico != null)
				{
					csiCollettoreScarico.Tipologia = sheetS2;
					csiCollettoreScarico.Ac = selbeZa.ExtConvert.ToDouble(sheetS5);
					csiCollettoreScarico.pendenza = selbeZa.ExtConvert.ToDouble(sheetS3);
					csiCollettoreScarico.Qn = selbeZa.ExtConvert.ToDouble(sheetS4);
					csiCollettoreScarico.Phi = selbeZa.ExtConvert.ToDouble(sheetS6);
					csiCollettoreScarico.Wp = selbeZa.ExtConvert.ToDouble(sheetS7);
					// tr is parsed with Convert.ToInt16, not ExtConvert. Column H must hold a
					// whole number from -32768 to 32767. Empty text or a decimal such as "12.5"
					// throws FormatException, and an out-of-range value throws OverflowException.
					// Either way the import ends with id 115 partly rebuilt and component.Save()
					// not reached.
					csiCollettoreScarico.tr = Convert.ToInt16(sheetS8);
					csiCollettoreScarico.setVar("Stile", "CollettoreScarico");
				}
			}
		}

		/// <summary>
		/// Reads sheets named Punti, Sezioni, Picchetti and Livellette, each enabled by an exact
		/// options entry. A null options array throws ArgumentNullException at the first Contains.
		/// The Sheet variable is reused for every lookup, and component.Save() runs once after the
		/// workbook is closed.
		/// </summary>
		public static void importProfiliAcq(selbeZa.csiComponent component, string filenameIn, string[] options)
		{
			using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(filenameIn, isEditable: false))
			{
				Sheet sheet;
				if (options.Contains("Punti"))
				{
					sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Punti";
					}).FirstOrDefault();
					if (sheet != null)
					{
						WorksheetPart wp = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet.Id);
						if (wp != null)
						{
							readPuntiProfili(component, wp);
						}
					}
				}

				if (options.Contains("Sezioni"))
				{
					sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Sezioni";
					}).FirstOrDefault();
					if (sheet != null)
					{
						WorksheetPart wp2 = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet.Id);
						if (wp2 != null)
						{
							readSezioni(component, wp2);
						}
					}
				}

				Picchetto[] array = null;
				Livelletta[] array2 = null;
				if (options.Contains("Picchetti"))
				{
					sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Picchetti";
					}).FirstOrDefault();
					if (sheet != null)
					{
						WorksheetPart wp3 = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet.Id);
						if (wp3 != null)
						{
							array = readPuntiPicchetti(component, wp3);
						}
					}
				}

				if (options.Contains("Livellette"))
				{
					sheet = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(delegate(Sheet s)
					{
						return s.Name == "Livellette";
					}).FirstOrDefault();
					if (sheet != null)
					{
						WorksheetPart wp4 = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(sheet.Id);
						if (wp4 != null)
						{
							array2 = readPuntiLivellette(component, wp4);
						}
					}
				}

				if (array != null && array2 != null)
				{
					makeElementsAcq(array, array2);
				}
			}

			component.Save();
		}

		/// <summary>
		/// Works like readPunti but starts at row 6, so rows 1 to 5 of this Punti sheet are never
		/// read. It also clears every id 523 object first and stops at the first empty name or row
		/// 1000.
		/// </summary>
		private static void readPuntiProfili(selbeZa.csiComponent component, WorksheetPart wp)
		{
			component.clearData(523);
			for (int num = 6; num <= 1000; num++)
			{
				string sheetS = Excel.getSheetS(wp, "A" + num, "");
				if (sheetS.Equals(""))
				{
					break;
				}

				double sheetD = Excel.getSheetD(wp, "B" + num, 0.0);
				double sheetD2 = Excel.getSheetD(wp, "C" + num, 0.0);
				double sheetD3 = Excel.getSheetD(wp, "D" + num, 0.0);
				selbeZa.csiObject csiObject = selbeZa.csiPuntoTopografico.add(component, sheetS, new selbeZa.point3D(sheetD, sheetD2, sheetD3));
				if (csiObject != null)
				{
					csiObject.setVar("Stile", "PuntoTopografico");
				}
			}
		}

		private static void readSezioni(selbeZa.csiComponent component, WorksheetPart wp)
		{
			component.clearData(485);
		}

		private static Picchetto[] readPuntiPicchetti(selbeZa.csiComponent component, WorksheetPart wp)
		{
			List<Picchetto> list = new List<Picchetto>();
			for (int num = 6; num <= 1000; num++)
			{
				if (Excel.getSheetS(wp, "A" + num, "").Equals(""))
				{
					break;
				}

				Excel.getSheetS(wp, "B" + num, "");
				Excel.getSheetD(wp, "C" + num, 0.0);
				Excel.getSheetD(wp, "D" + num, 0.0);
				Excel.getSheetD(wp, "E" + num, 0.0);
				Excel.getSheetD(wp, "F" + num, 0.0);
				Excel.getSheetD(wp, "G" + num, 0.0);
				Excel.getSheetS(wp, "H" + num, "");
			}

			return list.ToArray();
		}

		private static Livelletta[] readPuntiLivellette(selbeZa.csiComponent component, WorksheetPart wp)
		{
			List<Livelletta> list = new List<Livelletta>();
			for (int num = 6; num <= 1000; num++)
			{
				if (Excel.getSheetS(wp, "A" + num, "").Equals(""))
				{
					break;
				}

				Excel.getSheetS(wp, "B" + num, "");
				Excel.getSheetD(wp, "C" + num, 0.0);
				Excel.getSheetD(wp, "D" + num, 0.0);
				Excel.getSheetD(wp, "E" + num, 0.0);
				Excel.getSheetS(wp, "F" + num, "");
				Excel.getSheetD(wp, "G" + num, 0.0);
				Excel.getSheetD(wp, "H" + num, 0.0);
			}

			return list.ToArray();
		}

		private static void makeElementsAcq(Picchetto[] picchetti, Livelletta[] livellette)
		{
		}
	}
}
