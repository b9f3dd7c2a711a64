/*
 * Spreadsheet helper over DocumentFormat.OpenXml used by the xls export and import: makes a workbook, its styles and
 * sheets, writes cell values (column and row numbers from 1) and column widths, applies formats, and reads cell
 * values back by address ("B3"), resolving shared strings.
 */
using System;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace brineLix
{
	public static class Excel
	{
		/// <summary>A new workbook with no sheets at filename (overwritten); null when it can't be created.</summary>
		public static SpreadsheetDocument CreateWorkbook(string filename)
		{
			try
			{
				SpreadsheetDocument doc = SpreadsheetDocument.Create(filename, SpreadsheetDocumentType.Workbook);
				WorkbookPart wb = doc.AddWorkbookPart();
				wb.Workbook = new Workbook(new Sheets());
				return doc;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// The stylesheet: fonts 0 normal, 1 bold; fills 0 none, 1 gray125; borders 0 none, 1 thin; cell format 0 plain.
		/// </summary>
		public static void AddBasicStyles(SpreadsheetDocument doc)
		{
			WorkbookStylesPart sp = doc.WorkbookPart.WorkbookStylesPart ?? doc.WorkbookPart.AddNewPart<WorkbookStylesPart>();
			sp.Stylesheet = new Stylesheet(
				new Fonts(
					new Font(new FontSize { Val = 11 }, new FontName { Val = "Calibri" }),
					new Font(new Bold(), new FontSize { Val = 11 }, new FontName { Val = "Calibri" })) { Count = 2 },
				new Fills(
					new Fill(new PatternFill { PatternType = PatternValues.None }),
					new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 },
				new Borders(
					new Border(new LeftBorder(), new RightBorder(), new TopBorder(), new BottomBorder(), new DiagonalBorder()),
					new Border(
						new LeftBorder { Style = BorderStyleValues.Thin },
						new RightBorder { Style = BorderStyleValues.Thin },
						new TopBorder { Style = BorderStyleValues.Thin },
						new BottomBorder { Style = BorderStyleValues.Thin },
						new DiagonalBorder())) { Count = 2 },
				new CellFormats(new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }) { Count = 1 });
			sp.Stylesheet.Save();
		}

		/// <summary>
		/// Adds a cell format (built-in number format, font, border, fill, horizontal alignment "left"/"center"/"right")
		/// and returns its style index.
		/// </summary>
		public static uint AddFormat(SpreadsheetDocument doc, uint numberFormatId, uint fontId, uint borderId, uint fillId = 0, string alignment = null)
		{
			if (doc.WorkbookPart.WorkbookStylesPart == null)
				AddBasicStyles(doc);
			Stylesheet ss = doc.WorkbookPart.WorkbookStylesPart.Stylesheet;
			CellFormat cf = new CellFormat { NumberFormatId = numberFormatId, FontId = fontId, BorderId = borderId, FillId = fillId };
			if (numberFormatId != 0) cf.ApplyNumberFormat = true;
			if (fontId != 0) cf.ApplyFont = true;
			if (borderId != 0) cf.ApplyBorder = true;
			if (fillId != 0) cf.ApplyFill = true;
			if (!string.IsNullOrEmpty(alignment))
			{
				HorizontalAlignmentValues h = alignment == "center" ? HorizontalAlignmentValues.Center
					: alignment == "right" ? HorizontalAlignmentValues.Right : HorizontalAlignmentValues.Left;
				cf.Append(new Alignment { Horizontal = h });
				cf.ApplyAlignment = true;
			}
			ss.CellFormats.Append(cf);
			ss.CellFormats.Count = (uint)ss.CellFormats.ChildElements.Count;
			ss.Save();
			return ss.CellFormats.Count.Value - 1;
		}

		/// <summary>Adds an empty sheet named name after the others (it becomes the last worksheet part).</summary>
		public static void AddWorksheet(SpreadsheetDocument doc, string name)
		{
			WorksheetPart wp = doc.WorkbookPart.AddNewPart<WorksheetPart>();
			wp.Worksheet = new Worksheet(new SheetData());
			wp.Worksheet.Save();
			Sheets sheets = doc.WorkbookPart.Workbook.GetFirstChild<Sheets>();
			uint id = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).DefaultIfEmpty(0u).Max() + 1;
			sheets.Append(new Sheet { Id = doc.WorkbookPart.GetIdOfPart(wp), SheetId = id, Name = name });
			doc.WorkbookPart.Workbook.Save();
		}

		/// <summary>The column letters of column number col (1 = "A", 27 = "AA").</summary>
		public static string ColumnName(uint col)
		{
			string s = "";
			for (; col > 0; col = (col - 1) / 26)
				s = (char)('A' + (col - 1) % 26) + s;
			return s;
		}

		private static uint ColumnIndex(string reference)
		{
			uint n = 0;
			foreach (char c in reference.TakeWhile(char.IsLetter))
				n = n * 26 + (uint)(char.ToUpperInvariant(c) - 'A' + 1);
			return n;
		}

		/// <summary>The cell at (col, row), made in row and column order when missing.</summary>
		private static Cell GetCell(Worksheet ws, uint col, uint row)
		{
			SheetData sd = ws.GetFirstChild<SheetData>();
			Row r = sd.Elements<Row>().FirstOrDefault(x => x.RowIndex.Value >= row);
			if (r == null || r.RowIndex.Value != row)
			{
				Row nr = new Row { RowIndex = row };
				if (r == null) sd.Append(nr); else sd.InsertBefore(nr, r);
				r = nr;
			}
			string reference = ColumnName(col) + row;
			Cell c = r.Elements<Cell>().FirstOrDefault(x => ColumnIndex(x.CellReference.Value) >= col);
			if (c != null && c.CellReference.Value == reference)
				return c;
			Cell nc = new Cell { CellReference = reference };
			if (c == null) r.Append(nc); else r.InsertBefore(nc, c);
			return nc;
		}

		public static void SetCellValue(SpreadsheetDocument doc, Worksheet ws, uint col, uint row, string value, uint styleIndex = 0)
		{
			Cell c = GetCell(ws, col, row);
			c.CellValue = null;
			c.RemoveAllChildren<InlineString>();
			c.DataType = CellValues.InlineString;
			c.InlineString = new InlineString(new Text(value ?? "") { Space = SpaceProcessingModeValues.Preserve });
			c.StyleIndex = styleIndex;
		}

		public static void SetCellValue(SpreadsheetDocument doc, Worksheet ws, uint col, uint row, double value, uint styleIndex = 0)
		{
			Cell c = GetCell(ws, col, row);
			c.RemoveAllChildren<InlineString>();
			c.DataType = null;
			c.CellValue = new CellValue(value.ToString("R", CultureInfo.InvariantCulture));
			c.StyleIndex = styleIndex;
		}

		public static void SetCellValue(SpreadsheetDocument doc, Worksheet ws, uint col, uint row, bool value, uint styleIndex = 0)
		{
			Cell c = GetCell(ws, col, row);
			c.RemoveAllChildren<InlineString>();
			c.DataType = CellValues.Boolean;
			c.CellValue = new CellValue(value ? "1" : "0");
			c.StyleIndex = styleIndex;
		}

		private static Column GetColumn(Worksheet ws, int col)
		{
			Columns cols = ws.GetFirstChild<Columns>();
			if (cols == null)
			{
				cols = new Columns();
				ws.InsertBefore(cols, ws.GetFirstChild<SheetData>());
			}
			Column c = cols.Elements<Column>().FirstOrDefault(x => x.Min.Value <= col && x.Max.Value >= col);
			if (c == null)
			{
				c = new Column { Min = (uint)col, Max = (uint)col, CustomWidth = true, Width = 8.43 };
				Column next = cols.Elements<Column>().FirstOrDefault(x => x.Min.Value > col);
				if (next == null) cols.Append(c); else cols.InsertBefore(c, next);
			}
			return c;
		}

		public static void SetColumnWidth(Worksheet ws, int col, double width)
		{
			Column c = GetColumn(ws, col);
			c.Width = width;
			c.CustomWidth = true;
		}

		/// <summary>Widens the column to its longest text (numbers count their written digits).</summary>
		public static void SetColumnBestFit(Worksheet ws, int col)
		{
			int len = 0;
			foreach (Cell c in ws.Descendants<Cell>().Where(x => ColumnIndex(x.CellReference.Value) == col))
				len = Math.Max(len, c.InnerText.Length);
			Column column = GetColumn(ws, col);
			column.Width = Math.Max(8.43, len * 1.1 + 2);
			column.BestFit = true;
			column.CustomWidth = true;
		}

		private static Worksheet GetWorksheet(SpreadsheetDocument doc, string sheetName)
		{
			Sheet s = doc.WorkbookPart.Workbook.Descendants<Sheet>().FirstOrDefault(x => x.Name == sheetName);
			return s == null ? null : ((WorksheetPart)doc.WorkbookPart.GetPartById(s.Id)).Worksheet;
		}

		/// <summary>Gives the cell at column col ("A") and row the style; a missing sheet is skipped.</summary>
		public static void ApplyFormat(SpreadsheetDocument doc, string sheetName, string col, uint row, uint styleIndex)
		{
			ApplyFormat(doc, sheetName, ColumnIndex(col), row, styleIndex);
		}

		public static void ApplyFormat(SpreadsheetDocument doc, string sheetName, uint col, uint row, uint styleIndex)
		{
			Worksheet ws = GetWorksheet(doc, sheetName);
			if (ws == null) return;
			GetCell(ws, col, row).StyleIndex = styleIndex;
			ws.Save();
		}

		/// <summary>Makes the cell's text bold, keeping its number format, border, fill and alignment.</summary>
		public static void AddBold(SpreadsheetDocument doc, string sheetName, string col, uint row)
		{
			Worksheet ws = GetWorksheet(doc, sheetName);
			if (ws == null) return;
			if (doc.WorkbookPart.WorkbookStylesPart == null)
				AddBasicStyles(doc);
			Cell c = GetCell(ws, ColumnIndex(col), row);
			CellFormats cfs = doc.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats;
			CellFormat old = cfs.Elements<CellFormat>().ElementAt((int)(c.StyleIndex?.Value ?? 0));
			uint style = AddFormat(doc, old.NumberFormatId?.Value ?? 0, 1, old.BorderId?.Value ?? 0, old.FillId?.Value ?? 0,
				old.Alignment?.Horizontal == null ? null : old.Alignment.Horizontal.Value.ToString().ToLowerInvariant());
			c.StyleIndex = style;
			ws.Save();
		}

		/// <summary>The text of the cell at the address, shared strings resolved; null when the cell is missing or empty.</summary>
		private static string CellText(WorksheetPart wp, string cellName)
		{
			Cell cell = wp.Worksheet.Descendants<Cell>().FirstOrDefault(c => c.CellReference == cellName);
			if (cell == null) return null;
			if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
				return cell.InlineString?.InnerText;
			if (cell.CellValue == null) return null;
			string v = cell.CellValue.Text;
			if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
			{
				WorkbookPart wb = wp.GetParentParts().OfType<WorkbookPart>().FirstOrDefault();
				SharedStringTablePart st = wb?.SharedStringTablePart;
				if (st == null) return null;
				return st.SharedStringTable.Elements<SharedStringItem>().ElementAt(int.Parse(v)).InnerText;
			}
			return v;
		}

		/// <summary>The cell's text (a number as written, invariant culture); defValue when missing or empty.</summary>
		public static string getSheetS(WorksheetPart wp, string cellName, string defValue)
		{
			string s = CellText(wp, cellName);
			return string.IsNullOrEmpty(s) ? defValue : s;
		}

		/// <summary>The cell's truth value ("1" or "true"); defValue when missing or empty.</summary>
		public static bool getSheetS(WorksheetPart wp, string cellName, bool defValue)
		{
			string s = CellText(wp, cellName);
			if (string.IsNullOrEmpty(s)) return defValue;
			return s == "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>The cell's number ("1.5" or "1,5"); defValue when missing, empty or not a number.</summary>
		public static double getSheetD(WorksheetPart wp, string cellName, double defValue)
		{
			string s = CellText(wp, cellName);
			double d;
			if (string.IsNullOrEmpty(s) || !double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return defValue;
			return d;
		}
	}
}
