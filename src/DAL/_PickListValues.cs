/*
 * Maps PickListValues, keyed on PickListValueID; each row belongs to a pick list through
 * PickList_ID and carries its DisplayText and an integer SortValue. LoadByPrimaryKey fetches one
 * value. The WhereClause filters by list or by display text, for example all values of one list or
 * one value found by its text.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the PickListValues table.
    /// </summary>
    public abstract class _PickListValues : BusinessEntity
    {
        public _PickListValues()
        {
            this.QuerySource = "PickListValues";
            this.PrimaryKey = "PickListValueID";
        }

        /// <summary>
        /// Returns LoadWhere's bool for PickListValueID equal to the argument.
        /// </summary>
        public bool LoadByPrimaryKey(int PickListValueID)
        {
            return LoadWhere("PickListValueID", PickListValueID);
        }

        public int PickListValueID
        {
            get { return GetColumn<int>("PickListValueID"); }
            set { SetColumn("PickListValueID", value); }
        }

        public int PickList_ID
        {
            get { return GetColumn<int>("PickList_ID"); }
            set { SetColumn("PickList_ID", value); }
        }

        public string DisplayText
        {
            get { return GetColumn<string>("DisplayText"); }
            set { SetColumn("DisplayText", value); }
        }

        public int SortValue
        {
            get { return GetColumn<int>("SortValue"); }
            set { SetColumn("SortValue", value); }
        }

        public class WhereClause : MyGeneration.dOOdads.WhereClause
        {
            public WhereParameter PickList_ID { get { return Parameter("PickList_ID"); } }
            /// <summary>
            /// DisplayText is also a filter parameter, so a value can be looked up by the text
            /// shown instead of by its ID.
            /// </summary>
            public WhereParameter DisplayText { get { return Parameter("DisplayText"); } }
        }

        public WhereClause Where
        {
            get { return WhereOf<WhereClause>(); }
        }
    }
}
