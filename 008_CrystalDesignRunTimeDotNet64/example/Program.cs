/*
 * Example of the report-runtime wrapper (part 008): opens a report, sets a formula and a table
 * location, and exports it to a file.
 * Usage: mono ReportExample.exe [report file] [export file]
 */
using System;
using System.IO;
using CrystalDesignRunTimeDotNet64;

namespace ReportExample
{
    class Program
    {
        static void Main(string[] args)
        {
            string reportFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "orders.rpt");
            string exportFile = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "orders.pdf");

            Application.MyReport report = new Application().OpenReport(reportFile);
            report.FormulaFields().GetItemByName("MinAmount").Text = "100";
            report.Database().Tables().Item(1).Location = "shop.dbo.Orders2026";
            Application.MyReport.MyExportOptions options = report.ExportOptions();
            options.FormatType = 31;
            options.DiskFileName = exportFile;
            report.Export(false);

            Console.WriteLine("Formula MinAmount: " + report.FormulaFields().GetItemByName("MinAmount").Text);
            Console.WriteLine("Table " + report.Database().Tables().Item(1).Name + " at " + report.Database().Tables().Item(1).Location);
            Console.WriteLine("Exported to " + exportFile + ":");
            Console.WriteLine(File.ReadAllText(exportFile));
        }
    }
}
