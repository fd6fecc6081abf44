/*
 * Exposes log events as a table through a single item registered with the shared environment under
 * a key built from its own type.
 */
using System;
using System.Reflection;
using log4net;
using MibeVio.Types;
using Util;

namespace MibeVio.Environment
{
	#region BLEEnvironmentLogXcsmc

	public class BLEEnvironmentLogXcsmc : BLEItem, IBLEItem
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


		public static BLEEnvironmentLogXcsmc GetInstance()
		{
			BLEEnvironment element = BLEEnvironment.GetInstance();
			BLEItemKey key = BLEItem.GetKey(typeof(BLEEnvironmentLogXcsmc));
			BLEEnvironmentLogXcsmc instance = (BLEEnvironmentLogXcsmc) element.GetItem(key);
			if (null == instance)
			{
				instance = new BLEEnvironmentLogXcsmc(key);
				element.Register(instance);
			}
			return instance;
		}
		
		private BLEEnvironmentLogXcsmc(BLEItemKey key) : base(key)
		{
		}

		/// <summary>
		/// Nothing is cached: each read constructs a new LogXcsNet for the "FenvatecAppender"
		/// appender and returns the DataTable it builds.
		/// </summary>
		public System.Data.DataTable Events { get { return new LogXcsNet((string) null, "FenvatecAppender").GetDataTable(); } }
	}
	
	#endregion BLEEnvironmentLogXcsmc
	
}
