/*
 * Stand-in for the report runtime's CrystalDecisions.ReportAppServer.Controllers namespace (the
 * real renderer can't be had here): the client document of a report or sub-report and the
 * controllers that change its formulas, sorts and table locations in the report held in memory.
 */
using System;
using System.Linq;
using CrystalDecisions.ReportAppServer.DataDefModel;

namespace CrystalDecisions.ReportAppServer.Controllers
{
    /// <summary>Client view of a report, or of one sub-report (from GetSubreport).</summary>
    public class ReportClientDocument
    {
        private ReportData m_data;

        internal ReportClientDocument(ReportData data)
        {
            m_data = data;
        }

        public DataDefController DataDefController { get { return new DataDefController { m_data = m_data }; } }
        public DatabaseController DatabaseController { get { return new DatabaseController { m_data = m_data }; } }
        public Database Database { get { return DatabaseController.Database; } }
        public SubreportController SubreportController { get { return new SubreportController { m_data = m_data }; } }
    }

    public class DataDefController
    {
        internal ReportData m_data;

        public DataDefinition DataDefinition { get { return new DataDefinition { FormulaFields = m_data.Formulas }; } }
        public FormulaFieldController FormulaFieldController { get { return new FormulaFieldController { m_data = m_data }; } }
        public SortController SortController { get { return new SortController { m_data = m_data }; } }

        /// <summary>The database field {Table.Field} or formula {@Name}; null when the report has none.</summary>
        public ISCRField FindFieldByFormulaForm(string formulaForm)
        {
            foreach (Table t in m_data.Tables)
                foreach (string f in t.FieldNames)
                    if ("{" + t.Alias + "." + f + "}" == formulaForm)
                        return new Field { Name = f, FormulaForm = formulaForm };
            return m_data.Formulas.FirstOrDefault(f => f.FormulaForm == formulaForm);
        }
    }

    public class FormulaFieldController
    {
        internal ReportData m_data;

        public void Modify(ISCRField oldField, ISCRField newField)
        {
            m_data.Formulas.First(f => f.Name == oldField.Name).Text = ((ISCRFormulaField)newField).Text;
        }
    }

    public class SortController
    {
        internal ReportData m_data;

        /// <summary>Inserts at the given position, or appends for -1.</summary>
        public void Add(int index, ISCRSort sort)
        {
            if (sort.SortField == null) throw new ArgumentException("The sort field is not in the report");
            m_data.Sorts.Insert(index < 0 ? m_data.Sorts.Count : index, sort);
        }
    }

    public class DatabaseController
    {
        internal ReportData m_data;

        public Database Database { get { return new Database { Tables = m_data.Tables }; } }

        public void SetTableLocation(ISCRTable oldTable, ISCRTable newTable)
        {
            m_data.Tables.First(t => t.Name == oldTable.Name).QualifiedName = newTable.QualifiedName;
        }
    }

    public class SubreportController
    {
        internal ReportData m_data;

        public ReportClientDocument GetSubreport(string name)
        {
            return new ReportClientDocument(m_data.Subreports.First(s => s.Name == name));
        }

        public void SetTableLocation(string subreportName, ISCRTable oldTable, ISCRTable newTable)
        {
            GetSubreport(subreportName).DatabaseController.SetTableLocation(oldTable, newTable);
        }
    }
}
