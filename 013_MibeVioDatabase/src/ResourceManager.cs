/*
 * Looks up localized strings in the MibeVio.Database.Resource resources of this assembly, creating
 * the underlying manager on first use. One overload reports a missing string by exception or null,
 * and the other falls back to a default value.
 */
using System;
using System.Resources;
using System.Reflection;


namespace MibeVio.Database
{
	public static class ResourceManager
	{
 		/// <summary>
 		/// Fully qualified because this class shares its name with
 		/// System.Resources.ResourceManager.
 		/// </summary>
 		private static System.Resources.ResourceManager resourceManager;
		public static string GetString(string name, bool exceptionIfFailed)
		{
			
			if (resourceManager == null)
				resourceManager = new System.Resources.ResourceManager("MibeVio.Database.Resource", typeof(ResourceManager).Assembly);
			if (resourceManager == null)
			{
				if (exceptionIfFailed)
					throw new Exception("Cannot instantiate class MibeVio.Database.ResourceManager");
				return null;
			}

			// Lookups follow the current UI culture of the calling thread.
			if (resourceManager.GetString(name) == null)
			{
				if (exceptionIfFailed)
					throw new Exception(string.Format("Cannot load string {0} from MibeVio.Database.Resource.resx", name));
				return null;
			}
			return resourceManager.GetString(name);
		}

		public static string GetString(string name, string defaultValue)
		{
			String text = GetString(name, false);
			if (text == null)
				text = defaultValue;
			return text;
		}
	}
}
