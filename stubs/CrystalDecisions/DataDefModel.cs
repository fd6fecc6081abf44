/*
 * Stand-in for the report runtime's CrystalDecisions.ReportAppServer.DataDefModel namespace (the
 * real renderer can't be had here): fields, formulas, tables, sorts and property bags, and
 * ReportData, the report held in memory, read from and written to the stand-in's report file: an
 * XML file such as
 *   <report records="3">
 *     <selection>{Orders.Amount} &gt; 0</selection>
 *     <formula name="Title">"Orders"</formula>
 *     <table name="Orders" location="shop.dbo.Orders" fields="Id,Date,Amount" />
 *     <section name="Details"><object kind="SubreportObject" name="Lines" /></section>
 *     <subreport name="Lines"> (formulas, tables and sections again) </subreport>
 *   </report>
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    public enum CrSortDirectionEnum { crAscendingOrder, crDescendingOrder }

    public enum CrFieldDisplayNameTypeEnum { crFieldDisplayNameName }

    public enum CeLocale { ceLocaleUserDefault }

    public interface ISCRField
    {
        string Name { get; }
        string FormulaForm { get; }
        ISCRField Clone(bool deep);
    }

    public interface ISCRFormulaField
    {
        string Text { get; set; }
    }

    public interface ISCRSort
    {
        CrSortDirectionEnum Direction { get; set; }
        ISCRField SortField { get; set; }
    }

    public interface ISCRTable
    {
        string Name { get; }
        string Alias { get; }
        string QualifiedName { get; set; }
        ISCRTable Clone(bool deep);
    }

    public class Field : ISCRField
    {
        public string Name { get; set; }
        public string FormulaForm { get; set; }

        public ISCRField Clone(bool deep)
        {
            return (ISCRField)MemberwiseClone();
        }
    }

    public class FormulaField : Field, ISCRFormulaField
    {
        public string Text { get; set; }
    }

    public class SortClass : ISCRSort
    {
        public CrSortDirectionEnum Direction { get; set; }
        public ISCRField SortField { get; set; }
    }

    /// <summary>The formula fields of a report, in the order of its file.</summary>
    public class Fields : List<FormulaField>
    {
        /// <summary>0-based position of the named formula, -1 when the report has none.</summary>
        public int Find(string name, CrFieldDisplayNameTypeEnum type, CeLocale locale)
        {
            return FindIndex(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class Table : ISCRTable
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public string QualifiedName { get; set; }
        internal string[] FieldNames = new string[0];
        internal TableLogOnInfo LogOnInfo;

        /// <summary>
        /// The deep flag is ignored, so even Clone(true) gives a copy that shares its FieldNames
        /// array and LogOnInfo with this table, whereas the report runtime's Clone(true) copies the
        /// whole object.
        /// </summary>
        public ISCRTable Clone(bool deep)
        {
            return (ISCRTable)MemberwiseClone();
        }
    }

    public class Database
    {
        public List<Table> Tables { get; internal set; }
    }

    public class DataDefinition
    {
        public Fields FormulaFields { get; internal set; }
    }

    /// <summary>Named string values, read from "name=value,name=value".</summary>
    public class PropertyBag
    {
        public List<string> PropertyIDs { get; } = new List<string>();
        private Dictionary<string, string> m_values = new Dictionary<string, string>();

        public int Count { get { return PropertyIDs.Count; } }

        public void FromString(string text)
        {
            foreach (string pair in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                set_StringValue(pair.Substring(0, eq < 0 ? pair.Length : eq).Trim(), eq < 0 ? "" : pair.Substring(eq + 1));
            }
        }

        public string get_StringValue(string id)
        {
            return m_values[id];
        }

        public void set_StringValue(string id, string value)
        {
            if (!m_values.ContainsKey(id)) PropertyIDs.Add(id);
            m_values[id] = value;
        }
    }

    public class PropertyBagClass : PropertyBag
    {
    }

    /// <summary>A report or sub-report as the engine holds it.</summary>
    internal class ReportData
    {
        internal string Name;
        internal int Records;
        internal string Selection = "";
        internal Fields Formulas = new Fields();
        internal List<Table> Tables = new List<Table>();
        internal List<ISCRSort> Sorts = new List<ISCRSort>();
        internal List<Section> Sections = new List<Section>();
        internal List<ReportData> Subreports = new List<ReportData>();

        internal static ReportData Load(XElement e)
        {
            ReportData d = new ReportData();
            d.Name = (string)e.Attribute("name");
            d.Records = (int?)e.Attribute("records") ?? 0;
            d.Selection = (string)e.Element("selection") ?? "";
            foreach (XElement f in e.Elements("formula"))
                d.Formulas.Add(new FormulaField { Name = (string)f.Attribute("name"), FormulaForm = "{@" + (string)f.Attribute("name") + "}", Text = f.Value });
            foreach (XElement t in e.Elements("table"))
                d.Tables.Add(new Table
                {
                    Name = (string)t.Attribute("name"),
                    Alias = (string)t.Attribute("alias") ?? (string)t.Attribute("name"),
                    QualifiedName = (string)t.Attribute("location"),
                    FieldNames = ((string)t.Attribute("fields") ?? "").Split(',')
                });
            foreach (XElement s in e.Elements("section"))
                d.Sections.Add(new Section(s.Elements("object").Select(o =>
                    o.Attribute("kind").Value == "SubreportObject" ? new SubreportObject((string)o.Attribute("name")) :
                    new ReportObject((string)o.Attribute("name"), (ReportObjectKind)Enum.Parse(typeof(ReportObjectKind), o.Attribute("kind").Value)))) { Name = (string)s.Attribute("name") });
            foreach (XElement s in e.Elements("subreport"))
                d.Subreports.Add(Load(s));
            return d;
        }

        /// <summary>The report as it stands now, with the sorts and logons set since it was loaded.</summary>
        internal XElement Save(string tag)
        {
            return new XElement(tag, new XAttribute("name", Name ?? ""), new XAttribute("records", Records),
                new XElement("selection", Selection),
                Formulas.Select(f => new XElement("formula", new XAttribute("name", f.Name), f.Text)),
                Sorts.Select(s => new XElement("sort", new XAttribute("field", s.SortField.FormulaForm), new XAttribute("direction", s.Direction))),
                Tables.Select(t => new XElement("table", new XAttribute("name", t.Name), new XAttribute("alias", t.Alias),
                    new XAttribute("location", t.QualifiedName), new XAttribute("fields", string.Join(",", t.FieldNames)),
                    t.LogOnInfo == null ? null : t.LogOnInfo.ConnectionInfo.Attributes.Collection.Select(p => p.Value is PropertyBag
                        ? new XElement("logon", new XAttribute("name", p.Name),
                            ((PropertyBag)p.Value).PropertyIDs.Where(id => id.IndexOf("password", StringComparison.OrdinalIgnoreCase) < 0)
                                .Select(id => new XElement("property", new XAttribute("name", id), ((PropertyBag)p.Value).get_StringValue(id))))
                        : new XElement("logon", new XAttribute("name", p.Name), p.Value)))),
                Sections.Select(s => new XElement("section", new XAttribute("name", s.Name ?? ""),
                    s.ReportObjects.Select(o => new XElement("object", new XAttribute("kind", o.Kind), new XAttribute("name", o.Name))))),
                Subreports.Select(s => s.Save("subreport")));
        }
    }
}
