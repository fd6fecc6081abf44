/*
 * Checks the report runtime's export, printing, sort parsing and subreport connection handling on
 * the orders.rpt file in the test directory. Open loads that report and Export writes it to a new
 * temp file whose text is read back. Formulas and the selection-and-sort string set on the report
 * show up in that text. Printing appends to a per-printer spool file, and only the part written by
 * this print is checked.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using CrystalDecisions.Shared;
using CrystalDesignRunTimeDotNet64;
using Xunit;

namespace Tests
{
	public class ReportTests
	{
		static Application.MyReport Open()
		{
			return new Application().OpenReport(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "orders.rpt"));
		}

		static string Export(Application.MyReport report)
		{
			string file = Path.Combine(Path.GetTempPath(), "report-test-" + Guid.NewGuid() + ".xml");
			// The number is passed as it stands; the test checks only the text of the file that
			// comes out.
			report.ExportOptions().FormatType = 24;
			report.ExportOptions().DiskFileName = file;
			report.Export(false);
			return File.ReadAllText(file);
		}

		[Fact]
		public void ExportWritesFormulaAndSelectionAndPrintGoesToPrinter()
		{
			Application.MyReport report = Open();
			report.FormulaFields().GetItemByName("MinAmount").Text = "250";
			// The text before the first ~ is the record selection; each further ~ part is a field
			// followed by its direction, here {Orders.Date} descending.
			report.SQLQueryString = "{Orders.Amount} >= {@MinAmount}~{Orders.Date} desc";

			string exported = Export(report);

			Assert.Contains("format=\"HTML40\"", exported);
			Assert.Contains("<formula name=\"MinAmount\">250</formula>", exported);
			// The > of the selection comes out escaped as &gt; in the XML.
			Assert.Contains("<selection>{Orders.Amount} &gt;= {@MinAmount}</selection>", exported);
			Assert.Contains("<sort field=\"{Orders.Date}\" direction=\"crDescendingOrder\" />", exported);

			string printer = new PrintDocument().PrinterSettings.PrinterName;
			// One spool file per printer name, or "default" when no printer name is set.
			string spool = Path.Combine(Path.GetTempPath(), "CrystalDecisions.printer", (string.IsNullOrEmpty(printer) ? "default" : printer) + ".txt");
			// The spool file grows with each print, so its old length marks where this print's
			// text starts.
			long before = File.Exists(spool) ? new FileInfo(spool).Length : 0;
			report.PrintOut(false);
			string printed = File.ReadAllText(spool).Substring((int)before);
			Assert.Contains("<formula name=\"MinAmount\">250</formula>", printed);
			Assert.Equal(1, report.PrintingStatus().NumberOfRecordPrinted);
		}

		[Fact]
		public void SortEntriesTakeAscOnlyInAnyCaseAndNeedADirection()
		{
			Application.MyReport report = Open();
			// "AsC" counts as ascending in any case, while "down" gives descending like "desc".
			report.SQLQueryString = "{Orders.Amount} > 0~{Orders.Date} AsC~{Orders.Id} down";

			string exported = Export(report);
			Assert.Contains("<sort field=\"{Orders.Date}\" direction=\"crAscendingOrder\" />", exported);
			Assert.Contains("<sort field=\"{Orders.Id}\" direction=\"crDescendingOrder\" />", exported);
			// A sort part with no direction throws while the string is being set.
			Assert.Throws<IndexOutOfRangeException>(() => report.SQLQueryString = "{Orders.Amount} > 0~{Orders.Date}");
		}

		[Fact]
		public void ConnectStringKeepsPortCommaAndThenFreezesSubreportLocations()
		{
			Application.MyReport report = Open();
			Application.MyReport.MySections.MySection.MySectionReportObjects.MyReportObject obj = report.Sections().Item(2).ReportObjects().Item(2);
			Assert.Equal(ReportObjectKind.SubreportObject, obj.Kind());
			Application.MySubReport lines = obj.OpenSubreport();
			lines.FormulaFields().GetItemByName("LineTitle").Text = "\"Order lines\"";
			Assert.Equal("\"Order lines\"", lines.FormulaFields().Item(1).Text);

			// The subreport's table location is set before the connection string, and this value
			// is kept.
			lines.Database().Tables().Item(1).Location = "shop.dbo.Lines2";
			report.Database().Tables().Item(1).ConnectBufferString = "Data Source=srv,1433;Initial Catalog=shop";
			// Once the main report's connection string is set, a new subreport location does not
			// take, as the next assertion shows.
			lines.Database().Tables().Item(1).Location = "shop.dbo.Lines3";

			Assert.Equal("shop.dbo.Lines2", lines.Database().Tables().Item(1).Location);
			string exported = Export(report);
			// The comma between server and port stays inside the Data Source value instead of
			// being split off.
			Assert.Contains("<property name=\"Data Source\">srv,1433</property>", exported);
		}
	}
}
