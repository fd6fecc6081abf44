/*
 * Wraps a loaded engine ReportDocument in a tree of small adapter objects that mimic an older
 * automation model: a report hands out sections, report objects, tables, formulas, export settings
 * and subreports on request. Every adapter keeps a reference to the same MyReport and reads the
 * engine document again on each call. Only the export file name and the last connect string are
 * held as state. Collection Item methods take 1-based indexes and subtract one before reaching the
 * engine; the subreport GetItemByName is the exception. Subreport adapters look up their subreport
 * by name through the report client document's subreport controller on every access.
 */
using System;
using System.Drawing.Printing;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.Controllers;

namespace CrystalDesignRunTimeDotNet64
{
    public class Application
    {
        /// <summary>
        /// Loads the report file at the given path into a new engine document; load failures
        /// propagate to the caller and no MyReport is returned.
        /// </summary>
        public MyReport OpenReport(string reportName)
        {
            ReportDocument doc = new ReportDocument();
            doc.Load(reportName);
            return new MyReport(doc);
        }

        /// <summary>
        /// Owns the engine document plus two pieces of state that the child adapters write back
        /// into: the export file name and the last connect string.
        /// </summary>
        public class MyReport
        {
            private ReportDocument m_oReportDocument;
            private string m_sExportFileName;
            /// <summary>
            /// Starts empty, so GetDSN returns a zero-length string until a main-report table gets
            /// a connect string; subreport table locations check that length.
            /// </summary>
            private string m_DSN = "";

            public string GetDSN()
            {
                return m_DSN;
            }

            public MyReport(ReportDocument oReportDocument)
            {
                m_oReportDocument = oReportDocument;
            }

            public ReportDocument GetReportDocument()
            {
                return m_oReportDocument;
            }

            public MyExportOptions ExportOptions()
            {
                return new MyExportOptions(this);
            }

            public MySections Sections()
            {
                return new MySections(this);
            }

            /// <summary>
            /// Chooses between two export routes. If a file name was set through DiskFileName or
            /// HTMLFileName, it writes that file in the currently selected format type. Otherwise
            /// it hands the full ExportOptions, including the destination type, to the engine.
            /// </summary>
            public void Export(Boolean bParam1)
            {
                if (!string.IsNullOrEmpty(m_sExportFileName))
                    m_oReportDocument.ExportToDisk(
                            m_oReportDocument.ExportOptions.ExportFormatType,
                            m_sExportFileName);
                else m_oReportDocument.Export(m_oReportDocument.ExportOptions);
            }

            /// <summary>
            /// A freshly created PrintDocument carries the system default printer in its settings,
            /// so the report is sent there as one uncollated copy.
            /// </summary>
            public void PrintOut(Boolean bFlag)
            {
                PrintDocument pd = new PrintDocument();
                m_oReportDocument.PrintOptions.PrinterName = pd.PrinterSettings.PrinterName;
                m_oReportDocument.PrintToPrinter(1, false, 0, 0);
            }

            /// <summary>
            /// Each call builds a new status object over this report; it holds no counters of its
            /// own.
            /// </summary>
            public MyPrintingStatus PrintingStatus()
            {
                return new MyPrintingStatus(this);
            }

            /// <summary>
            /// The setter takes a record selection formula, optionally followed by sort entries,
            /// all separated by '~'. Each sort entry is a field in formula form, one space, then a
            /// direction. For example, "{Orders.Amount} &gt; 100~{Orders.Date} desc" sets the
            /// formula to "{Orders.Amount} &gt; 100" and adds one descending sort on {Orders.Date}.
            /// The getter always returns an empty string, not the stored formula.
            /// </summary>
            public string SQLQueryString
            {
                get{return "";}
                set {
                    string[] words = value.Split('~');
                    m_oReportDocument.DataDefinition.RecordSelectionFormula = words[0];

                    // Every piece after the first is a sort entry, so a string with no '~' sets
                    // only the formula and leaves sorting untouched.
                    int iSort = words.Length-1;
                    if(iSort > 0)
                    {
                        for (int Iter = 0; Iter < iSort; Iter++)
                        {
                            // Splits on single spaces, so the field text must contain no spaces
                            // and exactly one space must come before the direction; without a
                            // space wordInfo[1] does not exist and the setter throws.
                            string[] wordInfo = words[1 + Iter].Split(' ');
                            ISCRSort tmpSort = new SortClass();
                            // Only ASC, in any letter case, gives ascending order; any other
                            // direction word gives descending.
                            tmpSort.Direction = wordInfo[1].ToUpper() == "ASC" ? CrSortDirectionEnum.crAscendingOrder : CrSortDirectionEnum.crDescendingOrder;
                            tmpSort.SortField = m_oReportDocument.ReportClientDocument.DataDefController.FindFieldByFormulaForm(wordInfo[0]);
                            // Sorts are added in the order they appear in the string; existing
                            // sorts are not removed first, so repeated assignments add more.
                            m_oReportDocument.ReportClientDocument.DataDefController.SortController.Add(-1, tmpSort);
                        }
                    }
                }
            }

            /// <summary>
            /// The name is not checked here; it is first resolved when the returned subreport's
            /// formulas or tables are accessed.
            /// </summary>
            public MySubReport OpenSubReport(string subreportName)
            {
                return new MySubReport(this)
                    {
                       sName = subreportName
                    };
            }

            public MyDatabase Database()
            {
                return new MyDatabase(this);
            }

            /// <summary>
            /// Wraps the main report's engine formula field collection directly, so text edits go
            /// straight to the engine definitions.
            /// </summary>
            public MyFormulaFieldDefinitions FormulaFields()
            {
                return new MyFormulaFieldDefinitions()
                    {
                        oFormulaFieldDefinitions = m_oReportDocument.DataDefinition.FormulaFields
                    };
            }

            /// <summary>
            /// Derives a printing status from the report document at the moment the property is
            /// read.
            /// </summary>
            public class MyPrintingStatus
            {
                private MyReport m_oMyReport;

                public MyPrintingStatus(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }

                /// <summary>
                /// Returns 1 when the report has records and 0 otherwise; it reflects only whether
                /// data exists, never a count of printed records.
                /// </summary>
                public int NumberOfRecordPrinted
                {
                    get {
                        if (m_oMyReport.GetReportDocument().HasRecords == true) return 1;
                        else return 0;
                    }
                }
            }

            public class MyDatabase
            {
                private MyReport m_oMyReport;

                public MyTables oMyTables;

                public MyDatabase(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }

                /// <summary>
                /// Each call builds a new table collection and also keeps it in oMyTables,
                /// replacing any earlier one.
                /// </summary>
                public MyTables Tables()
                {
                    oMyTables = new MyTables(m_oMyReport);
                    return oMyTables;
                }

                public class MyTables
                {
                    private MyReport m_oMyReport;

                    public MyTables(MyReport oMyReport)
                    {
                        m_oMyReport = oMyReport;
                    }

                    /// <summary>
                    /// Counts tables through the report client document's database, the same
                    /// collection that Item indexes into.
                    /// </summary>
                    public int Count()
                    {
                        return m_oMyReport.GetReportDocument().ReportClientDocument.Database.Tables.Count;
                    }

                    /// <summary>
                    /// The index is 1-based: Item(1) wraps the first table, and Item(0) asks the
                    /// engine for element -1. The returned wrapper holds the report client table
                    /// object taken here.
                    /// </summary>
                    public MyTable Item(int index)
                    {
                        return new MyTable(m_oMyReport)
                            {                                
                                oTable = m_oMyReport.GetReportDocument().ReportClientDocument.Database.Tables[index-1]                    
                            };
                    }

                    public class MyTable
                    {
                        private MyReport m_oMyReport;
                        public ISCRTable oTable;

                        public MyTable(MyReport oMyReport)
                        {
                            m_oMyReport = oMyReport;
                        }

                        /// <summary>
                        /// The setter parses an ADO-style connect string, records it as the
                        /// report's DSN, and applies it as logon info to the engine table with the
                        /// same Name. The getter always returns an empty string.
                        /// </summary>
                        public string ConnectBufferString
                        {
                            get {
                                return ""; 
                            }
                            set {
                                // Recorded before anything is parsed; from then on, subreport
                                // table Location setters on this report return without changing
                                // anything.
                                m_oMyReport.m_DSN = value;
                                
                                PropertyBag properties = new PropertyBagClass();
                                // Entries are separated by semicolons, but the string handed to
                                // FromString uses commas as separators, so real commas are first
                                // hidden behind a marker. For example, "Data
                                // Source=srv,1433;Initial Catalog=db" becomes "Data
                                // Source=srv$_SQL_SERVER_PORT_$1433,Initial Catalog=db" and parses
                                // into two properties.
                                String newValue = value.Replace(",", "$_SQL_SERVER_PORT_$");
                                properties.FromString(newValue.Replace(";", ","));
                                // Restores the hidden commas inside each parsed value, turning
                                // srv$_SQL_SERVER_PORT_$1433 back into srv,1433.
                                for (int iProperty = 0; iProperty < properties.Count; iProperty++)
                                {
                                    properties.set_StringValue(properties.PropertyIDs[iProperty], properties.get_StringValue(properties.PropertyIDs[iProperty]).Replace("$_SQL_SERVER_PORT_$", ","));
                                }
                                CrystalDecisions.Shared.DbConnectionAttributes attributes = new CrystalDecisions.Shared.DbConnectionAttributes();
                                // The parsed properties are passed as QE_LogonProperties of an ADO
                                // connection through crdb_ado.dll.
                                attributes.Collection.Add(new NameValuePair2("Database DLL", "crdb_ado.dll"));
                                attributes.Collection.Add(new NameValuePair2("QE_LogonProperties", properties));

                                CrystalDecisions.Shared.ConnectionInfo connectionInfo = new CrystalDecisions.Shared.ConnectionInfo();
                                connectionInfo.Attributes = attributes;

                                CrystalDecisions.Shared.TableLogOnInfo pTableLogOnInfo = new CrystalDecisions.Shared.TableLogOnInfo();
                                pTableLogOnInfo.ConnectionInfo = connectionInfo;
                                // Looks the table up by its Name in the engine's Database.Tables
                                // collection, not in the report client collection that oTable came
                                // from, so the two collections must agree on the name.
                                m_oMyReport.GetReportDocument().Database.Tables[Name].ApplyLogOnInfo(pTableLogOnInfo);
                            }
                        }

                        /// <summary>
                        /// The getter returns the table's qualified name. The setter makes a
                        /// Clone(true) of the table, gives the clone the new qualified name, and
                        /// asks the database controller to replace the old table with it.
                        /// </summary>
                        public string Location
                        {
                            get
                            {
                                return oTable.QualifiedName;
                            }
                            set
                            {
                                ISCRTable ChangedTable = oTable.Clone(true);
                                ChangedTable.QualifiedName = value;
                                m_oMyReport.GetReportDocument().ReportClientDocument.DatabaseController.
                                    SetTableLocation(oTable, ChangedTable);
                            }
                        }

                        /// <summary>
                        /// Comes from the report client table and is the key ConnectBufferString
                        /// uses to find the engine table.
                        /// </summary>
                        public string Name
                        {
                            get {
                                return oTable.Name;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Main-report formula wrapper over the engine's FormulaFieldDefinitions;
            /// oFormulaFieldDefinitions must be set before use, as FormulaFields does.
            /// </summary>
            public class MyFormulaFieldDefinitions
            {
                public FormulaFieldDefinitions oFormulaFieldDefinitions;
                public MyFormulaFieldDefinition oMyFormulaFieldDefinition;

                public int Count()
                {
                    return oFormulaFieldDefinitions.Count;
                }

                /// <summary>
                /// The index is 1-based, matching the tables collection; the new wrapper is also
                /// kept in oMyFormulaFieldDefinition, replacing the previous one.
                /// </summary>
                public MyFormulaFieldDefinition Item(int index)
                {
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition = oFormulaFieldDefinitions[index - 1];
                    return oMyFormulaFieldDefinition;
                }

                /// <summary>
                /// Looks the formula up by name through the engine indexer, with no index
                /// conversion.
                /// </summary>
                public MyFormulaFieldDefinition GetItemByName(string sName)
                {
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition 
                        = oFormulaFieldDefinitions[sName];
                    return oMyFormulaFieldDefinition;
                }

                public class MyFormulaFieldDefinition
                {
                    public FormulaFieldDefinition oFormulaFieldDefinition;

                    public string FormulaFieldName
                    {
                        get {
                            return oFormulaFieldDefinition.Name;
                        }
                    }

                    /// <summary>
                    /// Reads and writes the engine definition's formula text directly, with no
                    /// controller call.
                    /// </summary>
                    public string Text
                    {
                        get {
                            return oFormulaFieldDefinition.Text;
                        }
                        set {
                            oFormulaFieldDefinition.Text = value;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes export settings straight into the shared engine document or into MyReport's
            /// file name, so settings from separate MyExportOptions instances accumulate on the
            /// same report.
            /// </summary>
            public class MyExportOptions
            {
                private MyReport m_oMyReport;

                public MyExportOptions(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }

                /// <summary>
                /// Export uses this only when no file name has been set; with a file name, Export
                /// always writes to disk.
                /// </summary>
                public ExportDestinationType DestinationType
                {
                    set {
                        m_oMyReport.GetReportDocument().ExportOptions.ExportDestinationType = value;
                    }
                }

                /// <summary>
                /// Maps only the integer codes 1, 31, 29 and 24 to engine formats; any other value
                /// leaves the previously selected format in place.
                /// </summary>
                public int FormatType
                {
                    set {                        
                        switch(value)
                        {
                            case 1:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.CrystalReport;
                                break;                            
                            case 31:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                break;
                            case 29:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.Excel;
                                break;
                            case 24:
                                m_oMyReport.GetReportDocument().ExportOptions.ExportFormatType = ExportFormatType.HTML40;
                                break;
                        }
                    }
                }

                /// <summary>
                /// DiskFileName and HTMLFileName share one field, so whichever is assigned last
                /// decides the file Export writes; an empty string sends Export back to the
                /// ExportOptions route.
                /// </summary>
                public string DiskFileName
                {
                    set {
                        m_oMyReport.m_sExportFileName = value;
                    }
                }

                public string HTMLFileName
                {
                    set {
                        m_oMyReport.m_sExportFileName = value;
                    }
                }
            }

            /// <summary>
            /// Section and object adapters store only 1-based positions and resolve them against
            /// the report definition on every call, so an index is checked only when a Count, Kind
            /// or OpenSubreport call reaches the engine.
            /// </summary>
            public class MySections
            {
                private MyReport m_oMyReport;

                public MySections(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }

                public int Count()
                {
                    return m_oMyReport.GetReportDocument().ReportDefinition.Sections.Count;
                }

                /// <summary>
                /// No range check is made here; a bad index surfaces later, when the section's
                /// objects are accessed.
                /// </summary>
                public MySection Item(int index)
                {
                    return new MySection(m_oMyReport, index);
                }

                public class MySection
                {
                    private MyReport m_oMyReport;
                    private int m_iIndexInSections;

                    public MySection(MyReport oMyReport, int iIndexInSections)
                    {
                        m_oMyReport = oMyReport;
                        m_iIndexInSections = iIndexInSections;
                    }

                    public MySectionReportObjects ReportObjects()
                    {
                        return new MySectionReportObjects(m_oMyReport, m_iIndexInSections);
                    }

                    public class MySectionReportObjects
                    {
                        private MyReport m_oMyReport;
                        private int m_iIndexInSections;

                        public MySectionReportObjects(MyReport oMyReport, int iIndexInSections)
                        {
                            m_oMyReport = oMyReport;
                            m_iIndexInSections = iIndexInSections;
                        }

                        public int Count()
                        {
                            // Converts the stored 1-based section position to the engine's 0-based
                            // index.
                            return m_oMyReport.GetReportDocument().ReportDefinition.Sections[m_iIndexInSections - 1].ReportObjects.Count;
                        }

                        public MyReportObject Item(int index)
                        {
                            return new MyReportObject(m_oMyReport, m_iIndexInSections, index);
                        }

                        public class MyReportObject
                        {
                            private MyReport m_oMyReport;
                            private int m_iIndexInSections;
                            private int m_iIndexInReportObjects;

                            public MyReportObject(MyReport oMyReport, int iIndexInSections, int iIndexInReportObjects)
                            {
                                m_oMyReport = oMyReport;
                                m_iIndexInSections = iIndexInSections;
                                m_iIndexInReportObjects = iIndexInReportObjects;
                            }

                            /// <summary>
                            /// Both stored positions are 1-based;
                            /// Sections().Item(2).ReportObjects().Item(3) reads
                            /// Sections[1].ReportObjects[2].
                            /// </summary>
                            public ReportObjectKind Kind()
                            {
                                return m_oMyReport.GetReportDocument().ReportDefinition.Sections[m_iIndexInSections - 1].ReportObjects[m_iIndexInReportObjects - 1].Kind;
                            }

                            public MySubReport OpenSubreport()
                            {
                                ReportObject oObj = m_oMyReport.GetReportDocument().ReportDefinition.Sections[m_iIndexInSections - 1].ReportObjects[m_iIndexInReportObjects - 1];
                                // The cast throws InvalidCastException if the object is not a
                                // subreport; checking Kind first avoids this.
                                SubreportObject soObj = (SubreportObject)oObj;
                                // Only the subreport name is carried over; the new MySubReport
                                // works through the main report's subreport controller, just like
                                // one from OpenSubReport.
                                return new MySubReport(m_oMyReport)
                                    {
                                        sName = soObj.SubreportName
                                    };
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Addresses a subreport purely by name; each member looks it up again through the owning
        /// report's subreport controller.
        /// </summary>
        public class MySubReport
        {
            private MyReport m_oMyReport;
            public string sName;

            public MySubReport(MyReport oMyReport)
            {
                m_oMyReport = oMyReport;
            }

            /// <summary>
            /// The returned collection works through the subreport's DataDefController, so formula
            /// edits go through its FormulaFieldController rather than the engine definitions.
            /// </summary>
            public MyFormulaFieldDefinitions FormulaFields()
            {
                return new MyFormulaFieldDefinitions()
                    {
                        oDataDefController = m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.GetSubreport(sName).DataDefController
                    };
            }

            /// <summary>
            /// Passes the subreport name down so that the database, tables and table objects can
            /// each look the subreport up themselves.
            /// </summary>
            public MyDatabase Database()
            {
                return new MyDatabase(m_oMyReport)
                    {
                        sName = sName
                    };
            }

            public class MyDatabase
            {
                private MyReport m_oMyReport;
                public string sName;
                public MyTables oMyTables;

                public MyDatabase(MyReport oMyReport)
                {
                    m_oMyReport = oMyReport;
                }

                public MyTables Tables()
                {
                    oMyTables = new MyTables(m_oMyReport);
                    oMyTables.sName = sName;
                    return oMyTables;
                }

                public class MyTables
                {
                    private MyReport m_oMyReport;
                    public string sName;
                    public MyTable oMyTable;

                    public MyTables(MyReport oMyReport)
                    {
                        m_oMyReport = oMyReport;
                    }

                    public int Count()
                    {
                        return m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.
                            GetSubreport(sName).DatabaseController.Database.Tables.Count;
                    }

                    /// <summary>
                    /// Stores the 1-based position and the name rather than a table object, so
                    /// every property reads the subreport's table at that position again.
                    /// </summary>
                    public MyTable Item(int index)
                    {
                        oMyTable = new MyTable(m_oMyReport, index);
                        oMyTable.sName = sName;
                        return oMyTable;
                    }

                    public class MyTable
                    {
                        private MyReport m_oMyReport;
                        private int m_iIndex;
                        public string sName;

                        public MyTable(MyReport oMyReport, int iIndex)
                        {
                            m_oMyReport = oMyReport;
                            m_iIndex = iIndex;
                        }

                        /// <summary>
                        /// The getter returns the qualified name of the table at the stored
                        /// position. The setter does nothing once the owning report has a DSN from
                        /// ConnectBufferString. Otherwise it clones the current table, renames the
                        /// clone, and asks the subreport controller to swap it in for that
                        /// subreport.
                        /// </summary>
                        public string Location
                        {
                            get {
                                return m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.
                                    GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1].QualifiedName;
                            }
                            set {
                                if (m_oMyReport.GetDSN().Length > 0) return;
                                ISCRTable pChangedTable = m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.
                                    GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1].Clone(true);
                                pChangedTable.QualifiedName = value;
                                m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.SetTableLocation(sName,
                                    m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.
                                    GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1],
                                    pChangedTable);
                            }
                        }

                        /// <summary>
                        /// Only the location argument is used; the first and third parameters are
                        /// ignored.
                        /// </summary>
                        public void SetTableLocation(string param1, string location, string param2)
                        {
                            this.Location = location;
                        }

                        /// <summary>
                        /// Returns the table's alias, whereas the main-report table's Name returns
                        /// the table name.
                        /// </summary>
                        public string Name
                        {
                            get {
                                return m_oMyReport.GetReportDocument().ReportClientDocument.SubreportController.
                                    GetSubreport(sName).DatabaseController.Database.Tables[m_iIndex - 1].Alias;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Works on a subreport's data definition through its DataDefController; whoever
            /// creates it must set oDataDefController, as MySubReport.FormulaFields does.
            /// </summary>
            public class MyFormulaFieldDefinitions
            {
                public DataDefController oDataDefController;
                public MyFormulaFieldDefinition oMyFormulaFieldDefinition;

                public int Count()
                {
                    return (oDataDefController.DataDefinition.FormulaFields.Count);
                }

                /// <summary>
                /// 1-based like the other Item methods; parent is set so that the Text setter can
                /// reach the controller.
                /// </summary>
                public MyFormulaFieldDefinition Item(int index)
                {
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition =
                        oDataDefController.DataDefinition.FormulaFields[index - 1];
                    oMyFormulaFieldDefinition.parent = this;
                    return oMyFormulaFieldDefinition;
                }

                public MyFormulaFieldDefinition GetItemByName(string sFormulaName)
                {
                    // The position returned by Find is used unchanged, unlike Item, which
                    // subtracts one.
                    int index = oDataDefController.DataDefinition.FormulaFields.Find(
                            sFormulaName,
                            CrFieldDisplayNameTypeEnum.crFieldDisplayNameName,
                            CeLocale.ceLocaleUserDefault);
                    oMyFormulaFieldDefinition = new MyFormulaFieldDefinition();
                    oMyFormulaFieldDefinition.oFormulaFieldDefinition =
                        oDataDefController.DataDefinition.FormulaFields[index];
                    oMyFormulaFieldDefinition.parent = this;
                    return oMyFormulaFieldDefinition;
                }

                public class MyFormulaFieldDefinition
                {
                    public MyFormulaFieldDefinitions parent;
                    public ISCRField oFormulaFieldDefinition;

                    public string FormulaFieldName
                    {
                        get {
                            return oFormulaFieldDefinition.Name;
                        }
                    }

                    /// <summary>
                    /// The getter reads the text from a clone of the field. The setter edits a
                    /// clone and passes the original and the clone to Modify, so the change lands
                    /// in the subreport definition. This needs parent to be set, which only Item
                    /// and GetItemByName do.
                    /// </summary>
                    public string Text
                    {
                        get {
                            return ((ISCRFormulaField)((FormulaField)oFormulaFieldDefinition.Clone(true))).Text;
                        }
                        set {
                               FormulaField pformField = null;
                               pformField = ((FormulaField)oFormulaFieldDefinition.Clone(true));
                               ((ISCRFormulaField)pformField).Text =  value;
                               parent.oDataDefController.FormulaFieldController.
                                   Modify(oFormulaFieldDefinition, pformField);
                        }
                    }
                }
            }
        }
    }
}
