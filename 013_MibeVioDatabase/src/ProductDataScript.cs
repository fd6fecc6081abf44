/*
 * Imports a data package by running its SQL scripts through the factory's script interpreter as
 * the database owner, in array order. Messages raised by the interpreter during each script are
 * forwarded through SendMessage, so this package's listeners receive them localized.
 */
using log4net;

namespace MibeVio.Database
{
	public class    ProductDataScript: ProductData
	{
		protected ScriptData[] scripts;

		public ProductDataScript(Product product, string language, ScriptData[] scripts): base(product,language)
		{
			this.scripts = scripts;
		}

		public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
		{
			SendMessage("message.import.data");

			ScriptInterpreter   scriptInterpreter = databaseFactory.GetScriptInterpreter
				(databaseProperties, 
				databaseProperties.DBO, 
				typeof(ScriptData));

			// sequence of updates
			foreach (ScriptData script in scripts)
			{
				// The handler is attached for each script and detached after it. A new delegate to
				// the same method and target compares equal, so the removal matches the one added.
				scriptInterpreter.Message += new MessageHandler(scriptInterpreter_Message);
				scriptInterpreter.PrepareAndExecute(script, null, databaseProperties, databaseProperties.DBO, transaction);

				scriptInterpreter.Message -= new MessageHandler(scriptInterpreter_Message);
			}
		}

		private void scriptInterpreter_Message(string  message)
		{
			SendMessage(message);
		}

	}
}
