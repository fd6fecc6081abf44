/*
 * Defines a license feature as read from resources, and a typed list that holds the features of
 * one product.
 */
using System;
using System.Collections;

namespace MibeVio.Environment
{
	
	#region Feature
	/// <summary>
	/// Values are fixed at construction. Type 0 means a single bit at Register and Bit, while any
	/// other type means the whole Register word, as the license item reads them.
	/// </summary>
	public class Feature
	{		
		int id;
		string text;
		int type;
		int register;
		int bit;

		public Feature(int id, string text, int type, int register, int bit)
		{
			this.id = id;
			this.text = text;
			this.type = type;
			this.register = register;
			this.bit = bit;
		}

		public int Id { get { return id; } }
		public int Type { get { return type; } }
		public int Register { get { return register; } }
		public int Bit { get { return bit; } }
		public string Text { get { return text; } }
	}
	#endregion Feature

	#region FeatureCollection

	public class FeatureCollection : CollectionBase
	{

		#region Methods
		public void Add(Feature feature)
		{
			List.Add(feature);
		}
		#endregion Methods
		
		#region Constructors
		public FeatureCollection()
		{}
		#endregion Constructors
	}
	
	#endregion FeatureCollection

}
