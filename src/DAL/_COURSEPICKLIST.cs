/*
 * Reads the COURSEPICKLIST view for choosing courses; its only typed filter is on STATUS_ID.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the COURSEPICKLIST view.
    /// </summary>
    public abstract class _COURSEPICKLIST : BusinessEntity
    {
        public _COURSEPICKLIST()
        {
            this.QuerySource = "COURSEPICKLIST";
        }

        public class WhereClause : MyGeneration.dOOdads.WhereClause
        {
            public WhereParameter STATUS_ID { get { return Parameter("STATUS_ID"); } }
        }

        /// <summary>
        /// Each access goes through WhereOf, typed to the nested WhereClause, so STATUS_ID is
        /// offered as a filter parameter.
        /// </summary>
        public WhereClause Where
        {
            get { return WhereOf<WhereClause>(); }
        }
    }
}
