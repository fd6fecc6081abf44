using System.Data.OleDb;

using MibeVio.Types;

namespace MibeVio.Fentelin
{
	public enum MappingState {
		None=0,
		ValueChanged=1,
		FieldAdded=2,
		FieldRemoved=3
	}

    public enum ColumnType {
        Output,
        Input
    }
}
