/*
 * Reads the REQCOURSESANDVERSIONANDPERSINF view with no key and no typed columns; its WhereClause
 * filters on PERSONNELID, narrowing rows to one person.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the REQCOURSESANDVERSIONANDPERSINF view.
    /// </summary>
    public abstract class _REQCOURSESANDVERSIONANDPERSINF : BusinessEntity
    {
        public _REQCOURSESANDVERSIONANDPERSINF()
        {
            this.QuerySource = "REQCOURSESANDVERSIONANDPERSINF";
        }

        public class WhereClause : MyGeneration.dOOdads.WhereClause
        {
            public WhereParameter PERSONNELID { get { return Parameter("PERSONNELID"); } }
        }

        /// <summary>
        /// Each access goes through WhereOf, typed to the nested WhereClause.
        /// </summary>
        public WhereClause Where
        {
            get { return WhereOf<WhereClause>(); }
        }
    }
}
