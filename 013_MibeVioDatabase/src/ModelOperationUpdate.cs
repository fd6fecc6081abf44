/*
 * Decides which update scripts apply to an existing database model. Scripts gathers the
 * logical-unit registration scripts, then the user, model and custom-tool update scripts for the
 * product's model prefix, sorted together, and records the highest model script version as the
 * target Version. SetScriptsToExecute parses the database's current model version and keeps only
 * the scripts newer than it, which ScriptsToExecute exposes. IsUserAuthorized checks that the
 * connecting account owns the target database, and AvailableProductData asks the product for the
 * data packages used at update time.
 */
#region Using Directives

using System;
using System.Collections;

#endregion


namespace MibeVio.Database
{
	public class ModelOperationUpdate: ModelOperation
	{
		/// <summary>
		/// Result of the last SetScriptsToExecute call. It is null until that call, and null
		/// whenever no script is newer than the given version.
		/// </summary>
		private Script[] scriptsToExecute;


		public ModelOperationUpdate(DatabaseFactory databaseFactory, Product product)
			: base(databaseFactory, product)
		{
		}

		public override Script[]  Scripts
		{
			get
			{
				// The cached list lives in the base field scripts. While no model script exists it
				// stays null, so every access rescans the scripts folder and IsOperationAvailable
				// reports false.
				if (scripts == null)
				{
					// Logical-unit registration scripts keep their own order and go first, ahead
					// of the sorted update scripts.
					ArrayList LogicalUnitsScripts = new ArrayList(GetScriptsToRegisterLogicalUnits());
					ArrayList UserScripts = new ArrayList(Script.GetScripts(databaseFactory.ScriptsFolder, "update", product.ModelPrefix, typeof(ScriptUser)));
					ArrayList modelScripts = new ArrayList(Script.GetScripts(databaseFactory.ScriptsFolder, "update", product.ModelPrefix, typeof(ScriptModel)));
					modelScripts.AddRange(Script.GetScripts(databaseFactory.ScriptsFolder, "update", product.ModelPrefix, typeof(ScriptModelCustomTool)));

					if (modelScripts.Count > 0)
					{
						// insert all scripts in a unique collection
						ArrayList all = new ArrayList();

						all.AddRange(LogicalUnitsScripts);
						ArrayList sortedScripts = new ArrayList();

						sortedScripts.AddRange(UserScripts);
						sortedScripts.AddRange(modelScripts);
						// User and model scripts are merged before sorting, so ScriptComparer
						// orders them as one sequence.
						sortedScripts.Sort(new ScriptComparer());

						all.AddRange(sortedScripts);
						scripts = new Script[all.Count];
						all.CopyTo(scripts);

						if (modelScripts.Count > 0)
						{
							// After sorting, the last model script is the greatest by
							// ScriptComparer, and its version becomes the version this update
							// reaches. User scripts do not count toward it.
							modelScripts.Sort(new ScriptComparer());
							Script scriptLast = (Script)modelScripts[modelScripts.Count - 1];
							Version = scriptLast.Version;
						}
					}
				}
				return scripts;
			}
		}

		public override bool IsUserAuthorized(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			// Connect sits before the try, so Close runs only after the connection was opened.
			// Close still runs if IsDbOwner throws.
			databaseFactory.Connect(databaseProperties, dbAccount, false);
			try
			{
				// With a secure Windows login, the logged-in NT account is checked instead of the
				// account name.
				bool isAuthorized = databaseFactory.IsDbOwner(
					databaseProperties.InitialCatalog, 
					dbAccount.LoginSecure?BLEDatabase.LoggedUserNTAccount:dbAccount.Name);
				return isAuthorized;
			}
			finally
			{
				databaseFactory.Close();
			}
		}

		public override bool IsOperationAvailable
		{
			get
			{
				return Scripts != null;
			}
		}

		public override ProductData[] AvailableProductData
		{
			get
			{
				return product.GetAvailableProductData(this);
			}
		}

		public virtual ModelOperationCreation   ModelCreation
		{
			get
			{
				return databaseFactory.ModelCreation;
			}
		}

		public virtual ModelOperationUpdate   ModelUpdate
		{
			get
			{
				return databaseFactory.ModelUpdate;
			}
		}

		public override Script[] ScriptsToExecute
		{
			get
			{
				return scriptsToExecute;
			}
		}

		/// <summary>
		/// The inherited currentVersion field is set to model and is then cut down as the loop
		/// below parses it. A part that is not numeric makes Convert.ToInt32 throw FormatException.
		/// </summary>
		public void  SetScriptsToExecute(string model)
		{
			currentVersion = model;

			ArrayList     arScriptsToExecute = new ArrayList();

			int[] versionToUpdateTo = new int[4];

			for (int index = versionToUpdateTo.GetLength(0) - 1; index >= 0; index--)
			{
				int point = -1;
				point = currentVersion.LastIndexOf('.');
				if (point != -1)
				{
					point ++;
					string subVersion = currentVersion.Substring(point, currentVersion.Length - point);
					versionToUpdateTo[index] = Convert.ToInt32(subVersion);
					currentVersion = currentVersion.Substring(0, point - 1);
				}
				else
				{
					versionToUpdateTo[index] = Convert.ToInt32(currentVersion);
					break;
				}
			}

			foreach(Script sc in Scripts)
			{
				// don't filter model custom tools
				if (sc.GetType().Equals(typeof(ScriptTool)))
					arScriptsToExecute.Add(sc);
				else
				{
					int[] arIntScript = sc.VersionNumbers;

					if (arIntScript[0] > versionToUpdateTo[0] 
						|| (arIntScript[0] == versionToUpdateTo[0] && arIntScript[1] > versionToUpdateTo[1]) 
						|| (arIntScript[0] == versionToUpdateTo[0] && arIntScript[1] == versionToUpdateTo[1] && arIntScript[2] > versionToUpdateTo[2]) 
						|| (arIntScript[0] == versionToUpdateTo[0] && arIntScript[1] == versionToUpdateTo[1] && arIntScript[2] == versionToUpdateTo[2] && arIntScript[3] > versionToUpdateTo[3]))
					{
						arScriptsToExecute.Add(sc);
					}
				}
			}
			
			// An empty selection is stored as null rather than as an empty array.
			if (arScriptsToExecute.Count == 0)
			{
				scriptsToExecute = null;
				return;
			}

			scriptsToExecute = new Script[arScriptsToExecute.Count];
			arScriptsToExecute.CopyTo(scriptsToExecute);

		}



	}
}
