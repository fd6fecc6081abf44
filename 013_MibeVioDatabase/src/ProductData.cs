/*
 * Abstract base of a data package that is imported into a database for one product and language.
 * Subclasses implement Import and report progress through SendMessage, which localizes a message
 * key, logs it and raises Message only when a handler is attached.
 */
using System;

namespace MibeVio.Database
{
	public abstract class ProductData
	{
		protected Product product;
		protected string language;
		public event MessageHandler Message;

		public ProductData(Product product, string language)
		{
			this.product = product;
			this.language = language;
		}

		public string   Name
		{
			get
			{
				// Example: a ProductDataCS with language "EN" looks up "ProductDataCS.en" and
				// shows the key itself if no resource exists.
				string name = GetType().Name + "." + language.ToLower();
				return ResourceManager.GetString(name, name);
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public   abstract void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction);

		public void SendMessage(string messageId)
		{
			if (Message != null) 
			{
				string message = ResourceManager.GetString(messageId, messageId);
				BLEDatabase.history.DebugFormat(message);
				Message.Invoke(message);
			}
		}


	}
}
