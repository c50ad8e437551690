/*
 * Reads rows from a database file with a SQL query and writes them into a named sheet of an xlsx
 * template, then saves the workbook. The constructor copies command-line switches into the fields,
 * and Run uses them to open the template and call GetDataTable. Run then writes a header row
 * styled like the template's _HeaderRange cells, followed by one sheet row per result row. The
 * header row and the written block are registered again under the names _HeaderRange and
 * _InsertedData, so a later run finds them and replaces the old data instead of appending to it.
 */
using CommandLine.Utility;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;

namespace CadIOPdf
{
    class Cutlist2Excel
    {
        /// <summary>
        /// Filled from the same-named switches by AnalyseCommandLine; these four stay null when
        /// their switch is absent.
        /// </summary>
        private string CommandLineXlsxTemplateFilePath;
		private string CommandLineCadDocument;
		private string CommandLineSqlQuery;
		private string CommandLineSheetName;
		/// <summary>
		/// Workbook names read and rewritten by Run: _InsertedData covers the rows written by the
		/// previous run, and _HeaderRange covers the header row whose cells supply style and number
		/// formats.
		/// </summary>
		private const string ConstInsertedDataRangeName = "_InsertedData";
		private const string ConstHeaderRangeName = "_HeaderRange";
		/// <summary>
		/// Defaults kept when the switch is absent; they are compared with the exact column names
		/// of the query result.
		/// </summary>
		private string CommandLineWoodGrainLocalizedColumnName = "SensDuFil";
		private string CommandLineGroupByLocalizedColumnName = "Groupe";


		public Cutlist2Excel(string[] args)
        {
			AnalyseCommandLine(args);
        }

		/// <summary>
		/// Null or empty args leave every field at its initial value, and each switch overwrites
		/// its field only when present.
		/// </summary>
		private void AnalyseCommandLine(string[] args)
		{
			if((args == null) ||(args.Length == 0))
				return;
			var arg = new Arguments(args);
			if (arg["XlsxTemplateFilePath"] != null)
				CommandLineXlsxTemplateFilePath = arg["XlsxTemplateFilePath"];
			if (arg["CadDocument"] != null)
				CommandLineCadDocument = arg["CadDocument"];
			if (arg["SqlQuery"] != null)
				CommandLineSqlQuery = arg["SqlQuery"];
			if (arg["SheetName"] != null)
				CommandLineSheetName = arg["SheetName"];
			if (arg["WoodGrainLocalizedColumnName"] != null)
				CommandLineWoodGrainLocalizedColumnName = arg["WoodGrainLocalizedColumnName"];
			if (arg["GroupByLocalizedColumnName"] != null)
				CommandLineGroupByLocalizedColumnName = arg["GroupByLocalizedColumnName"];
		}




		public void Run()
		{
			bool writeHeader = true;
			bool alternateRowColors = true;
			Program.RegisterSyncfusionLicense();
			ExcelEngine syncfusionExcel = new ExcelEngine();
			FileStream fileStream = new FileStream(CommandLineXlsxTemplateFilePath, FileMode.Open);
			try
			{
				IWorkbook workBook = syncfusionExcel.Excel.Workbooks.Open(fileStream);
				DataTable aDataTable = GetDataTable();
				if (aDataTable == null)
					throw new Exception("No data in  [" + CommandLineSheetName + "]");
				// An empty result returns before anything is written or saved, so the workbook is
				// left as it was.
				if (aDataTable.Rows.Count == 0)
					return;
				int columnCount = aDataTable.Rows[0].ItemArray.Length;
				int rowCount = aDataTable.Rows.Count;

				IWorksheet sheet = workBook.Worksheets[CommandLineSheetName];
				if (sheet == null)
				{
					throw new Exception("Sheet [" + CommandLineSheetName + "] not found , missing sheet");
				}
				// Both named cells are optional: for a CAD document "D:\jobs\Kitchen.mdb",
				// _CadFileFullName gets "D:\jobs" and _ProjectName gets "Kitchen".
				IRange CadFileFullName = sheet.Range["_CadFileFullName"];
				if (CadFileFullName != null)
					CadFileFullName.Text = Path.GetDirectoryName(CommandLineCadDocument);
				IRange ProjectName = sheet.Range["_ProjectName"];
				if (ProjectName != null)
					ProjectName.Text = Path.GetFileNameWithoutExtension(CommandLineCadDocument);
				IRange headers = sheet.Range[ConstHeaderRangeName];
				if (headers == null)
					throw new Exception("Heeader not found, missing range name");
				IRange headerFirstCell = sheet.Range[headers.Row, headers.Column];
				if (headerFirstCell == null)
					throw new Exception("headerFirstCell not found");
				// Removes the rows written by the previous run so that repeated runs replace the
				// data rather than stacking it.
				if( sheet.Names.Contains(ConstInsertedDataRangeName))
				{
					IRange lastInsertedData = sheet.Range[ConstInsertedDataRangeName];
					if(lastInsertedData != null)
					{
						sheet.DeleteRow(lastInsertedData.Row, lastInsertedData.Rows.Length);
					}
				}
				// Maps each template header text to that cell's number format; two header cells
				// with the same text make Add throw ArgumentException.
				Dictionary<string, string> headerNumberFormats = new Dictionary<string, string>();
				foreach (IRange header in headers)
				{
					if (header.Text != null)
						headerNumberFormats.Add(header.Text, header.NumberFormat);
				}
				Color headerBkColor = headerFirstCell.CellStyle.Color;
				double defaultRowHeight = headerFirstCell.RowHeight;
				// The new header goes one row below the template header, and that row becomes
				// beginRow.
				int startRow = headerFirstCell.LastRow;
				int startCol = headerFirstCell.Column;
				int woodGrainColIndex = -1;
				int beginRow = startRow + 1;
				IRange beginRowFirstCell = sheet.Range[beginRow, startCol];
				if (beginRowFirstCell == null)
					throw new Exception("firstCell of new Header not found");

				//-- Write Header
				if (writeHeader)
				{
					string[] colNamesArray = aDataTable.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
					for (int i = 0; i < colNamesArray.Length; ++i)
					{
						string ColumnName = colNamesArray[i];
						int currentSheetCol = startCol + i;
						IRange aCell = sheet.Range[beginRow, currentSheetCol];
						aCell.CellStyle = headerFirstCell.CellStyle;
						aCell.Text = ColumnName;

						// Records the sheet column of the wood-grain column so its data cells can
						// get the special font below.
						if (aCell.Text == CommandLineWoodGrainLocalizedColumnName)
						{
							woodGrainColIndex = currentSheetCol;
						}

						if (headerNumberFormats.ContainsKey(ColumnName))
							aCell.NumberFormat = headerNumberFormats[ColumnName];
					}

					// Re-registers _HeaderRange on the new header row, so the next run reads its
					// formats from there.
					IRange targetHeaderRange = sheet.Range[beginRow, startCol, beginRow, (startCol + colNamesArray.Length - 1)];
					sheet.Names.Add(ConstHeaderRangeName, targetHeaderRange);
				}

				//-- no need a new header, remove it
				sheet.DeleteRow(headers.Row);

				string curGroupByString =string.Empty;
				for (int rowIndex = 0; rowIndex < rowCount; ++rowIndex)
				{
					int currentSheetRow = beginRow + rowIndex;
					DataRow aRow = aDataTable.Rows[rowIndex];
					for (int columnIndex = 0; columnIndex < columnCount; ++columnIndex)
					{
						int currentSheetCol = startCol + columnIndex;
						string ColumnName = aDataTable.Columns[columnIndex].ColumnName;
						object value = aRow.ItemArray[columnIndex];
						IRange aCell = sheet.Range[currentSheetRow, currentSheetCol];
						// Every value is first written as text; only columns with a template
						// number format can be turned into numbers below.
						string str = value.ToString();
						aCell.Text = str;
						aCell.CellStyle = headerFirstCell.CellStyle;
						aCell.NumberFormat = headerFirstCell.NumberFormat;
						if (headerNumberFormats.ContainsKey(ColumnName))
						{
							aCell.NumberFormat = headerNumberFormats[ColumnName];
							// Strips "€", "$" and "%" so that, for example, "15%" is tested as
							// "15". When Privilio.ObjectTools.Helper.IsNumber accepts the
							// remainder, the cell holds a number and the column's number format
							// applies to it.
							string numberText = value.ToString();
							numberText = numberText.Replace("€", string.Empty);
							numberText = numberText.Replace("$", string.Empty);
							numberText = numberText.Replace("%", string.Empty);
							if (Privilio.ObjectTools.Helper.IsNumber(numberText))
								aCell.Number = Privilio.StringTools.Convert.ToDouble(numberText);
						}

						// For group values A, A, B, the B row's height is multiplied by 1.5
						// because the value changed from a non-empty one. Rows that continue a
						// group are reset to the header row height.
						if (ColumnName == CommandLineGroupByLocalizedColumnName)
						{
							aCell.CellStyle.Font.Bold = true;
							var entireRow = sheet.Range[currentSheetRow, startCol, currentSheetRow, (startCol + columnCount)];
							if (curGroupByString != str && !string.IsNullOrEmpty(curGroupByString))
							{
								entireRow.RowHeight *= 1.5;
							}
							else
							{
								entireRow.RowHeight = defaultRowHeight;
							}

							curGroupByString = str;
						}

						if (alternateRowColors)
						{
							// rowIndex counts from zero, so the first data row is white. Every
							// second row takes the header background converted to
							// Privilio.HSLColor, with Luminosity set to 220.
							if ((rowIndex % 2) != 0)
							{
								Privilio.HSLColor aColor = new Privilio.HSLColor(headerBkColor);
								aColor.Luminosity = 220;
								aCell.CellStyle.Color = aColor;
							}
							else
							{
								aCell.CellStyle.ColorIndex = ExcelKnownColors.White;
							}
						}

						if (currentSheetCol == woodGrainColIndex)
						{
							aCell.CellStyle.Font.FontName = "privilio";
						}
					
					}
				}
				// Covers exactly the written block: with beginRow 5, startCol 2, 3 rows and 4
				// columns, the block is rows 5–7 and columns 2–5. The next run deletes these rows.
				IRange inputContent = sheet.Range[beginRow, startCol, (beginRow + rowCount - 1), (startCol + columnCount - 1)];
				sheet.Names.Add(ConstInsertedDataRangeName, inputContent);
				sheet.UsedRange.AutofitColumns();
				sheet.Activate();
				workBook.Save();
			}
			finally
			{
				fileStream.Dispose();
				syncfusionExcel.Dispose();
			}
		}

		/// <summary>
		/// Opens the CAD document through the Jet 4.0 OLE DB provider and fills a new table with
		/// the result of the SqlQuery switch, run as given.
		/// </summary>
		public System.Data.DataTable GetDataTable()
		{
			var ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CommandLineCadDocument;

			var dataTable = new DataTable();

			using (var aConnection = new OleDbConnection(ConnectionString))
			using (var aCommand = new OleDbCommand(CommandLineSqlQuery, aConnection))
			{
				aConnection.Open();

				var adapter = new OleDbDataAdapter(aCommand);
				adapter.Fill(dataTable);
				return dataTable;
			}
		}
	}
}
