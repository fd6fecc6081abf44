/*
 * MappingState names four change kinds, numbered 0 to 3. ColumnType has only two values, Output 0
 * and Input 1, and its other names are aliases of them.
 */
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
        Input,
        // noms des fenêtres pour les mêmes valeurs
        From = Input,
        To = Output,
        STRING = Input,
        NUMBER = Output,
        CHARACTER = Input,
        INTEGER = Output,
        FIELD = Input,
        MATERIALID = Output
    }
}
