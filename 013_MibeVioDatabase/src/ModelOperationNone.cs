/*
 * Strategy that runs no scripts, used to update an existing database's logical units and accounts.
 * It always reports the user as authorized and the operation as available. Execute creates the
 * logical units, registers them, then updates the DBO and user accounts, in that order.
 */
namespace MibeVio.Database
{
	/// <summary>
	/// This no operation strategy is used to update the components (logical units, accounts) of a database
	/// </summary>
	public class ModelOperationNone : ModelOperation
	{
		#region constructors
		public ModelOperationNone(DatabaseFactory databaseFactory, Product product)
		:base(databaseFactory, product)
		{
		}
		#endregion
		#region accessors
		public override bool IsUserAuthorized(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			return true;
		}

		public override bool IsOperationAvailable
		{
			get
			{
				return true;
			}
		}
		public override void  Execute(bool transaction, DatabaseProperties databaseProperties)
		{
			this.DatabaseFactory.CreateLogicalUnits(databaseProperties);
			this.DatabaseFactory.RegisterLogicalUnits(databaseProperties);
			this.DatabaseFactory.UpdateDBO(databaseProperties);
			this.DatabaseFactory.UpdateUser(databaseProperties);
		}

		public override ProductData[] AvailableProductData
		{
			get
			{
				return this.product.GetAvailableProductData(this);
			}
		}
		#endregion

	}
}
