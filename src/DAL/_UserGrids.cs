using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the UserGrids table.
    /// </summary>
    public abstract class _UserGrids : BusinessEntity
    {
        public _UserGrids()
        {
            this.QuerySource = "UserGrids";
            this.PrimaryKey = "UserGridID";
        }
    }
}
