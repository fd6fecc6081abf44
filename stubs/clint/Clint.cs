// Stand-in for the conversion engine clint.exe that the format run-time starts for each task of a work;
// the engine itself can't be had. Called as: clint <task parameters> <input> [<argument>...]
// It reads the input file and writes its records unchanged to the output file: the -outputfile: value,
// else the argument after the input, else the last argument, when it names a path. Its trace goes to the
// standard output, first the arguments after the script, each in quotes; an error goes to the standard
// error with a non-zero exit code.
using System;
using System.IO;

namespace clint
{
	public class Clint
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("clint: usage: clint <script> <input file> [arguments]");
				return 1;
			}
			string script = args[0], input = args[1], output = null;
			foreach (string arg in args)
				if (arg.StartsWith("-outputfile:"))
					output = arg.Substring("-outputfile:".Length);
			if (output == null && args.Length > 2)
				output = IsPath(args[2]) ? args[2] : IsPath(args[args.Length - 1]) ? args[args.Length - 1] : null;

			if (!File.Exists(input))
			{
				Console.Error.WriteLine("clint: {0}: input file '{1}' not found", script, input);
				return 2;
			}
			Console.WriteLine("clint: {0}: arguments \"{1}\"", script, string.Join("\" \"", args, 1, args.Length - 1));
			string[] records = File.ReadAllLines(input);
			Console.WriteLine("clint: {0}: {1} record(s) read from {2}", script, records.Length, input);
			if (output != null)
			{
				File.WriteAllLines(output, records);
				Console.WriteLine("clint: {0}: {1} record(s) written to {2}", script, records.Length, output);
			}
			return 0;
		}

		private static bool IsPath(string arg)
		{
			return arg.IndexOf('/') >= 0 || arg.IndexOf('\\') >= 0;
		}
	}
}
