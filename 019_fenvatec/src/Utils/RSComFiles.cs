/*
 * Builds a two-table slip in memory and writes each table to a delimited text file in the temp
 * folder, all from the constructor. The constructor fills a header table H00 and a totals table
 * B01 with one row each, then passes the DataSet to save. save gets the delimiter from
 * OdbcSeparator and writes one file per table, named from TableLocation plus the table name. A
 * single construction therefore produces two files, and the next construction overwrites them. The
 * public constants serve both as column names and, for most cells, as the cell text.
 */
using System;
using System.Data;
using System.IO;
using System.Data.Odbc;
using System.Windows.Forms;
using MibeVio.Environment;
using MibeVio.Database;

namespace fenvatec.utils
{
    class RSComFiles
    {
        /// <summary>
        /// Each constant's value equals its name. REF_ENTETE is a column in both H00 and B01, and
        /// every other constant belongs to one table only; in B01 each LIB_ column comes just
        /// before its value column.
        /// </summary>
        public const string REF_ENTETE = "REF_ENTETE";
        public const string TITRE = "TITRE";
        public const string NOM_FICHIER = "NOM_FICHIER";
        public const string REFERENCE = "REFERENCE";
        public const string SERVICE = "SERVICE";
        public const string TRANSMIS_PAR = "TRANSMIS_PAR";
        public const string DATE = "DATE";
        public const string HEURE = "HEURE";
        public const string AU_OU_DU = "AU_OU_DU";
        public const string PARTENAIRE = "PARTENAIRE";
        public const string PROTOCOLE = "PROTOCOLE";
        public const string NBRE_REPRISES = "NBRE_REPRISES";
        public const string LIB_APPLI = "LIB_APPLI";
        public const string APPLICATION = "APPLICATION";
        public const string LIB_NUM_ARCH = "LIB_NUM_ARCH";
        public const string NUM_ARCH = "NUM_ARCH";
        public const string LIB_NBRE_SIGN = "LIB_NBRE_SIGN";
        public const string NBRE_SIGN = "NBRE_SIGN";
        public const string LIB_NOM_PRE_SIGN = "LIB_NOM_PRE_SIGN";
        public const string NOM_PRE_SIGN = "NOM_PRE_SIGN";
        public const string LIB_DATE_PRE_SIGN = "LIB_DATE_PRE_SIGN";
        public const string DATE_PRE_SIGN = "DATE_PRE_SIGN";
        public const string LIB_HEURE_PRE_SIGN = "LIB_HEURE_PRE_SIGN";
        public const string HEURE_PRE_SIGN = "HEURE_PRE_SIGN";
        public const string LIB_NOM_SEC_SIGN = "LIB_NOM_SEC_SIGN";
        public const string NOM_SEC_SIGN = "NOM_SEC_SIGN";
        public const string LIB_DATE_SEC_SIGN = "LIB_DATE_SEC_SIGN";
        public const string DATE_SEC_SIGN = "DATE_SEC_SIGN";
        public const string LIB_HEURE_SEC_SIGN = "LIB_HEURE_SEC_SIGN";
        public const string HEURE_SEC_SIGN = "HEURE_SEC_SIGN";
        public const string LIB_NBRE_REMISE = "LIB_NBRE_REMISE";
        public const string NBRE_REMISE = "NBRE_REMISE";
        public const string LIB_NBRE_REM_REJETEES = "LIB_NBRE_REM_REJETEES";
        public const string NBRE_REM_REJETEES = "NBRE_REM_REJETEES";
        public const string LIB_NBRE_REM_REFUSEES = "LIB_NBRE_REM_REFUSEES";
        public const string NBRE_REM_REFUSEES = "NBRE_REM_REFUSEES";
        public const string LIB_NBRE_ENREG = "LIB_NBRE_ENREG";
        public const string NBRE_ENREG = "NBRE_ENREG";
        public const string LIB_NBRE_ENREG_REJETES = "LIB_NBRE_ENREG_REJETES";
        public const string NBRE_ENREG_REJETES = "NBRE_ENREG_REJETES";
        public const string LIB_NBRE_ENREG_REFUSES = "LIB_NBRE_ENREG_REFUSES";
        public const string NBRE_ENREG_REFUSES = "NBRE_ENREG_REFUSES";

        /// <summary>
        /// Writes every table of ds to its own file, replacing any existing one. The first line
        /// holds the column names joined by the separator, and each row follows on its own line
        /// with every value wrapped in double quotes. The last column ends the line instead of
        /// taking a separator, so with a separator of ';' and columns A and B holding 1 and x, the
        /// file reads A;B and then "1";"x". An empty DataSet writes nothing, and a table with no
        /// rows yields only the header line.
        /// </summary>
        public void save(DataSet ds)
        {
            OdbcSeparator odbcSeparator = new OdbcSeparator();
            // Read once before the loop, so every file uses the same delimiter.
            string SEPARATOR = odbcSeparator.Value;

            foreach (DataTable dt in ds.Tables)
            {
                // The path is TableLocation, a dot and the table name, so H00 is written to
                // csv.H00 in the temp folder; the false argument truncates the file rather than
                // appending to it.
                StreamWriter writer = new StreamWriter(TableLocation + "." + dt.TableName, false);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    DataColumn col = dt.Columns[i];
                    if (i != dt.Columns.Count - 1)
                    {
                        writer.Write("{0}{1}", col.ColumnName, SEPARATOR);
                    }
                    else
                    {
                        writer.WriteLine(col.ColumnName);
                    }
                }
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        DataColumn col = dt.Columns[i];
                        if (i != dt.Columns.Count - 1)
                        {
                            // Values are looked up by column name and formatted through their
                            // ToString, so the Int16 0 becomes "0" and a DBNull cell becomes an
                            // empty pair of quotes; the column-name line above has no quotes.
                            writer.Write("\"{0}\"{1}", row[col.ColumnName], SEPARATOR);
                        }
                        else
                        {
                            writer.WriteLine("\"{0}\"", row[col.ColumnName]);
                        }
                    }
                }
                // Flushed and closed per table, so each file is complete before the next table is
                // written.
                writer.Flush();
                writer.Close();
            }
        }
        /// <summary>
        /// Today's local date as year/month/day, with the year padded to four digits and the month
        /// and day to two. It is built by hand, so the order and the slashes do not depend on the
        /// machine's culture.
        /// </summary>
        private String Date
        {
            get
            {
                return string.Format("{0:D4}/{1:D2}/{2:D2}", 
                    DateTime.Now.Year,
                    DateTime.Now.Month,
                    DateTime.Now.Day);
            }
        }

        /// <summary>
        /// Builds both rows and writes them at once through save, so constructing an instance
        /// replaces the two files.
        /// </summary>
        public RSComFiles()
        {
            DataSet ds = new DataSet();
            // H00 is the header table: REF_ENTETE is typed Int16 and every other column is a
            // string.
            DataTable Head = ds.Tables.Add("H00");
            Head.Columns.Add(REF_ENTETE, System.Type.GetType("System.Int16"));
            Head.Columns.Add(TITRE, System.Type.GetType("System.String"));
            Head.Columns.Add(NOM_FICHIER, System.Type.GetType("System.String"));
            Head.Columns.Add(REFERENCE, System.Type.GetType("System.String"));
            Head.Columns.Add(SERVICE, System.Type.GetType("System.String"));
            Head.Columns.Add(TRANSMIS_PAR, System.Type.GetType("System.String"));
            Head.Columns.Add(DATE, System.Type.GetType("System.String"));
            Head.Columns.Add(HEURE, System.Type.GetType("System.String"));
            Head.Columns.Add(AU_OU_DU, System.Type.GetType("System.String"));
            Head.Columns.Add(PARTENAIRE, System.Type.GetType("System.String"));
            Head.Columns.Add(PROTOCOLE, System.Type.GetType("System.String"));
            Head.Columns.Add(NBRE_REPRISES, System.Type.GetType("System.String"));
            // TITRE gets a fixed title, DATE gets Date, and HEURE gets the current short time in
            // the machine's culture. Every other string column holds the text of its own name; for
            // example, REFERENCE holds "REFERENCE".
            DataRow drTH = Head.NewRow();
            drTH[REF_ENTETE] = 0;
            drTH[TITRE] = "BORDEREAU DE REMISE";
            drTH[NOM_FICHIER] = NOM_FICHIER; ;
            drTH[REFERENCE] = REFERENCE;
            drTH[SERVICE] = SERVICE;
            drTH[TRANSMIS_PAR] = TRANSMIS_PAR;
            drTH[DATE] = Date;
            drTH[HEURE] = DateTime.Now.ToShortTimeString();
            drTH[AU_OU_DU] = AU_OU_DU;
            drTH[PARTENAIRE] = PARTENAIRE;
            drTH[PROTOCOLE] = PROTOCOLE;
            drTH[NBRE_REPRISES] = NBRE_REPRISES;
            Head.Rows.Add(drTH);

            // Columns added by name alone default to type string, so the 0 assigned to REF_ENTETE
            // below is stored as "0".
            DataTable Remise = ds.Tables.Add("B01");
            Remise.Columns.Add(REF_ENTETE);
            Remise.Columns.Add(LIB_APPLI);
            Remise.Columns.Add(APPLICATION);
            Remise.Columns.Add(LIB_NUM_ARCH);
            Remise.Columns.Add(NUM_ARCH);
            Remise.Columns.Add(LIB_NBRE_SIGN);
            Remise.Columns.Add(NBRE_SIGN);
            Remise.Columns.Add(LIB_NOM_PRE_SIGN);
            Remise.Columns.Add(NOM_PRE_SIGN);
            Remise.Columns.Add(LIB_DATE_PRE_SIGN);
            Remise.Columns.Add(DATE_PRE_SIGN);
            Remise.Columns.Add(LIB_HEURE_PRE_SIGN);
            Remise.Columns.Add(HEURE_PRE_SIGN);
            Remise.Columns.Add(LIB_NOM_SEC_SIGN);
            Remise.Columns.Add(NOM_SEC_SIGN);
            Remise.Columns.Add(LIB_DATE_SEC_SIGN);
            Remise.Columns.Add(DATE_SEC_SIGN);
            Remise.Columns.Add(LIB_HEURE_SEC_SIGN);
            Remise.Columns.Add(HEURE_SEC_SIGN);
            Remise.Columns.Add(LIB_NBRE_REMISE);
            Remise.Columns.Add(NBRE_REMISE);
            Remise.Columns.Add(LIB_NBRE_REM_REJETEES);
            Remise.Columns.Add(NBRE_REM_REJETEES);
            Remise.Columns.Add(LIB_NBRE_REM_REFUSEES);
            Remise.Columns.Add(NBRE_REM_REFUSEES);
            Remise.Columns.Add(LIB_NBRE_ENREG);
            Remise.Columns.Add(NBRE_ENREG);
            Remise.Columns.Add(LIB_NBRE_ENREG_REJETES);
            Remise.Columns.Add(NBRE_ENREG_REJETES);
            Remise.Columns.Add(LIB_NBRE_ENREG_REFUSES);
            Remise.Columns.Add(NBRE_ENREG_REFUSES);
            // Every cell holds its own column name except REF_ENTETE, which is 0, and
            // DATE_PRE_SIGN and DATE_SEC_SIGN, which take Date.
            DataRow drB01 = Remise.NewRow();
            drB01[REF_ENTETE] = 0;
            drB01[LIB_APPLI] = LIB_APPLI;
            drB01[APPLICATION] = APPLICATION;
            drB01[LIB_NUM_ARCH] = LIB_NUM_ARCH;
            drB01[NUM_ARCH] = NUM_ARCH;
            drB01[LIB_NBRE_SIGN] = LIB_NBRE_SIGN;
            drB01[NBRE_SIGN] = NBRE_SIGN;
            drB01[LIB_NOM_PRE_SIGN] = LIB_NOM_PRE_SIGN;
            drB01[NOM_PRE_SIGN] = NOM_PRE_SIGN;
            drB01[LIB_DATE_PRE_SIGN] = LIB_DATE_PRE_SIGN;
            drB01[DATE_PRE_SIGN] = Date;
            drB01[LIB_HEURE_PRE_SIGN] = LIB_HEURE_PRE_SIGN;
            drB01[HEURE_PRE_SIGN] = HEURE_PRE_SIGN;
            drB01[LIB_NOM_SEC_SIGN] = LIB_NOM_SEC_SIGN;
            drB01[NOM_SEC_SIGN] = NOM_SEC_SIGN;
            drB01[LIB_DATE_SEC_SIGN] = LIB_DATE_SEC_SIGN;
            drB01[DATE_SEC_SIGN] = Date;
            drB01[LIB_HEURE_SEC_SIGN] = LIB_HEURE_SEC_SIGN;
            drB01[HEURE_SEC_SIGN] = HEURE_SEC_SIGN;
            drB01[LIB_NBRE_REMISE] = LIB_NBRE_REMISE;
            drB01[NBRE_REMISE] = NBRE_REMISE;
            drB01[LIB_NBRE_REM_REJETEES] = LIB_NBRE_REM_REJETEES;
            drB01[NBRE_REM_REJETEES] = NBRE_REM_REJETEES;
            drB01[LIB_NBRE_REM_REFUSEES] = LIB_NBRE_REM_REFUSEES;
            drB01[NBRE_REM_REFUSEES] = NBRE_REM_REFUSEES;
            drB01[LIB_NBRE_ENREG] = LIB_NBRE_ENREG;
            drB01[NBRE_ENREG] = NBRE_ENREG;
            drB01[LIB_NBRE_ENREG_REJETES] = LIB_NBRE_ENREG_REJETES;
            drB01[NBRE_ENREG_REJETES] = NBRE_ENREG_REJETES;
            drB01[LIB_NBRE_ENREG_REFUSES] = LIB_NBRE_ENREG_REFUSES;
            drB01[NBRE_ENREG_REFUSES] = NBRE_ENREG_REFUSES;
            Remise.Rows.Add(drB01);

            // Runs last, once both rows are in place; ds is not kept, so the two files are the
            // constructor's only output.
            save(ds);
        }

        /// <summary>
        /// Base path with no extension: the temp folder with one trailing separator removed, then
        /// csv joined by the system's separator; save then appends .H00 or .B01.
        /// </summary>
        public string TableLocation
        {
            get
            {
                string dir = Path.GetTempPath();
                if (dir.EndsWith(Path.DirectorySeparatorChar.ToString())) dir = dir.Substring(0, dir.Length - 1);
                return dir + Path.DirectorySeparatorChar + @"csv";
            }
        }
    }
}
