/*
 * Orders scripts for execution by version, then by script kind (user, model, custom tool), then by
 * file name; the version and file name comparisons ignore case.
 */
using System;
using System.Collections;
using System.Reflection;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for ScriptComparer.
	/// </summary>
	public class ScriptComparer : IComparer
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public ScriptComparer()
        {

		}
        #region IComparer Members
    
		int IComparer.Compare(object x, object y)
		{
			Script sx = (Script)x;
            Script sy = (Script)y;

            // Versions compare as text, not as numbers: "1.10" sorts before "1.9" because '1'
            // precedes '9'.
            int r = new System.Collections.CaseInsensitiveComparer().Compare(sx.Version, sy.Version);
            if (r == 0)
            {
                r = CompareByScriptType(sx, sy);
                if (r == 0)
                {
		    		r = new System.Collections.CaseInsensitiveComparer().Compare(sx.FileName, sy.FileName);
                }
            }
            return r;

		}
        private int CompareByScriptType(Script x, Script y)
        {
            int ix = this.GetScriptTypeIndex(x.GetType());
            int iy = this.GetScriptTypeIndex(y.GetType());
            // If either kind is unranked, the full type names are compared in reverse, which gives
            // descending name order.
            if (ix == 0 || iy == 0)
            {
                return new System.Collections.CaseInsensitiveComparer().Compare(y.GetType().FullName, x.GetType().FullName);
            }
            // Example: ScriptUser (1) against ScriptModel (2) gives -1, so user scripts come
            // first.
            return ix - iy;
        }
        private int GetScriptTypeIndex(Type scriptType)
        {
            // Matches on the simple type name, so a type with the same name in another namespace
            // gets the same rank.
            if (scriptType.Name == typeof(ScriptUser).Name)
            {
                return 1;
            }
            else if (scriptType.Name == typeof(ScriptModel).Name)
            {
                return 2;
            }
            else if (scriptType.Name == typeof(ScriptModelCustomTool).Name)
            {
                return 3;
            }
            return 0;
        }


		#endregion
	}
}
