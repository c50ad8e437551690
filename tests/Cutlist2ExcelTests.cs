/*
 * Drives the cutlist export end to end against a real workbook and database. The constructor
 * builds a fresh template and a SQLite document in a temporary folder for each instance. Run hands
 * both to Cutlist2Excel through command-line switches, and each test then reopens the saved
 * template to check what was written. xUnit builds a new instance per test, so every test starts
 * from the same untouched template and three-row Pieces table. Dispose removes the folder
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using CadIOPdf;
using ClosedXML.Excel;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    public class Cutlist2ExcelTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps repeated or parallel runs from sharing files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cutlist-" + Guid.NewGuid().ToString("N"));
        private readonly string template;
        private readonly string document;
        /// <summary>
        /// Fill of the header row; the first test derives its expected second-row tint from this
        /// colour.
        /// </summary>
        private static readonly XLColor HeaderColor = XLColor.FromArgb(0, 0, 160);

        public Cutlist2ExcelTests()
        {
            Directory.CreateDirectory(dir);
            template = Path.Combine(dir, "cutlist.xlsx");
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Debit");
                // These defined names mark where the project name and the document location go;
                // the first test expects "Cuisine" in A1 and the folder path in A2.
                sheet.DefinedNames.Add("_ProjectName", sheet.Range("A1"));
                sheet.DefinedNames.Add("_CadFileFullName", sheet.Range("A2"));
                sheet.Cell("A4").Value = "Groupe";
                // This is built-in number format 2, which Excel shows as "0.00"; the first test
                // expects column A data cells to take it from this header cell.
                sheet.Cell("A4").Style.NumberFormat.SetNumberFormatId(2);
                sheet.Cell("B4").Value = "Nom";
                sheet.Cell("C4").Value = "Longueur";
                sheet.Cell("C4").Style.NumberFormat.Format = "#,##0.0";
                sheet.Range("A4:C4").Style.Fill.BackgroundColor = HeaderColor;
                // _HeaderRange tells the export where the header row sits, and the data is
                // expected in the rows just below it, starting at row 5.
                sheet.DefinedNames.Add("_HeaderRange", sheet.Range("A4:C4"));
                workbook.SaveAs(template);
            }
            // The document is a plain SQLite file despite its extension, and its name without the
            // extension is the expected project name.
            document = Path.Combine(dir, "Cuisine.alk");
            using (var connection = new SqliteConnection("Data Source=" + document))
            {
                connection.Open();
                // Longueur is TEXT so each row can carry its length exactly as typed, with a dot
                // or a comma.
                new SqliteCommand("CREATE TABLE Pieces (Groupe TEXT, Nom TEXT, Longueur TEXT)", connection).ExecuteNonQuery();
                var insert = new SqliteCommand("INSERT INTO Pieces VALUES (@g, @n, @l)", connection);
                // The third length uses a decimal comma, and the first test expects "715,5" to
                // come out as the number 715.5.
                foreach (var row in new[] { new[] { "Caisson", "Cote", "720.5" }, new[] { "Caisson", "Fond", "560" }, new[] { "Porte", "Face", "715,5" } })
                {
                    // The same command is reused for every row, so its parameters are cleared
                    // before each row is bound.
                    insert.Parameters.Clear();
                    insert.Parameters.AddWithValue("@g", row[0]);
                    insert.Parameters.AddWithValue("@n", row[1]);
                    insert.Parameters.AddWithValue("@l", row[2]);
                    insert.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The default query takes the three columns in header order; the export overwrites the
        /// template file in place.
        /// </summary>
        private void Run(string sheet, string query = "SELECT Groupe, Nom, Longueur FROM Pieces")
        {
            new Cutlist2Excel(new[] { "-Cutlist2Excel", "-XlsxTemplateFilePath", template, "-CadDocument", document, "-SqlQuery", query, "-SheetName", sheet }).Run();
        }

        [Fact]
        public void FillsTheTemplateBelowItsHeader()
        {
            Run("Debit");
            using (var workbook = new XLWorkbook(template))
            {
                IXLWorksheet sheet = workbook.Worksheet("Debit");
                Assert.Equal("Cuisine", sheet.Cell("A1").GetString());
                Assert.Equal(dir, sheet.Cell("A2").GetString());
                Assert.Equal(new[] { "Groupe", "Nom", "Longueur" }, sheet.Range("A4:C4").Cells().Select(c => c.GetString()));
                Assert.Equal("Face", sheet.Cell("B7").GetString());
                // Row 5 holds the first database row, so C5 has 720.5, and row 7 holds Face with
                // 715.5.
                Assert.Equal(720.5, sheet.Cell("C5").GetDouble());
                Assert.Equal(715.5, sheet.Cell("C7").GetDouble());
                Assert.Equal(XLDataType.Text, sheet.Cell("B5").DataType);
                // Column formats are copied down from the header: A4's format 2 shows on A6, and
                // C4's custom format shows on C6.
                Assert.Equal("0.00", sheet.Cell("A6").Style.NumberFormat.Format);
                Assert.Equal("#,##0.0", sheet.Cell("C6").Style.NumberFormat.Format);
                // Three rows below a header at row 4 give A5:C7, while the header name stays where
                // it was.
                Assert.Equal("A5:C7", sheet.DefinedName("_InsertedData").Ranges.Single().RangeAddress.ToString(XLReferenceStyle.A1, false));
                Assert.Equal("A4:C4", sheet.DefinedName("_HeaderRange").Ranges.Single().RangeAddress.ToString(XLReferenceStyle.A1, false));

                // The first data row is white, and the second takes the header colour raised to
                // luminosity 220: a light blue with red above 200 and blue above red.
                Assert.Equal(XLColor.White, sheet.Cell("B5").Style.Fill.BackgroundColor);
                System.Drawing.Color tint = sheet.Cell("B6").Style.Fill.BackgroundColor.Color;
                Assert.Equal((System.Drawing.Color)new Privilio.HSLColor(HeaderColor.Color) { Luminosity = 220 }, tint);
                Assert.True(tint.R > 200 && tint.B > tint.R);
                Assert.True(sheet.Cell("A5").Style.Font.Bold);
            }
        }

        [Fact]
        public void ASecondRunReplacesTheRowsOfTheFirst()
        {
            Run("Debit");
            Run("Debit");
            using (var workbook = new XLWorkbook(template))
            {
                IXLWorksheet sheet = workbook.Worksheet("Debit");
                // An appending run would push the data to row 10. The same A5:C7 range, an empty
                // A8 and a last used row of 7 show the first run's rows were replaced.
                Assert.Equal("A5:C7", sheet.DefinedName("_InsertedData").Ranges.Single().RangeAddress.ToString(XLReferenceStyle.A1, false));
                Assert.Equal("Groupe", sheet.Cell("A4").GetString());
                Assert.True(sheet.Cell("A8").IsEmpty());
                Assert.Equal(7, sheet.LastRowUsed().RowNumber());
            }
        }

        [Fact]
        public void AMissingSheetFails()
        {
            // The message text, including the space before the comma, is matched exactly.
            Exception error = Assert.Throws<Exception>(() => Run("Nowhere"));
            Assert.Equal("Sheet [Nowhere] not found , missing sheet", error.Message);
        }

        [Fact]
        public void NoRowsLeaveTheWorkbookAsItWas()
        {
            // Comparing raw bytes shows the file was not even saved again when the query returns
            // no rows.
            byte[] before = File.ReadAllBytes(template);
            Run("Debit", "SELECT * FROM Pieces WHERE Nom = 'none'");
            Assert.Equal(before, File.ReadAllBytes(template));
        }
    }
}
