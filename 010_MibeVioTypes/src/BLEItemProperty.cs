/*
 * Holds a property value as text and raises PropertyChanged when SetValue stores a different
 * string; typed subclasses keep their own copy in step.
 */
namespace MibeVio.Types
{
	////////////////////
	// Delegates

	public delegate void PropertyChangedHandler(BLEItemProperty property);


	////////////////////
	// Main class(es)

	public class BLEItemProperty
	{
		public BLEItemProperty()
		{
		}

		protected string value;

		public event PropertyChangedHandler PropertyChanged;

		public static implicit operator string(BLEItemProperty property)
		{
			return property.ToString();
		}
		public override string ToString()
		{
			return value;
		}
		protected void SetValue(string value)
		{
			string oldValue	 = this.value;
			this.value		 = value;
			// String equality is by value, so setting the same text again raises nothing;
			// constructors assign value directly and never notify.
			if (oldValue != this.value && PropertyChanged != null)
			{
				PropertyChanged(this);
			}
		}
        public bool Equals(string value)
        {
            return (this.value == value);
        }
	}
}
