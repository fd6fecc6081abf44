/*
 * Detects a local Oracle client of a given major version and runs administration work through it.
 * Detection reads the install location from the registry, loads the inventory XML, and takes the
 * first non-removed home whose oci.dll has the requested file major version; this records
 * OracleHome and homePath. Several queries go through ExecuteScript. It writes SQL lines to a temp
 * file, runs them with the script interpreter, and uses ReadSqlPlusOutput to collect into the
 * shared alRows list the output lines that follow a '---' marker. IsSysadmin instead uses the
 * DbConnection kept by Connect and released by Close. ASM state and default datafile locations are
 * cached per data source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using MibeVio.Fentelin;
using MibeVio.Types;

using log4net;

using Microsoft.Win32;

using remoteclient;

using UMAPILib;
using System.Xml;

namespace MibeVio.Database
{
  /// <summary>
  /// Summary description for DatabaseFactoryOracle9.
  /// </summary>
  public class DatabaseFactoryOracle9: DatabaseFactory
  {
    /// <summary>
    /// Registry key under HKEY_LOCAL_MACHINE and the value name that IsDBATestDisabled reads.
    /// </summary>
    private const string REGISTRY_COMMON_PATH = @"Software\RALDEVIO\Common";
    private const string DISABLE_ORACLE_DBA_TEST = "DisableOracleDBATest";

    #region Logger
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #endregion

    #region variables
    /// <summary>
    /// Major version compared with oci.dll's FileMajorPart during detection. It is 9 when the
    /// one-argument constructor is used.
    /// </summary>
    protected int version;
    /// <summary>
    /// Connection opened by Connect and queried by IsSysadmin. Connect replaces it and Close sets
    /// it back to null.
    /// </summary>
    DbConnection myConnection = null;
    /// <summary>
    /// Detection result computed once in the constructor. Later runs of CheckIsFactoryAvailable
    /// from HomePath or ListAvailableServices do not update it.
    /// </summary>
    bool isFactoryAvailable;
    /// <summary>
    /// Receives OracleHome during detection. It is exposed and replaceable through the
    /// DatabaseProperties property, so a replacement instance has no OracleHome until
    /// ListAvailableServices reruns detection.
    /// </summary>
    protected DatabasePropertiesOracle databasePropertiesOracle;

    /// <summary>
    /// Capture switch for ReadSqlPlusOutput. A '---' line turns it on and a blank line turns it
    /// off; only lines read while it is on are stored.
    /// </summary>
    bool register = false;

    /// <summary>
    /// Rows captured from the script that ExecuteScript is currently running. The list is recreated
    /// at the start of each ExecuteScript call.
    /// </summary>
    ArrayList alRows;
    #endregion

    // Cache for default locations
    Hashtable htLogicalUnitDefaultLocations;

    #region Property HomePath
    /// <summary>
    /// Runs detection lazily while homePath is null. Detection assigns homePath only when a home
    /// matches, so a failed detection leaves it as it was.
    /// </summary>
    public override string HomePath
    {
      get
      {
        if (homePath == null)
          CheckIsFactoryAvailable();

        return homePath;
      }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Chains to the main constructor with major version 9.
    /// </summary>
    public DatabaseFactoryOracle9(Product product) : this(product, version: 9)
    {
    }

    /// <summary>
    /// Cache behind IsInstanceASM, keyed by the upper-cased data source, so each data source is
    /// queried once per factory instance.
    /// </summary>
    Dictionary<string, bool> isASMDictionary = new Dictionary<string, bool>();

    public DatabaseFactoryOracle9(Product product, int version) : 
      base(product, "Oracle", new ProviderOracle()) 
    {

      databasePropertiesOracle = new DatabasePropertiesOracle();

      // Must be assigned before the detection call below, because CheckOracleConfiguration
      // compares oci.dll against it.
      this.version = version;
      htLogicalUnitDefaultLocations = new Hashtable();

      // Errors while reading the inventory are swallowed inside CheckOracleConfiguration and only
      // produce false.
      isFactoryAvailable = CheckIsFactoryAvailable();
    }
    #endregion

    #region CheckIsFactoryAvailable
    /// <summary>
    /// Check if an Oracle 9i or 10g is available on the current station
    /// </summary>
    /// <returns></returns>
    protected override bool CheckIsFactoryAvailable()
    {
      // A missing Oracle key, a null or empty inst_loc, or a missing inventory file each give
      // false. Example: inst_loc D:\Inv is turned into D:\Inv\ContentsXML\inventory.xml before the
      // existence test.
      bool isAvailable = false;

      RegistryKey rk = 
        Registry.LocalMachine.OpenSubKey("SOFTWARE\\Oracle");

      if (rk != null)
      {
        string oracleRootDirectory = (string)rk.GetValue("inst_loc");
        rk.Close();

        BLEDatabase.history.DebugFormat("Oracle inst_loc:{0}", oracleRootDirectory);

        if (oracleRootDirectory != null && oracleRootDirectory.Length > 0)
        {
          oracleRootDirectory += "\\ContentsXML\\inventory.xml";
          BLEDatabase.history.DebugFormat("Oracle inventory.xml:{0}", oracleRootDirectory);

          if (new System.IO.FileInfo(oracleRootDirectory).Exists)
          {
            // On a match this also sets OracleHome and homePath as side effects.
            isAvailable = CheckOracleConfiguration(oracleRootDirectory, version);
            BLEDatabase.history.DebugFormat("Inventory Version:{0}", version);
          }
        }
      }

      if (isAvailable)
        BLEDatabase.history.InfoFormat("{0} client tools are installed on this machine", 
          ToString());
      else
        BLEDatabase.history.WarnFormat("{0} client tools are not installed on this machine",
          ToString());

      return isAvailable;
    }
    #endregion

    #region IsUserAuthorizedToCreateAModel
    /// <summary>
    /// Oracle accounts are never checked here; creation is granted for any account.
    /// </summary>
    public override bool IsUserAuthorizedToCreateAModel(
      DatabaseProperties databaseProperties, DBAccount dbAccount) 
    {
      return true;
    }
    #endregion

    #region Property IsTransactionModeAvailable
    /// <summary>
    /// This factory reports transactions as unavailable.
    /// </summary>
    public override bool IsTransactionModeAvailable
    {
      get
      {
        return false;
      }
    }
    #endregion

    #region Property FriendlyName
    /// <summary>
    /// Returns the same text whatever version the constructor received. The text also appears in
    /// the compatibility error raised by CheckRDBMSCompatibility.
    /// </summary>
    public override string FriendlyName
    {
      get
      {
        return "Oracle 9i";
      }
    }
    #endregion

    #region Property IsFactoryAvailable
    /// <summary>
    /// Returns the value cached by the constructor without rerunning detection.
    /// </summary>
    public override bool IsFactoryAvailable
    {
      get
      {
        return isFactoryAvailable;
      }
    }
    #endregion

    #region ListAvailableBase
    public override string[] ListAvailableServices()
    {
      log.Debug("ListAvailableServices");

      string file = "";

      // With no known home yet, detection is rerun, which may fill OracleHome as a side effect.
      if (databasePropertiesOracle.OracleHome == null || 
        databasePropertiesOracle.OracleHome.Length == 0)
        CheckIsFactoryAvailable();

      if (databasePropertiesOracle.OracleHome != null && 
        databasePropertiesOracle.OracleHome.Length > 0)
      {
        // Service aliases come from the client's network\ADMIN\tnsnames.ora under the detected
        // home.
        file = databasePropertiesOracle.OracleHome + @"\network\ADMIN\tnsnames.ora";

        FileInfo fileTnsNames = new FileInfo(file);

        if (fileTnsNames.Exists)
          return LoadTnsNames(file);
        else
          BLEDatabase.history.ErrorFormat("file '{0}' not found", file);
      }

      // Returns null, not an empty array, when no home or no tnsnames.ora is found.
      return null;
    }

    /// <summary>
    /// Extracts top-level alias names by counting parentheses across lines. A line adds the text
    /// before its '=' as a name only when all earlier brackets are balanced and the '=' comes
    /// before any '(' on that line. Example: 'ORCL = (DESCRIPTION =' adds ORCL and leaves one '('
    /// open. Nested lines such as 'SERVICE_NAME = orcl' are then ignored until the closing brackets
    /// bring the counts level again.
    /// </summary>
    string[] LoadTnsNames(string file)
    {
      FileInfo fileTnsNames = new FileInfo(file);
      System.IO.StreamReader streamTnsNames = fileTnsNames.OpenText();
      string buf = "";
      int i = 0;
      int leftBracket = 0;
      int rightBracket = 0;
      string extract = "";
      ArrayList alBases = new ArrayList();

      do
      {
        buf = streamTnsNames.ReadLine();

        if (buf != null)
        {
          extract = buf.Trim();
          // Blank lines and lines starting with # are skipped entirely and do not change the
          // bracket counts.
          if (extract.Length > 0 && !extract.StartsWith("#"))
          {
            if (extract.IndexOf("=") < extract.IndexOf("(") || extract.IndexOf("(") < 0)
            {
              if (leftBracket == rightBracket && extract.IndexOf("=") >= 0)
              {
                alBases.Add(extract.Substring(0, extract.IndexOf("=")).Trim());

                leftBracket = 0;
                rightBracket = 0;
              }
            }

            // Counts every '(' on the line, not just the first, so several groups on one line are
            // balanced correctly.
            if (extract.IndexOf("(") >= 0)
            {
              // find all left brackets
              i = -1;
              do
              {
                i = extract.IndexOf("(", i + 1);
                if (i >= 0) leftBracket++;
              } while (i >= 0);
            }

            if (extract.IndexOf(")") >= 0)
            {
              // find all right brackets
              i = -1;
              do
              {
                i = extract.IndexOf(")", i + 1);
                if (i >= 0) rightBracket++;
              } while (i >= 0);
            }
          }
        }
      } while (buf != null);

      streamTnsNames.Close();

      // Duplicate aliases appear as many times as they occur in the file, in file order.
      string[] bases = new string[alBases.Count];
      alBases.CopyTo(bases);

      return bases;
    }

    #endregion ListAvailableBase

    #region CheckOracleConfiguration
    /// <summary>
    /// Scans the HOME elements in document order and skips those whose REMOVED attribute is exactly
    /// 'T'. A home matches when oci.dll exists at its root or under BIN and the file's major
    /// version equals the requested one. The first match sets homePath and stops the scan. An
    /// exception within one home moves on to the next home, and any other exception yields false
    /// instead of propagating.
    /// </summary>
    private bool CheckOracleConfiguration(string fileinventory, int version)
    {
      try
      {
        log.Debug("CheckOracleConfiguration");

        bool found = false;

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.XmlResolver = null; // Ignore DTDs
        doc.Load(fileinventory);

        Hashtable htOraVersions = new Hashtable();
        htOraVersions["9i"] = 9; htOraVersions["90"] = 9; 
        htOraVersions["92"] = 9; htOraVersions["10g"] = 10; 
        htOraVersions["RALDEVIO"] = 10; htOraVersions["11g"] = 11;

        // //HOME selects HOME elements at any depth of the inventory document.
        XmlNodeList homeNodeList = doc.DocumentElement.SelectNodes("//HOME");

        foreach (XmlNode home in homeNodeList)
        {
          // Check if current Oracle Home is removed, then bypass it.
          string isRemoved = null;
          try
          {
            if ((home.Attributes["REMOVED"] != null))
              isRemoved = home.Attributes["REMOVED"].Value;
          }
          catch
          { }

          if (isRemoved == null || isRemoved != "T") // T for True, F for False.
          {
            try
            {
              // Assigned before the oci.dll test, so when no home matches OracleHome holds the LOC
              // of the last home examined.
              databasePropertiesOracle.OracleHome = home.Attributes["LOC"].Value;
              string name = home.Attributes["NAME"].Value;

              BLEDatabase.history.DebugFormat("NAME:{0}", name);
              BLEDatabase.history.DebugFormat("LOC :{0}", databasePropertiesOracle.OracleHome);

              bool bFound = false;
              // The home root is tried before BIN, and the first existing file wins.
              string[] arChecks = new string[2] 
                { databasePropertiesOracle.OracleHome + @"\oci.dll", 
                  databasePropertiesOracle.OracleHome + @"\BIN\oci.dll" };
              string ociFullPath = "";
              foreach (string path in arChecks)
              {
                BLEDatabase.history.DebugFormat("oci.dll:{0}", path);
                if (new System.IO.FileInfo(path).Exists)
                {
                  bFound = true;
                  ociFullPath = path;
                  break;
                }
              }

              if (bFound)
              {
                BLEDatabase.history.DebugFormat("Oracle {0}?", version);
                // Example: with version 10, an oci.dll with file version 10.2.x matches and one
                // with 9.2.x does not.
                if (System.Diagnostics.FileVersionInfo.GetVersionInfo(ociFullPath).FileMajorPart == version)
                {
                  // homePath is oci.dll's folder, which is either the home root or its BIN
                  // subfolder.
                  homePath = System.IO.Path.GetDirectoryName(ociFullPath);

                  found = true;
                  BLEDatabase.history.DebugFormat("Oracle version = {0}", version);
                  break;
                }
              }
              else
                BLEDatabase.history.ErrorFormat("oci.dll not found");
            }
            catch (Exception)
            { }
          }
        }

        return found;
      }
      catch (Exception)
      {
      }
      return false;
    }
    #endregion

    #region GetScriptInterpreter
    /// <summary>
    /// Compares type names only, so any type named ScriptModelCustomTool gets the custom-tool
    /// interpreter. Every other type, including the ScriptTool used by ExecuteScript, gets the
    /// SQL*Plus interpreter.
    /// </summary>
    public override ScriptInterpreter GetScriptInterpreter(
      DatabaseProperties databaseProperties, DBAccount dbAccount, Type scriptType)
    {
      if (typeof(ScriptModelCustomTool).Name == scriptType.Name)
        return new ScriptInterpreterCustomTool();
      else
        return new ScriptInterpreterSqlPlus();
    }
    #endregion

    #region Property MajorVersion
    /// <summary>
    /// Fixed text that ignores the version field.
    /// </summary>
    public override string MajorVersion
    {
      get
      {
        return "9";
      }
    }
    #endregion

    #region Property DatabaseProperties
    public override DatabaseProperties DatabaseProperties
    {
      get
      {
        return databasePropertiesOracle;
      }
      set
      {
        // The cast throws InvalidCastException if the value is not a DatabasePropertiesOracle.
        databasePropertiesOracle = (DatabasePropertiesOracle)value;
      }
    }
    #endregion

    #region Connect
    public override void Connect(DatabaseProperties databaseProperties, 
      DBAccount dbAccount, bool toDatabase = false)
    {
      // The account name SYS, in any letter case, returns at once and leaves the current
      // connection untouched.
      if (dbAccount.Name.ToUpper() == "SYS")
        return;

      try
      {
        string connectionString = Provider.BuildConnectionString(databaseProperties, dbAccount);

        // The previous connection is closed and released before a new one is stored, so at most
        // one is held.
        if (myConnection != null)
        {
          if (System.Data.ConnectionState.Open == myConnection.State)
            myConnection.Close();

          myConnection = null;
        }

        myConnection = UMAPIConnection.CreateAndOpenDbConnection(connectionString, "");
      }
      catch (Exception E)
      {
        // Failures are logged and shown in a message box rather than thrown. If the failure
        // happens after the old connection was released, myConnection stays null.
        BLEDatabase.history.ErrorFormat(E, "{0} in Connect: {1}", E.GetType().FullName, E.Message);
        MessageBox.Show(E.Message, E.GetType().ToString());
      }
    }
    #endregion

    #region Close
    /// <summary>
    /// Once the field is null, further calls do nothing.
    /// </summary>
    public override void Close()
    {
      if (myConnection != null)
      {
        myConnection.Close();
        myConnection = null;
      }
    }
    #endregion

    #region CreateDatabase
    public override void CreateDatabase(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
    {
      // Runs the steps in a fixed order: logical units first, then the owner account, then the
      // user.
      CreateLogicalUnits(databaseProperties);
      CreateDBO(databaseProperties);
      CreateUser(databaseProperties);
    }
    #endregion

    #region ReadSqlPlusOutput
    /// <summary>
    /// Reader callback passed to PrepareAndExecute by ExecuteScript. Each trimmed non-blank line is
    /// first offered to the StopOnErrors entries in turn, stopping at the first whose
    /// CheckExecutedLine returns false. Then a line starting with '---' opens capture, and the
    /// lines after it go to alRows until a blank line. Example: 'USERNAME', '--------', 'SCOTT', ''
    /// stores only SCOTT.
    /// </summary>
    private void ReadSqlPlusOutput(StreamReader sr)
    {
      string buf;

      while ((buf = sr.ReadLine()) != null)
      {
        buf = buf.Trim();

        if (buf.Length > 0)
        {
          if (scriptInterpreter.StopOnErrors != null)
          {
            foreach (ScriptInterpreterError error in scriptInterpreter.StopOnErrors)
              if (!error.CheckExecutedLine(buf))
                break;
          }

          if (buf.StartsWith("---"))
          {
            register = true;
          }
          else if (register)
            alRows.Add(buf);
        }
        else
        {
          register = false;
        }
      }
    }
    #endregion ReadSqlPlusOutput

    #region ExecuteScript
    /// <summary>
    /// Writes the commands one per line, as UTF-8 without a byte-order mark, to a file with the
    /// given name in the temp folder. It runs that file through the interpreter and returns the
    /// captured rows. Null commands produce an empty script. The result is null only when no
    /// interpreter is obtained.
    /// </summary>
    string[] ExecuteScript(DatabaseProperties databaseProperties, DBAccount dbAccount,
      string[] commands, string scriptFileName)
    {
      string[] result = null;
      UTF8Encoding utf8 = new UTF8Encoding(false);

      ScriptTool scriptTool = new ScriptTool(Path.GetTempPath() + @"\" + scriptFileName, null);
      // Stored in the shared scriptInterpreter field because ReadSqlPlusOutput reads StopOnErrors
      // from it.
      scriptInterpreter = GetScriptInterpreter(databaseProperties, dbAccount, typeof(ScriptTool));

      StreamWriter swScript = new StreamWriter(scriptTool.Path, false, utf8);

      if (commands != null)
        foreach (string command in commands)
          swScript.WriteLine(command);

      swScript.Close();

      if (scriptInterpreter != null)
      {
        // Resetting the capture state and row list keeps rows from an earlier script out of this
        // result.
        register = false;
        alRows = new System.Collections.ArrayList();
        scriptInterpreter.PrepareAndExecute(scriptTool, null,
          databaseProperties, this, dbAccount, false, ReadSqlPlusOutput);
        result = new string[alRows.Count];
        alRows.CopyTo(result);
      }

      File.Delete(scriptTool.Path);

      return result;
    }
    #endregion ExecuteScript

    #region ListAvailableDatabases
    public override string[] ListAvailableDatabases(DatabaseProperties databaseProperties, DBAccount dbAccount)
    {
      // Lists every schema name in ALL_USERS in order; schemas are what this factory treats as
      // databases.
      return ExecuteScript(databaseProperties, dbAccount,
        new string[] { 
          string.Format("SELECT {0} FROM ALL_USERS ORDER BY {0};", "USERNAME") }, 
        "ListAvailableDatabases.sql");
    }
    #endregion

    #region CreateDatabaseInstallPackage
    public override void CreateDatabaseInstallPackage(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
    {
      CreateDBOInstallPackage(dataLink, databaseProperties);
    }
    #endregion CreateDatabaseInstallPackage

    #region CheckConnection
    /// <summary>
    /// Runs an empty script, so the check is only whether the interpreter run succeeds for this
    /// account.
    /// </summary>
    public override void CheckConnection(DatabaseProperties databaseProperties, DBAccount dbAccount)
    {
      ExecuteScript(databaseProperties, dbAccount, null, "CheckConnection.sql");
    }
    #endregion

    #region CheckDatabaseDoesNotExist
    public override void CheckDatabaseDoesNotExist(DatabaseProperties databaseProperties)
    {
      // Lists schemas as the DBA and throws if any equals the DBO name ignoring case. For example,
      // a DBO named appowner clashes with an existing APPOWNER.
      foreach (string database in ListAvailableDatabases(databaseProperties, databaseProperties.DBA))
      {
        if (new CaseInsensitiveComparer().Compare(database, databaseProperties.DBO.Name)==0)
          throw new BLEDatabaseException(__BLEDatabaseExceptions._DatabaseAlreadyExists);
      }
    }
    #endregion

    #region CheckRDBMSCompatibility
    public override void CheckRDBMSCompatibility(DatabaseProperties databaseProperties)
    {
      // Reads the 'compatible' init parameter as the DBA. When no row comes back the method only
      // logs and returns, so the check passes. Otherwise MatchDBMSVersion decides from the first
      // row.
      string[] result = ExecuteScript(databaseProperties, databaseProperties.DBA,
        new string[] { @"SELECT VALUE FROM V$PARAMETER WHERE NAME = 'compatible';" }, "CheckRDBMSCompatibility.sql");

      if (result == null || result.Length == 0)
      {
        BLEDatabase.history.ErrorFormat("Could not get parameter 'compatible' from table V$PARAMETER");
        return;
      }

      if (!MatchDBMSVersion(result[0]))
        throw new BLEDatabaseException(__BLEDatabaseExceptions._DBMSNotCompatibleOracle, FriendlyName);
    }

    /// <summary>
    /// Always queries with the factory's own DatabaseProperties and DBA account, not with any
    /// caller's. The first answer for each data source, compared ignoring case, is cached for the
    /// factory's lifetime, including a false caused by an empty result.
    /// </summary>
    public bool IsInstanceASM
    {
      get
      {
        // Here we add the value to a dictionary for caching the information.
        if (!isASMDictionary.ContainsKey(this.DatabaseProperties.Datasource.ToUpper()))
          isASMDictionary.Add(this.DatabaseProperties.Datasource.ToUpper(),
          CheckInstanceIsASM((this.DatabaseProperties), this.DatabaseProperties.DBA));

        // Return the appropriate value.
        return isASMDictionary[this.DatabaseProperties.Datasource.ToUpper()];
      }
    }

    /// <summary>
    /// Counts ASM disk groups in CONNECTED or MOUNTED state. Output '2' gives true, '0' gives
    /// false, and no rows gives false with an error logged.
    /// </summary>
    public virtual bool CheckInstanceIsASM(DatabaseProperties databaseProperties, DBAccount dbAccount)
    {
      string[] result = ExecuteScript(databaseProperties, dbAccount,
        new string[] { @"SELECT COUNT(NAME) FROM V$ASM_DISKGROUP WHERE UPPER(STATE) = 'CONNECTED' OR UPPER(STATE) = 'MOUNTED';" }, "CheckInstanceIsASM.sql");

      if (result == null || result.Length == 0)
      {
        BLEDatabase.history.ErrorFormat("Could not get parameter diskgroups count from table V$ASM_DISKGROUP");
        return false;
      }

      if (0 < System.Int32.Parse(result[0].ToUpper()))
        return true;

      return false;
    }

    /// <summary>
    /// Returns an empty array when the instance is not ASM. Otherwise it returns each usable disk
    /// group name prefixed with '+', so DATA becomes +DATA. The ASM test uses the factory's
    /// properties, while the listing uses the arguments.
    /// </summary>
    public virtual string[] ListDiskgroupsASM(DatabaseProperties databaseProperties, DBAccount dbAccount)
    {
      if (!IsInstanceASM)
        return new string[0];

      string[] result = ExecuteScript(databaseProperties, dbAccount,
        new string[] { @"SELECT NAME FROM V$ASM_DISKGROUP WHERE UPPER(STATE) = 'CONNECTED' OR UPPER(STATE) = 'MOUNTED';" }, "ListDiskgroupsASM.sql");

      for (int i=0;i<result.Length;i++)
        result[i] = "+" + result[i];

      return result;
    }

    #endregion CheckRDBMSCompatibility

    #region UserExists
    public override bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user)
    {
      // Every call throws.
      throw new Exception("Not implemented");
    }

    #endregion UserExists

    #region IsDbOwner
    public override bool IsDbOwner(string initialCatalog, string user)
    {
      // user has always all rights in Oracle, this can be checked on tables
      // but this is not relevant for us and we don't care
      return true;
    }

    #endregion IsDbOwner

    #region Property IsSysadmin
    /// <summary>
    /// Returns true without a query when the registry switch disables the test. Otherwise it
    /// queries session_roles on the connection from Connect, so Connect must have succeeded first.
    /// The result is true only when the first row holds exactly 1, meaning DBA is among this
    /// session's roles.
    /// </summary>
    public override bool IsSysadmin
    {
      get
      {
        if (IsDBATestDisabled)
          return true;

        DbDataReader myReader = myConnection.CreateCommand("SELECT 1 FROM session_roles WHERE ROLE='DBA'").ExecuteReader();

        decimal count = 0;
        if (myReader.Read())
        {
          count = myReader.GetDecimal(0);
        }

        myReader.Close();

        if (decimal.One == count)
          return true;

        return false;
      }
    }

    /// <summary>
    /// Indicates if the DBA test is disabled
    /// </summary>
    public bool IsDBATestDisabled
    {
      get
      {
        // Starts empty so that a missing key or value counts as not disabled.
        string result = "";
        try
        {
          RegistryKey rk =
              Registry.LocalMachine.OpenSubKey(REGISTRY_COMMON_PATH, false);

          if (rk != null)
          {
            result = Convert.ToString(rk.GetValue(DISABLE_ORACLE_DBA_TEST));
            rk.Close();
          }

        }
        catch
        {
          // If this is not found then we don't have disabled
        }

        // Any value starting with Y or y, such as Yes, disables the test.
        return (result.StartsWith("Y", StringComparison.OrdinalIgnoreCase));
      }
    }
    #endregion Property IsSysadmin

    #region CheckDatabaseNewLogicalUnits
    public override void CheckDatabaseNewLogicalUnits(DatabaseProperties databaseProperties)
    {
      // Only writes a debug line; Oracle gets no new-logical-unit check.
      log.Debug("Check new logical units for Oracle");
    }
    #endregion


    /// <summary>
    /// Keeps the leading digits and drops everything from the first non-digit on, so 100M gives 100
    /// and 512K gives 512. A value that starts with a non-digit leaves an empty string, which
    /// Convert.ToInt32 rejects with a FormatException.
    /// </summary>
    private int ConvertSizeToInt32(string value)
    {
      char[] data = value.ToCharArray();
      value = "";

      foreach (char c in data)
      {
        if (!Char.IsDigit(c)) break;
        value += c.ToString();
      }

      return System.Convert.ToInt32(value);
    }

    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted SQL literal; O'X becomes O''X.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
      return Convert.ToString(value).Replace("'", "''");
    }

    /// <summary>
    /// Creates or extends a tablespace. A PL/SQL block prints '---' followed by the count of
    /// tablespaces with this name. NULLIF turns a count of 0 into NULL, which prints a blank line,
    /// so ReadSqlPlusOutput stores no row and the result is empty.
    /// </summary>
    private void AddLogicalUnit(DatabaseProperties databaseProperties,
                                DBAccount dbAccount,
                                DatabaseProperties.LogicalUnit logicalUnit)
    {
      string logicalUnitName = Path.GetFileNameWithoutExtension(logicalUnit.Physical_Name);

      // Appends a trailing backslash so the folder joins cleanly with Physical_Name; D:\ora plus
      // data01.dbf gives D:\ora\data01.dbf.
      if (!logicalUnit.Location.EndsWith("\\"))
        logicalUnit.Location += "\\";

      string logicalUnitFileName = logicalUnit.Location + logicalUnit.Physical_Name;

      BLEDatabase.history.DebugFormat("DBFile physical name:{0}", logicalUnitFileName);

      // get number of bytes for growth and inital size
      int logicalUnitInitialSize = ConvertSizeToInt32(logicalUnit.Initial_Size);
      int logicalUnitGrowth = ConvertSizeToInt32(logicalUnit.File_Growth);

      // Check datafile and add if required

      // Execute create or alter script

      try
      {
        string[] result = ExecuteScript(databaseProperties, dbAccount,
          new string[] {  " set serveroutput on;",
                          " DECLARE",
                          "   cnt	NUMBER;",
                          " BEGIN",
                          " SELECT NULLIF(COUNT(NAME),0) INTO cnt FROM V$TABLESPACE WHERE NAME = '" + EscapeSqlLiteral(logicalUnit.Name) + "';",
                          " DBMS_OUTPUT.PUT_LINE('---');" ,
                          " DBMS_OUTPUT.PUT_LINE(cnt);" ,
                          " END;",
                          "/" }, "CheckLogicalUnitExists.sql");

        try
        {
          // An empty result or a count of 0 leads to CREATE TABLESPACE, and a positive count leads
          // to ALTER TABLESPACE ADD DATAFILE. The size strings are inserted unchanged, for example
          // SIZE 100M.
          if (result.Length != 0 && System.Convert.ToInt32(result[0]) > 0)
          {
            ExecuteScript(databaseProperties, dbAccount,
              new string[] {" ALTER TABLESPACE " + logicalUnit.Name,
                           " ADD DATAFILE '" + EscapeSqlLiteral(logicalUnitFileName) + "'",
                           " SIZE " + logicalUnit.Initial_Size,
                           " AUTOEXTEND ON NEXT " + logicalUnit.File_Growth,
                           " MAXSIZE " + logicalUnit.Max_Size,
                           "/"}, "AddLogicalUnit.sql");
          }
          else
          {
            ExecuteScript(databaseProperties, dbAccount,
              new string[] {" CREATE TABLESPACE " + logicalUnit.Name ,
                            " DATAFILE '" + EscapeSqlLiteral(logicalUnitFileName) + "' ",
                            " SIZE " + logicalUnit.Initial_Size ,
                            " AUTOEXTEND ON NEXT " + logicalUnit.File_Growth ,
                            " MAXSIZE " + logicalUnit.Max_Size ,
                            " EXTENT MANAGEMENT LOCAL SEGMENT SPACE MANAGEMENT AUTO " ,
                            "/"}, "AddLogicalUnit.sql");
          }
        }
        catch (Exception ex)
        {
          // Logged and rethrown as a plain Exception that carries only the message. The outer
          // handler then catches it, logs it again and rethrows it once more.
          BLEDatabase.history.ErrorFormat(ex, "Exception in AddLogicalUnit (internal block):{0}", ex.Message);
          throw new Exception(ex.Message);
        }

      }
      catch (Exception ex)
      {
        BLEDatabase.history.ErrorFormat(ex, "Exception in AddLogicalUnit (external block):{0}", ex.Message);
        throw new Exception(ex.Message);
      }

    }

    #region GetLogicalUnitDefaultLocation
    /// <summary>
    /// Returns the folder of the SYSTEM tablespace's datafile as the default location, cached per
    /// lower-cased data source. On a cache miss, the ASM flag is first refreshed on both the
    /// factory's properties and the caller's. A failed cast or query during that refresh is
    /// swallowed.
    /// </summary>
    public override string GetLogicalUnitDefaultLocation(DatabaseProperties databaseProperties,
      DBAccount dbAccount)
    {
      if (databaseProperties.Datasource == null)
        return "";

      string key = databaseProperties.Datasource.ToLower();

      if (htLogicalUnitDefaultLocations.Contains(key))
        return htLogicalUnitDefaultLocations[key].ToString();

      // retrieve the information to know if the DBMS is an ASM instance
      try
      {
        databasePropertiesOracle.IsASM = CheckInstanceIsASM(databaseProperties, dbAccount);
        ((DatabasePropertiesOracle)databaseProperties).IsASM = databasePropertiesOracle.IsASM;
      }
      catch
      {
        // do nothing
      }

      try
      {
        // The SELECT keeps the SYSTEM datafile name up to and including its last backslash.
        // Example: D:\ORADATA\ORCL\SYSTEM01.DBF gives D:\ORADATA\ORCL\, which is printed after
        // '---' and becomes result[0].
        string[] result = ExecuteScript(databaseProperties, dbAccount,
          new string[] { 
            "set echo off;",
            "set serveroutput on;",
            "DECLARE",
            "   data_path		  VARCHAR2(1024);",
            "BEGIN",
            "", 
            "  SELECT  SUBSTR(C.NAME,0,INSTR(C.NAME,'\\', -1, 1)) INTO data_path",
            "  FROM    V$TABLESPACE A,",
            "          V$DATAFILE B,",
            "          V$DBFILE C",
            "  WHERE   A.TS# = B.TS# AND B.FILE# = C.FILE# AND A.NAME = 'SYSTEM';",
            "",    
            "  -- supposed to be a unix path",
            "  IF LENGTH(data_path) = 0 THEN",
            "    SELECT  SUBSTR(C.NAME,0,INSTR(C.NAME,'/', -1, 1)) INTO data_path",
            "    FROM    V$TABLESPACE A,",
            "            V$DATAFILE B,",
            "            V$DBFILE C",
            "    WHERE   A.TS# = B.TS# AND B.FILE# = C.FILE# AND A.NAME = 'SYSTEM';",
            "  END IF;",
            "  DBMS_OUTPUT.PUT_LINE('---');",
            "  DBMS_OUTPUT.PUT_LINE(data_path);",
            "END;",
            "/",
          }, "GetLogicalUnitDefaultLocation.sql");

        // Only a non-null result is cached; errors leave no entry, so a later call queries again.
        if (result != null)
        {
          htLogicalUnitDefaultLocations[key] = result[0];
          return htLogicalUnitDefaultLocations[key].ToString();
        }
      }
      catch
      {
        // May be an exception if the configuration does not permit the current user to
        // get data files, this is not really a problem
        // since the user have to set the location itself
      }

      // An empty string leaves the location for the user to supply.
      return "";
    }
    #endregion GetLogicalUnitDefaultLocation

    #region CheckDefaultDatabaseProperties
    /// <summary>
    /// Opens its own connection from the given string, separate from myConnection. It reads three
    /// facts about the connected user: the tablespace holding the most NORMAL indexes, the default
    /// tablespace and the temporary tablespace. Each name found goes into the INDEX, DATA or TEMP
    /// logical unit and marks that unit as not updatable. Errors are logged, and the properties are
    /// returned as far as they were filled.
    /// </summary>
    public override DatabaseProperties CheckDefaultDatabaseProperties(string connectionString, 
      DatabaseProperties databaseProperties)
    {
      DbConnection oCnx = null;
      try
      {
        // ouvrir la connection
        oCnx=UMAPIConnection.CreateAndOpenDbConnection(connectionString, "");

        // exécuter les requêtes
        DbDataReader drIndex = oCnx.CreateCommand(
          "select distinct tablespace_name,count(*) as Nombre "+
          "from user_indexes where " +
          "index_type ='NORMAL' AND tablespace_name is NOT null " +
          "group by   tablespace_name " +
          "order by Nombre DESC").ExecuteReader();

        // Rows are sorted by index count in descending order, so with USERS at 12 and IDX at 40
        // the first row names IDX.
        if (drIndex.Read())
        {
          string indexTablespace = drIndex.GetString(0);
          
          DatabaseProperties.LogicalUnit logicalUnitIndex =  databaseProperties.GetLogicalUnitByType("INDEX", indexTablespace);

          logicalUnitIndex.Updatable = false;
          logicalUnitIndex.Name = indexTablespace;
        }
        drIndex.Close();

        DbDataReader drDefaultTablespace = oCnx.CreateCommand(
          "select default_tablespace from user_users").ExecuteReader();
        if (drDefaultTablespace.Read())
        {
          string defaultTablespace = drDefaultTablespace.GetString(0);
          DatabaseProperties.LogicalUnit logicalUnitData= databaseProperties.GetLogicalUnitByType("DATA", defaultTablespace);
          logicalUnitData.Updatable=false;
          logicalUnitData.Name = defaultTablespace;
        }
        drDefaultTablespace.Close();

        DbDataReader drTempTablespace = oCnx.CreateCommand(
          "select temporary_tablespace from user_users").ExecuteReader();
        if (drTempTablespace.Read())
        {
          string tempTablespace = drTempTablespace.GetString(0);

          DatabaseProperties.LogicalUnit logicalUnitTemp= databaseProperties.GetLogicalUnitByType("TEMP", tempTablespace);

          logicalUnitTemp.Updatable=false;
          logicalUnitTemp.Name = tempTablespace;
        }
        drTempTablespace.Close();

        // Also closed in finally, which covers the error path.
        oCnx.Close();

      }
      catch (Exception exc)
      {
        BLEDatabase.history.ErrorFormat(exc, "{0}: {1}", exc.GetType().FullName, exc.Message);
      }
      finally
      {
        if (oCnx != null)
          oCnx.Close();
      }
      return databaseProperties;
    }
    #endregion

    #region IsNTAuthenticationSupported
    /// <summary>
    /// Only database logins are supported for Oracle, not Windows authentication.
    /// </summary>
    public override bool IsNTAuthenticationSupported
    {
      get
      {
        return false;
      }
    }
    #endregion

    #region IsDBMSAuthenticationSupported
    public override bool IsDBMSAuthenticationSupported
    {
      get
      {
        return true;
      }
    }
    #endregion
  
  }
}
