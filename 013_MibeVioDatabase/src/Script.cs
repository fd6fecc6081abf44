/*
 * Finds versioned SQL template files on disk and turns each one into a runnable SQL file. The Path
 * setter parses a four-part version out of the file name. GetScripts and GetLatestScripts scan a
 * folder derived from the script type and keep the files of the newest version.
 * PrepareForExecution translates a template into a JScript class, compiles it in memory and runs
 * it, and the class writes the final SQL to a temporary file. Afterwards Path points at that
 * generated file while the private source path still names the template, so preparing again reads
 * the template again.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

using log4net;

using Microsoft.JScript;
using XRTLIBLib;


namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for Script.
	/// </summary>
    public abstract class Script
    {
        /// <summary>
        /// Static, so GetScripts reads it by reflection, climbing the type hierarchy, to build its
        /// file search pattern.
        /// </summary>
        public static string ScriptFileExtention
        {
            get { return "sql"; }
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Must match the class name written into the generated JScript, because
        /// CompileAndRunScript looks the compiled type up by this name.
        /// </summary>
        private const string cJsClassName = "DBScript";
        /// <summary>
        /// Must match the function emitted by MainFunction; its four parameters line up with the
        /// argument array built in CompileAndRunScript.
        /// </summary>
        private const string cJsMainFuncName = "MainFunc";
        private const string cJsMainFuncParams = "DatabaseProperties: DatabaseProperties, DBO: DBAccount, User: DBAccount, ModelOperation: ModelOperation";
        private const string cJsFuncParams = "DatabaseProperties: DatabaseProperties, DBO: DBAccount, User: DBAccount, ModelOperation: ModelOperation, sw: StreamWriter";
        /// <summary>
        /// GetLatestScripts compares the operation against cNew to decide whether custom-tool model
        /// scripts join the result.
        /// </summary>
        public const string cNew = "new";
        public const string cUpdate = "update";

        /// <summary>
        /// The current runnable file; after PrepareForExecution it names the generated file in the
        /// temporary folder.
        /// </summary>
        protected string path;
        /// <summary>
        /// Set only the first time Path is assigned, so it keeps naming the original template once
        /// Path moves to the generated file.
        /// </summary>
        private string sourcePath;
        private string version;
        /// <summary>
        /// The four parsed version parts; parts missing from the file name stay zero.
        /// </summary>
        private int[] versionNumbers;
        private bool wasExecuted;
        /// <summary>
        /// Filled by GetScripts with the prefix used to find the file; stays empty for objects
        /// built any other way.
        /// </summary>
        private string modelPrefix = "";
        public const string cZeroVersion = "00.00.00.00";
        /// <summary>
        /// Assigned by CompileAndRunScript before the generated code runs.
        /// </summary>
        private ScriptPreparationParameters _parameters;

        public ScriptPreparationParameters parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        #region GetShortPathName
        /// <summary>
        /// Win32 call that writes the 8.3 form of a path into the supplied buffer; ShortPath uses
        /// it.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)]string path, [MarshalAs(UnmanagedType.LPTStr)]StringBuilder shortPath, int shortPathLength);
        #endregion

        protected Script()
        {
        }

        public abstract string ToBeExecutedBy
        {
            get;
        }

        public virtual string Path
        {
            get { return path; }
            // Parsing rule: drop everything up to the first underscore, then drop the last
            // underscore segment and keep dropping trailing segments until what remains ends in a
            // digit. The version parts are then read right to left. Example:
            // MOD_new_01_02_03_04_desc leaves new_01_02_03_04 and gives 01.02.03.04.
            set
            {
                path = value;
                string name = System.IO.Path.GetFileNameWithoutExtension(path);
                char separator = '_';
                int index = name.IndexOf(separator);
                if (-1 == index)
                {
                    // A name with no underscore at all has no version part.
                    throw new Exception("bad format");
                }
                index++;
                string remaining = name.Substring(index, name.Length - index);
                const char sep2 = '.';
                // The segment after the last underscore is always removed, even when it is
                // numeric, so a name must carry something after its version, like _desc in the
                // example above.
                while (-1 != (index = remaining.LastIndexOf(separator)))
                {
                    remaining = remaining.Substring(0, index);
                    if (Char.IsDigit(remaining, remaining.Length - 1))
                    {
                        break;
                    }
                }
                // Reached when no underscore is left to strip, for example MOD_0102, which has
                // only one segment after the prefix.
                if (-1 == index)
                {
                    throw new Exception("bad format");
                }
                versionNumbers = new int[4];

                for (int i = versionNumbers.GetLength(0) - 1; i >= 0; i--)
                {
                    index = -1;
                    foreach (char sep in new char[] { separator, sep2 })
                    {
                        index = remaining.LastIndexOf(sep);
                        if (-1 != index)
                        {
                            break;
                        }
                    }
                    if (-1 != index)
                    {
                        index++;
                        string sub = remaining.Substring(index, remaining.Length - index);
                        // Convert throws on a chunk that is not an integer; GetScripts catches
                        // this and skips the file.
                        versionNumbers[i] = System.Convert.ToInt32(sub);
                        remaining = remaining.Substring(0, index - 1);
                        continue;
                    }
                    // No separator is left, so this is the leftmost part. With fewer than four
                    // parts the earlier slots stay zero: MOD_2_3_x gives 00.00.02.03.
                    versionNumbers[i] = System.Convert.ToInt32(remaining);
                    break;
                }
                StringBuilder version = new StringBuilder();
                // Zero-padded two-digit parts give equal versions equal strings, which
                // GetLatestScripts relies on when it compares Version values.
                version.AppendFormat("{0:00}.{1:00}.{2:00}.{3:00}", versionNumbers[0], versionNumbers[1], versionNumbers[2], versionNumbers[3]);
                this.version = version.ToString();
                if (null == sourcePath)
                {
                    sourcePath = path;
                }
            }
        }

        public string ModelPrefix
        {
            get { return modelPrefix; }
        }

        /// <summary>
        /// Looks in DBMSPath\scriptsFolder\&lt;operation&gt;database\&lt;type folder&gt; for files
        /// named prefix_*operation*.ext. It builds one object of the given type per file through
        /// the type's single-string constructor and returns them sorted by ScriptComparer. A
        /// failure, a missing folder or a type without that constructor gives an empty array, never
        /// null.
        /// </summary>
        public static Script[] GetScripts(string scriptsFolder, string ModelOperation, string ModelPrefix, Type type)
        {
            log.DebugFormat("GetScripts scriptsFolder:{0} ModelOperation:{1} ModelPrefix:{2} type:{3}", scriptsFolder, ModelOperation, ModelPrefix, type.Name);

            Type[] typeParams = new Type[1];
            typeParams[0] = typeof(string);
            ConstructorInfo cstr = type.GetConstructor(typeParams);
            if (null != cstr)
            {
                try
                {
                    string directory;
                    //cas particulier pour la custom, on recupere les scripts model
                    if (type.Name == typeof(ScriptModelCustomTool).Name)
                    {
                        // Custom-tool model scripts share the folder of the model scripts. The
                        // folder is the type name minus its leading Script, plus an s: ScriptModel
                        // gives Models and ScriptData gives Datas.
                        directory = typeof(ScriptModel).Name.Substring(typeof(Script).Name.Length) + "s";
                    }
                    else
                    {
                        directory = type.Name.Substring(typeof(Script).Name.Length) + "s";
                    }
                    string target = String.Format("{0}\\{1}\\{2}database\\{3}", BLEDatabase.DBMSPath, scriptsFolder, ModelOperation, directory);
                    if (Directory.Exists(target))
                    {
                        PropertyInfo prop = null;
                        Type objType = type;
                        // GetProperty with default flags does not return static properties
                        // declared on a base class, so the loop climbs the hierarchy until a type
                        // declares it. If none does, objType becomes null, the next call throws
                        // and the outer catch returns an empty array.
                        while (null == prop)
                        {
                            prop = objType.GetProperty("ScriptFileExtention");
                            objType = objType.BaseType;
                        }
                        // Example: prefix MOD, operation new and extension sql give the pattern
                        // MOD_*new*.sql.
                        string pattern = String.Format("{0}_*{1}*.{2}", ModelPrefix, ModelOperation, prop.GetValue(null, null));
                        StringCollection files = new StringCollection();
                        files.AddRange(Directory.GetFiles(target, pattern));
                        ArrayList alScripts = new ArrayList();
                        foreach (string s in files)
                        {
                            try
                            {
                                object[] param = new object[1];
                                param[0] = s;
                                // A file whose name fails the version parse throws inside the
                                // constructor and is skipped by the empty catch below.
                                object obj = cstr.Invoke(param);
                                if (null != obj)
				{
				    log.DebugFormat("Script:{0}", s);
                                    alScripts.Add(obj);
					((Script)obj).modelPrefix = ModelPrefix;
				}
                            }
                            catch
                            {
                            }
                        }

                        if (alScripts.Count > 0)
                        {
                            LogScriptsArrary("before sorting", alScripts);
                            alScripts.Sort(new ScriptComparer());
                            LogScriptsArrary("after sorting", alScripts);
                        }

                        Script[] scripts = new Script[alScripts.Count];
                        alScripts.CopyTo(scripts);
                        return scripts;
                    }
                }
                catch
                {
                }
            }
            return new Script[0];
        }

        public bool WasExecuted
        {
            get { return wasExecuted; }
            set { wasExecuted = value; }
        }

        public virtual string Version
        {
            get { return version; }
        }

        public int[] VersionNumbers
        {
            get { return versionNumbers; }
        }

        public string FileName
        {
            // Lower-cased; PrepareForExecution reuses it as the name of the generated file.
            get { return Path != null ? System.IO.Path.GetFileName(Path).ToLower() : null; }
        }

        public string ShortPath
        {
            get
            {
                string path = Path;
                StringBuilder shortPath = new StringBuilder(80);
                // Requests the 8.3 form of the path into an 80-character buffer.
                GetShortPathName(path, shortPath, shortPath.Capacity);
                return shortPath.ToString();
            }
        }

        /// <summary>
        /// Emits MainFunc, the only entry point CompileAndRunScript calls. It opens a UTF-8 writer
        /// on newpath, calls f0 to f(numFct-1) in order with that writer, and closes the writer
        /// both on normal exit and on an exception before rethrowing. Backslashes in newpath are
        /// doubled so the path survives as a JScript string literal.
        /// </summary>
        private void MainFunction(StreamWriter writer, int numFct, string newpath)
        {
            writer.WriteLine("  function MainFunc(DatabaseProperties: DatabaseProperties, DBO: DBAccount, User: DBAccount, ModelOperation: ModelOperation)");
            writer.WriteLine("  {");
            writer.WriteLine("   var ecpansi = Encoding.UTF8;");
            writer.WriteLine("   var sw = new StreamWriter(\"{0}\",false,ecpansi);", newpath.Replace("\\", "\\\\"));
			writer.WriteLine("   try");
			writer.WriteLine("   {");
            for (int i = 0; i < numFct; i++)
            {
				writer.WriteLine("     f{0}(DatabaseProperties, DBO, User, ModelOperation, sw)", i);
            }
            writer.WriteLine("      sw.Close();");
			writer.WriteLine("   }");
			writer.WriteLine("   catch(e)");
			writer.WriteLine("   {");
			writer.WriteLine("\t    sw.Close();");
			writer.WriteLine("      throw e;");
			writer.WriteLine("   }");
            writer.WriteLine("  }");
        }

        // cut MainFunc in sub functions to avoid JScript max methods length of 65535 bytes
        private void StartFunction(StreamWriter writer, int numFct)
        {
            // Each fN receives the shared writer as sw, which the generated WriteLine calls write
            // to.
            writer.WriteLine("  function f{0}(DatabaseProperties: DatabaseProperties, DBO: DBAccount, User: DBAccount, ModelOperation: ModelOperation, sw: StreamWriter)", numFct);
            writer.WriteLine("  {");
        }
        private void EndFunction(StreamWriter writer)
        {
            writer.WriteLine("  }");
        }

        /// <summary>
        /// Called with a zero-sized output buffer, so it only returns the number of characters the
        /// input would decode to.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern Int32 MultiByteToWideChar(Int32 CodePage, Int32 dwFlags, string lpMultiByteStr, Int32 cchMultiByte, string lpWideCharStr, Int32 cchWideChar);

        /// <summary>
        /// Detects the template's encoding and translates the template to JScript under the
        /// temporary folder's XRT subfolder, creating that folder on first use. It then compiles
        /// and runs the JScript to produce the SQL file under the same lower-cased name, and
        /// finally points Path at that file.
        /// </summary>
        public virtual void PrepareForExecution(ScriptPreparationParameters _parameters)
        {
            string directory = System.IO.Path.GetTempPath() + "XRT";
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            string newpath = directory + @"\" + this.FileName;
            string jscriptPath = newpath + ".js";

            // Counts the fN functions started; the final value is the count passed to
            // MainFunction.
            int numOfFunctInScript = 0;

            System.Text.Encoding srcEncoding;
            {
                using (FileStream sr = new FileStream(SourcePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] UTFBuffer = new byte[4];
                    sr.Read(UTFBuffer, 0, 4);

                    // Only the first four bytes are read. A shorter file leaves the rest of the
                    // buffer zero, which matches no mark and falls through to the check below.
                    if ((UTFBuffer[0] == 0x2B) && (UTFBuffer[1] == 0x2F) && (UTFBuffer[2] == 0x76))      // Encoding.UTF7
                    {
                        srcEncoding = System.Text.Encoding.UTF7;
                    }
                    else if ((UTFBuffer[0] == 0xEF) && (UTFBuffer[1] == 0xBB) && (UTFBuffer[2] == 0xBF))  // Encoding.UTF8
                    {
                        srcEncoding = System.Text.Encoding.UTF8;
                    }
                    else if ((UTFBuffer[0] == 0xFF) && (UTFBuffer[1] == 0xFE))                          // Encoding.Unicode
                    {
                        srcEncoding = System.Text.Encoding.Unicode;
                    }
                    else if ((UTFBuffer[0] == 0xFE) && (UTFBuffer[1] == 0xFF))                          // Encoding.BigEndianUnicode
                    {
                        srcEncoding = System.Text.Encoding.BigEndianUnicode;
                    }
                    else if ((UTFBuffer[0] == 0) && (UTFBuffer[1] == 0) && (UTFBuffer[2] == 0xFE) && (UTFBuffer[3] == 0xFF))     // Encoding.UTF32
                    {
                        srcEncoding = System.Text.Encoding.UTF32;
                    }
                    else
                    {
                        // Unfortunately there is no way to distinguish between 
                        // ANSI Encoding & other encodings like UTF8 - No Preamble

                        // http://msdn.microsoft.com/en-us/library/system.text.utf8encoding(VS.71).aspx
                        string filetext = File.ReadAllText(SourcePath, System.Text.Encoding.Default);
                        int j;
                        // Text read as ANSI has one character per byte, so a count from UTF-8
                        // decoding that differs from its length means multi-byte UTF-8 sequences
                        // were found.
                        try { j = MultiByteToWideChar(65001, 0, filetext, filetext.Length, null, 0); }
                        catch (TypeLoadException)    // no kernel32 (Mono): a strict UTF-8 decoding tells the same
                        {
                            // Fallback trace: a strict decode that succeeds leaves j at -1, which
                            // differs from any length and selects UTF-8; a decode that throws sets
                            // j to the length and selects code page 1252.
                            j = -1;
                            try { new UTF8Encoding(false, true).GetString(File.ReadAllBytes(SourcePath)); }
                            catch (ArgumentException) { j = filetext.Length; }
                        }
                        if (filetext.Length != j)
                        {
                            // A UTF8 document without preamble may give a length != j
                            // In that case, it is treated as UTF8
                            srcEncoding = System.Text.Encoding.UTF8;
                        }
                        else
                        {
                            // The ANSI Encoding is also called Windows-1252
                            // http://msdn.microsoft.com/en-us/library/system.text.encoding.getencoding.aspx
                            srcEncoding = System.Text.Encoding.GetEncoding(1252);
                        }
                    }
                }
            }
            // Read file using source file Encoding
            using (StreamReader reader = new StreamReader(SourcePath, srcEncoding))
            {
                // The generated code imports MibeVio.Database to use the parameter types;
                // CompileAndRunScript references this assembly so those imports resolve.
                StreamWriter scriptWriter = new StreamWriter(jscriptPath, false, System.Text.Encoding.UTF8);
                scriptWriter.WriteLine("import System;");
                scriptWriter.WriteLine("import System.Text;");
                scriptWriter.WriteLine("import System.IO;");
                scriptWriter.WriteLine("import System.Diagnostics;");
                scriptWriter.WriteLine("import MibeVio.Database;");
                scriptWriter.WriteLine();
                scriptWriter.WriteLine("class DBScript {");
                // f0 is opened before the first line is read, so even an empty template yields one
                // function.
                StartFunction(scriptWriter, numOfFunctInScript++);
                string line = "";
                bool inScriptJS = false;
                const int NumberOfLinesPerFunction = 1000;     // max method size of JScript : 64 KB (65535)
                int numOfLinesPerFunction = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    string l = line.Trim();
                    // A line starting with <% but not <%= opens a code block, and whatever follows
                    // <% on that line is copied as code.
                    if (l.StartsWith("<%") && !l.StartsWith("<%="))
                    {
                        inScriptJS = true;
                        line = line.Substring(line.IndexOf("<%") + 2);
                        scriptWriter.WriteLine(line);
                    }
                    else if (l.StartsWith("%>"))
                    {
                        // The rest of a line that starts with %> is dropped.
                        inScriptJS = false;
                    }
                    else
                    {
                        if (inScriptJS)
                        {
                            scriptWriter.WriteLine(line);
                        }
                        else
                        {
                            // A text line becomes one sw.WriteLine call: each <%= expr %> is
                            // replaced by a {n} placeholder and expr is appended as an argument.
                            // Example: CREATE USER <%=User.Name%> becomes sw.WriteLine("CREATE
                            // USER {0}",User.Name);
                            string linebis = "";
                            string jsargs = "";

                            // problem of numbered arguments, "{numbered}" is just associated with 
                            // the number of the JavaScript argument located just behind it  
                            // even if this "JavaScript argument" is in fact a constant
                            int numRef = 0;

                            int limit = line.Length;
                            int curindex, index;
                            // curindex jumps past each %>, and the loop ends when no further <%=
                            // is found and the tail has been appended.
                            for (curindex = index = 0; (curindex <= line.Length) && (index > -1); curindex = index + "%>".Length)
                            {
                                index = line.IndexOf("<%=", curindex, limit - curindex);
                                if (index == -1)
                                {
                                    linebis += line.Substring(curindex, line.Length - curindex);
                                    break;
                                }
                                linebis += line.Substring(curindex, index - curindex);
                                linebis += "{" + (numRef++) + "}";
                                curindex = index;
                                index = line.IndexOf("%>", curindex, limit - curindex);
                                // A <%= without a closing %> keeps its placeholder but adds no
                                // argument, and the rest of the line is not copied.
                                if (index == -1)
                                {
                                    break;
                                }

                                jsargs += ",";
                                curindex += "<%=".Length;
                                jsargs += line.Substring(curindex, index - curindex);

                            }

                            // Backslashes and double quotes are escaped so the text stays a valid
                            // JScript string literal; all other characters pass unchanged.
                            string wl = "      sw.WriteLine(\"";
                            char[] chars = linebis.ToCharArray();
                            for (int i = 0; i < chars.Length; i++)
                            {
                                if (chars[i] == '\\')
                                {
                                    wl += "\\";
                                    wl += "\\";
                                }
                                else if (chars[i] == '\"')
                                {
                                    wl += "\\";
                                    wl += "\"";
                                }
                                else
                                {
                                    wl += chars[i].ToString();
                                }
                            }

                            wl += "\"";

                            wl += jsargs;
                            wl += ");";
                            scriptWriter.WriteLine(wl);
                        }
                    }


                    // After 1000 counted lines the current function is closed and the next one
                    // opened. The switch never happens inside a code block, so a block cannot be
                    // split across two functions. Code lines and marker lines count toward the
                    // limit too.
                    if ((++numOfLinesPerFunction) >= NumberOfLinesPerFunction && !inScriptJS)
                    {
                        numOfLinesPerFunction = 0;
                        EndFunction(scriptWriter);
                        StartFunction(scriptWriter, numOfFunctInScript++);
                    }
                }
                // Closes the last fN; numOfFunctInScript now equals the number of functions
                // written.
                EndFunction(scriptWriter);
                this.MainFunction(scriptWriter, numOfFunctInScript, newpath);
                scriptWriter.WriteLine("}");
                scriptWriter.Close();
                reader.Close();
            }

            // Path moves to the generated file only after that file has been written. The setter
            // reparses the version from the same lower-cased name and leaves sourcePath on the
            // template.
            this.CompileAndRunScript(jscriptPath, numOfFunctInScript, _parameters);

            Path = newpath;
        }

        /// <summary>
        /// Compiles the JScript file in memory with this assembly as a reference, creates a
        /// DBScript and calls MainFunc with the database properties, their DBO and User accounts,
        /// and the model operation. Compile errors, a missing class or method, and any exception
        /// from the run are logged to both logs and rethrown as BLEDatabaseException.
        /// </summary>
        private void CompileAndRunScript(string jscriptPath, int numOfFunctInScript, ScriptPreparationParameters _parameters)
        {
            using (JScriptCodeProvider codeProvider = new JScriptCodeProvider())
            {
                CompilerParameters compilerParameters =
                    new CompilerParameters();
                compilerParameters.GenerateInMemory = true;
                compilerParameters.ReferencedAssemblies.Add(Assembly.GetExecutingAssembly().Location);
                CompilerResults results = codeProvider.CompileAssemblyFromFile(
                    compilerParameters, jscriptPath);

                if (results.Errors.HasErrors)
                {
                    StringBuilder errorText = new StringBuilder();
                    errorText.AppendFormat("Script compilation failed. Path: {0}\n", jscriptPath);
                    foreach (CompilerError error in results.Errors)
                    {
                        errorText.AppendFormat("Line: {1}, Error: '{0}'\n",
                            error.ErrorText,
                            error.Line);
                    }
                    log.Error(errorText.ToString());
                    BLEDatabase.history.Error(errorText.ToString());

                    throw new BLEDatabaseException(new Exception(errorText.ToString()));
                }

                parameters = _parameters;

                Type objType = results.CompiledAssembly.GetType(cJsClassName);
                MethodInfo method = null;
                if (null != objType)
                {
                    Object obj = Activator.CreateInstance(objType);
                    method = objType.GetMethod(cJsMainFuncName);
                    if (method != null)
                    {
                        // parameters.DatabaseProperties must be set here, because its DBO and User
                        // are read for the call.
                        Object[] args = new Object[]{ 
                                                 parameters.DatabaseProperties,
                                                 parameters.DatabaseProperties.DBO,
                                                 parameters.DatabaseProperties.User,
                                                 parameters.ModelOperation};

                        try
                        {
                            // Reflection wraps an error thrown by the generated code in an
                            // exception whose inner exception carries the original message, which
                            // is why both messages go into the text below.
                            method.Invoke(obj, args);
                        }
                        catch (Exception ex)
                        {
                            string message = "Script '" + jscriptPath + "' execution failed: " + (ex.InnerException != null ? ex.Message + " " + ex.InnerException.Message : ex.Message);
                            log.Error(message);
                            BLEDatabase.history.Error(message);
                            throw new BLEDatabaseException(new Exception(message));
                        }
                    }
                }

                if (null == objType || null == method)
                {
                    throw new BLEDatabaseException(new Exception("Script '" + jscriptPath + "' execution failed: class or method not found"));
                }
            }

            // The JScript file is kept for inspection when debug logging is on; after any throw
            // above it is kept either way.
            if (!log.IsDebugEnabled)
            {
                System.IO.File.Delete(jscriptPath);
            }
        }

        /// <summary>
        /// Takes the version of the last script in ScriptComparer order and returns every script
        /// with that version, sorted again. For model scripts of the new operation, custom-tool
        /// model scripts of the same version join them. Returns null, not an empty array, when
        /// nothing is found.
        /// </summary>
        public static Script[] GetLatestScripts(string scriptsFolder, string ModelOperation, string ModelPrefix, Type type)
        {
            Script[] retValue = null;
            Script[] pathlist = GetScripts(scriptsFolder, ModelOperation, ModelPrefix, type);
            if (null != pathlist)
            {
                ArrayList alPath = new ArrayList(pathlist);
                if (alPath.Count > 0)
                {
                    string version = ((Script)alPath[alPath.Count - 1]).Version;
                    if (typeof(ScriptModel).Name == type.Name && cNew == ModelOperation)
                    {
                        // Custom-tool scripts with another version are filtered out by the loop
                        // below.
                        alPath.AddRange(GetScripts(scriptsFolder, ModelOperation, ModelPrefix, typeof(ScriptModelCustomTool)));
                    }

                    ArrayList alReturn = new ArrayList();
                    foreach (Script s in alPath)
                    {
                        if (s.Version == version)
                        {
                            alReturn.Add(s);
                        }
                    }
                    if (alReturn.Count > 0)
                    {
                        alReturn.Sort(new ScriptComparer());
                        retValue = new Script[alReturn.Count];
                        alReturn.CopyTo(retValue);
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// The first of the latest-version scripts in ScriptComparer order, or null when there are
        /// none.
        /// </summary>
        public static Script GetLatestScript(string scriptsFolder, string ModelOperation, string ModelPrefix, Type type)
        {
            Script[] scripts = GetLatestScripts(scriptsFolder, ModelOperation, ModelPrefix, type);
            if (null != scripts)
            {
                return scripts[0];
            }
            return null;
        }

        /// <summary>
        /// The template file; it differs from path only after PrepareForExecution has moved Path.
        /// </summary>
        private string SourcePath
        {
            get { return null != sourcePath ? sourcePath : path; }
        }

        private static void LogScriptsArrary(string context, ArrayList alScripts)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat(context);
                foreach (Script s in alScripts)
                {
                    log.DebugFormat(s.FileName);
                }
            }
        }
    }
}
