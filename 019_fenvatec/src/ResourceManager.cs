using System;
using System.Reflection;

namespace fenvatec
{
	// The strings of fenvatec.Resource; a type or another base may be named, as System.Resources.ResourceManager takes them.
	public class ResourceManager : System.Resources.ResourceManager
	{
		public ResourceManager() : base("fenvatec.Resource", typeof(ResourceManager).Assembly)
		{
		}

		public ResourceManager(Type resourceSource) : base(resourceSource)
		{
		}

		public ResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
		{
		}
	}
}
