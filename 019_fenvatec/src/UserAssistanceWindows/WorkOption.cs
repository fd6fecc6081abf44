/*
 * Attribute for fields that carries a bit number and a negate flag, both set once by the
 * constructor and exposed read-only.
 */
using System;

namespace fenvatec.UserAssistanceWindows {
	[AttributeUsage(AttributeTargets.Field)]  
	public class WorkOption : Attribute {  
		private int bit;
		private bool negate;

		public WorkOption(int bit, bool negate) {
			this.bit = bit;
			this.negate = negate;
		}

		public int Bit {
			get {
				return bit;
			}
		}

		public bool Negate {
			get {
				return negate;
			}
		}
	}  
}
