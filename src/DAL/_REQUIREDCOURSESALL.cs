/*
 * Reads the REQUIREDCOURSESALL view with no key and offers a Firebird integer parameter named
 * @PERSONNELID for queries against it.
 */
using FirebirdSql.Data.FirebirdClient;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the REQUIREDCOURSESALL view.
    /// </summary>
    public abstract class _REQUIREDCOURSESALL : BusinessEntity
    {
        public _REQUIREDCOURSESALL()
        {
            this.QuerySource = "REQUIREDCOURSESALL";
        }

        public class Parameters
        {
            /// <summary>
            /// Creates a new FbParameter on each access, so no value is shared between commands.
            /// </summary>
            public static FbParameter PERSONNELID
            {
                get { return new FbParameter("@PERSONNELID", FbDbType.Integer); }
            }
        }
    }
}
