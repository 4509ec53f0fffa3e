/*
 * Reads the PERSONNELVIEWWITHJOBROLES view with no key, typing each person's group and supervisor
 * IDs along with their GetString forms. Its WhereClause filters on PERSONNELID and
 * PERSONNELSTATUSID, columns that have no typed properties here.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the PERSONNELVIEWWITHJOBROLES view.
    /// </summary>
    public abstract class _PERSONNELVIEWWITHJOBROLES : BusinessEntity
    {
        public _PERSONNELVIEWWITHJOBROLES()
        {
            this.QuerySource = "PERSONNELVIEWWITHJOBROLES";
        }

        public int PERSONNELGROUPID
        {
            get { return GetColumn<int>("PERSONNELGROUPID"); }
            set { SetColumn("PERSONNELGROUPID", value); }
        }

        public int SUPERVISOR_ID
        {
            get { return GetColumn<int>("SUPERVISOR_ID"); }
            set { SetColumn("SUPERVISOR_ID", value); }
        }

        /// <summary>
        /// The s_ forms read the same columns as text and have no setters.
        /// </summary>
        public string s_PERSONNELGROUPID
        {
            get { return GetString("PERSONNELGROUPID"); }
        }

        public string s_SUPERVISOR_ID
        {
            get { return GetString("SUPERVISOR_ID"); }
        }

        public class WhereClause : MyGeneration.dOOdads.WhereClause
        {
            public WhereParameter PERSONNELID { get { return Parameter("PERSONNELID"); } }
            public WhereParameter PERSONNELSTATUSID { get { return Parameter("PERSONNELSTATUSID"); } }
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
