using System;
using System.Reflection;

namespace MibeVio.Environment
{
	// The strings of MibeVio.Environment.Resource; another base may be named, as System.Resources.ResourceManager takes it.
	public class ResourceManager : System.Resources.ResourceManager
	{
		public ResourceManager() : base("MibeVio.Environment.Resource", typeof(ResourceManager).Assembly)
		{
		}

		public ResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
		{
		}
	}
}
