/*
 * Maps the Personnel table keyed on PersonnelID, with a key lookup and the JobRoles column typed
 * as a string.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the Personnel table.
    /// </summary>
    public abstract class _Personnel : BusinessEntity
    {
        public _Personnel()
        {
            this.QuerySource = "Personnel";
            this.PrimaryKey = "PersonnelID";
        }

        /// <summary>
        /// Returns LoadWhere's bool for PersonnelID equal to the argument.
        /// </summary>
        public bool LoadByPrimaryKey(int PersonnelID)
        {
            return LoadWhere("PersonnelID", PersonnelID);
        }

        public string JobRoles
        {
            get { return GetColumn<string>("JobRoles"); }
            set { SetColumn("JobRoles", value); }
        }
    }
}
