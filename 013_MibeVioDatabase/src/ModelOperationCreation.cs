/*
 * Creation strategy. Its script list is the two logical-unit registration scripts followed by the
 * latest "new" model scripts for the product's prefix. The list is built on the first read of
 * Scripts and cached, with Version taken from the first model script. Authorization is delegated
 * to the factory, and the operation counts as available only when such model scripts exist.
 */
using System;
using System.Collections;
using System.Reflection;

namespace MibeVio.Database
{
	/// <summary>
	/// Model operation that creates the model.
	/// </summary>
	public class ModelOperationCreation : ModelOperation
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region constructors
		public ModelOperationCreation(DatabaseFactory databaseFactory, Product product)
		:base(databaseFactory, product)
		{
		}
		#endregion
		#region accessors

		public override Script[] Scripts
		{
			get
			{
				if (this.scripts == null)
				{
					ArrayList arrScripts = new ArrayList();
					
					arrScripts.AddRange(this.GetScriptsToRegisterLogicalUnits());

					Script[] s1 = Script.GetLatestScripts(this.databaseFactory.ScriptsFolder, "new", this.product.ModelPrefix, typeof(ScriptModel));

					// When no model scripts are found, the field stays null, so each later read
					// retries the lookup and IsOperationAvailable stays false.
					if (s1 != null)
					{
						arrScripts.AddRange(s1);
						
						this.scripts = new Script[arrScripts.Count];
						arrScripts.CopyTo(this.scripts);

						// Takes the first returned script's version as the version of the whole
						// set.
						this.Version = s1[0].Version;

					}
				}
				return this.scripts;
			}
		}

		public override bool IsUserAuthorized(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			return this.databaseFactory.IsUserAuthorizedToCreateAModel(databaseProperties, dbAccount);
		}

		public override bool IsOperationAvailable
		{
			get
			{
				return this.Scripts!=null;
			}
		}

		public override ProductData[] AvailableProductData
		{
			get
			{
				 return this.product.GetAvailableProductData(this);
			}
		}
		#endregion

        /// <summary>
        /// Returns the factory's creation operation, which need not be this instance.
        /// </summary>
        public virtual ModelOperationCreation ModelCreation
        {
            get
            {
                return this.databaseFactory.ModelCreation;
            }
        }

	}
}
