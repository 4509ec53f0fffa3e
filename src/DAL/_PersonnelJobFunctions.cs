/*
 * Maps PersonnelJobFunctions, where each row holds a Personnel_ID and a PickListValue_ID under its
 * own PersonnelJobFunctionID key. The WhereClause filters on both columns, so a query can find one
 * person's values or the people who hold one value.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the PersonnelJobFunctions table.
    /// </summary>
    public abstract class _PersonnelJobFunctions : BusinessEntity
    {
        public _PersonnelJobFunctions()
        {
            this.QuerySource = "PersonnelJobFunctions";
            this.PrimaryKey = "PersonnelJobFunctionID";
        }

        public int Personnel_ID
        {
            get { return GetColumn<int>("Personnel_ID"); }
            set { SetColumn("Personnel_ID", value); }
        }

        public int PickListValue_ID
        {
            get { return GetColumn<int>("PickListValue_ID"); }
            set { SetColumn("PickListValue_ID", value); }
        }

        public class WhereClause : MyGeneration.dOOdads.WhereClause
        {
            public WhereParameter Personnel_ID { get { return Parameter("Personnel_ID"); } }
            public WhereParameter PickListValue_ID { get { return Parameter("PickListValue_ID"); } }
        }

        /// <summary>
        /// Each access goes through WhereOf, typed to the nested WhereClause; setting both
        /// parameters narrows rows to a single person and value pair.
        /// </summary>
        public WhereClause Where
        {
            get { return WhereOf<WhereClause>(); }
        }
    }
}
