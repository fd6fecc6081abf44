/*
 * Stand-in for the report runtime's CrystalDecisions.CrystalReports.Engine namespace: the real
 * renderer can't be had here. A ReportDocument loads the stand-in's XML report file (see
 * DataDefModel.cs), exports its current state (formulas, record selection, sorts, tables and
 * their locations and logons, sections, sub-reports) as that XML to a file, and prints it to the
 * stand-in's printer: the file <temp>/CrystalDecisions.printer/<printer name>.txt, to which each
 * printed copy is appended. It reads no data: HasRecords tells whether the file gives a record count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        internal ReportData m_data;

        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public PrintOptions PrintOptions { get; } = new PrintOptions();

        public void Load(string filename)
        {
            m_data = ReportData.Load(XDocument.Load(filename).Root);
        }

        public bool HasRecords { get { return m_data.Records > 0; } }

        public DataDefinition DataDefinition { get { return new DataDefinition { m_data = m_data }; } }
        public Database Database { get { return new Database { m_data = m_data }; } }
        public ReportDefinition ReportDefinition { get { return new ReportDefinition { Sections = m_data.Sections }; } }
        public ReportClientDocument ReportClientDocument { get { return new ReportClientDocument(m_data); } }

        internal XElement Render(string format)
        {
            XElement e = m_data.Save("report");
            e.SetAttributeValue("format", format);
            return e;
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            Render(formatType.ToString()).Save(fileName);
        }

        /// <summary>The stand-in exports to a named file only, which these options don't hold.</summary>
        public void Export(ExportOptions options)
        {
            throw new InvalidOperationException("No export file name is set for destination " + options.ExportDestinationType);
        }

        /// <summary>
        /// collated is ignored, and so are startPageN and endPageN: every copy appended holds the
        /// whole report, whereas the report runtime prints only the pages from startPageN to
        /// endPageN, or all pages when both are 0.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            string dir = Path.Combine(Path.GetTempPath(), "CrystalDecisions.printer");
            Directory.CreateDirectory(dir);
            // With no printer name set, the output goes to default.txt, where the report runtime
            // prints to the system's default printer.
            string printer = string.IsNullOrEmpty(PrintOptions.PrinterName) ? "default" : PrintOptions.PrinterName;
            for (int i = 0; i < nCopies; i++)
                File.AppendAllText(Path.Combine(dir, printer + ".txt"), Render("Printer").ToString() + Environment.NewLine);
        }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }

    public class DataDefinition
    {
        internal ReportData m_data;

        public string RecordSelectionFormula
        {
            get { return m_data.Selection; }
            set { m_data.Selection = value; }
        }

        public FormulaFieldDefinitions FormulaFields { get { return new FormulaFieldDefinitions { m_fields = m_data.Formulas }; } }
    }

    public class FormulaFieldDefinitions
    {
        internal Fields m_fields;

        public int Count { get { return m_fields.Count; } }

        public FormulaFieldDefinition this[int index] { get { return new FormulaFieldDefinition { m_field = m_fields[index] }; } }

        public FormulaFieldDefinition this[string name]
        {
            get { return this[m_fields.Find(name, CrFieldDisplayNameTypeEnum.crFieldDisplayNameName, CeLocale.ceLocaleUserDefault)]; }
        }
    }

    public class FormulaFieldDefinition
    {
        internal FormulaField m_field;

        public string Name { get { return m_field.Name; } }

        public string Text
        {
            get { return m_field.Text; }
            set { m_field.Text = value; }
        }
    }

    public class Database
    {
        internal ReportData m_data;

        public Tables Tables { get { return new Tables { m_data = m_data }; } }
    }

    public class Tables
    {
        internal ReportData m_data;

        public Table this[string name] { get { return new Table { m_table = m_data.Tables.First(t => t.Name == name) }; } }
    }

    public class Table
    {
        internal ReportAppServer.DataDefModel.Table m_table;

        /// <summary>
        /// This only keeps the logon so that Save can write it out, and no connection is opened or
        /// checked here, whereas the report runtime applies the logon to the table's database
        /// connection.
        /// </summary>
        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            m_table.LogOnInfo = logOnInfo;
        }
    }

    public class ReportDefinition
    {
        public List<Section> Sections { get; internal set; }
    }

    public class Section
    {
        public string Name { get; set; }
        public List<ReportObject> ReportObjects { get; }

        public Section(IEnumerable<ReportObject> objects)
        {
            ReportObjects = objects.ToList();
        }
    }

    public class ReportObject
    {
        public string Name { get; }
        public ReportObjectKind Kind { get; }

        public ReportObject(string name, ReportObjectKind kind)
        {
            Name = name;
            Kind = kind;
        }
    }

    public class SubreportObject : ReportObject
    {
        public string SubreportName { get { return Name; } }

        public SubreportObject(string name) : base(name, ReportObjectKind.SubreportObject)
        {
        }
    }
}
