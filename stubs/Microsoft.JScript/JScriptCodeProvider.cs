// Stand-in for Microsoft.JScript (JScript .NET compiler), which Mono lacks: JScriptCodeProvider compiles the
// script classes that MibeVio.Database writes (imports, one class, functions with typed parameters, var,
// catch(e), calls without semicolons) by turning each line into C# and handing it to the C# compiler.
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.CSharp;

namespace Microsoft.JScript
{
	public class JScriptCodeProvider : CodeDomProvider
	{
		private static readonly Regex import = new Regex(@"^(\s*)import\s+([\w.]+)\s*;\s*$");
		private static readonly Regex function = new Regex(@"^(\s*)function\s+(\w+)\s*\(([^)]*)\)\s*$");
		private static readonly Regex typedParameter = new Regex(@"^\s*(\w+)\s*:\s*([\w.]+)\s*$");
		private static readonly Regex catchClause = new Regex(@"^(\s*)catch\s*\(\s*(\w+)\s*\)\s*$");
		private static readonly Regex call = new Regex(@"^\s*[\w.]+\s*\(.*\)\s*$");

		public override string FileExtension
		{
			get { return "js"; }
		}

		[Obsolete]
		public override ICodeGenerator CreateGenerator()
		{
			// CreateGenerator and CreateCompiler throw in this stub, unlike the Microsoft.JScript
			// provider, which returns a working generator and compiler; only
			// CompileAssemblyFromFile compiles here.
			throw new NotSupportedException();
		}

		[Obsolete]
		public override ICodeCompiler CreateCompiler()
		{
			throw new NotSupportedException();
		}

		public override CompilerResults CompileAssemblyFromFile(CompilerParameters options, params string[] fileNames)
		{
			string[] sources = new string[fileNames.Length];
			for (int i = 0; i < fileNames.Length; i++)
				sources[i] = ToCSharp(File.ReadAllLines(fileNames[i]));
			if (!options.ReferencedAssemblies.Contains("System.dll"))
				options.ReferencedAssemblies.Add("System.dll");
			using (CSharpCodeProvider csharp = new CSharpCodeProvider())
				return csharp.CompileAssemblyFromSource(options, sources);
		}

		private static string ToCSharp(string[] lines)
		{
			StringBuilder code = new StringBuilder();
			foreach (string line in lines)
			{
				Match m;
				if ((m = import.Match(line)).Success)
					code.AppendFormat("{0}using {1};", m.Groups[1].Value, m.Groups[2].Value);
				else if (line.StartsWith("class "))
					code.Append("public " + line);
				else if ((m = function.Match(line)).Success)
				{
					string[] parameters = m.Groups[3].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < parameters.Length; i++)
					{
						Match p = typedParameter.Match(parameters[i]);
						parameters[i] = p.Success ? p.Groups[2].Value + " " + p.Groups[1].Value : "object " + parameters[i].Trim();
					}
					// Every function becomes a public void method, so a JScript function that
					// returns a value is not compiled as JScript would compile it.
					code.AppendFormat("{0}public void {1}({2})", m.Groups[1].Value, m.Groups[2].Value, String.Join(", ", parameters));
				}
				else if ((m = catchClause.Match(line)).Success)
					code.AppendFormat("{0}catch(Exception {1})", m.Groups[1].Value, m.Groups[2].Value);
				else if (call.IsMatch(line) && !line.TrimStart().StartsWith("if") && !line.TrimStart().StartsWith("while") && !line.TrimStart().StartsWith("for"))
					code.Append(line + ";");
				else
					code.Append(line);
				code.AppendLine();
			}
			return code.ToString();
		}
	}
}
