using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the Fields table.
    /// </summary>
    public abstract class _Fields : BusinessEntity
    {
        public _Fields()
        {
            this.QuerySource = "Fields";
            this.PrimaryKey = "FieldID";
        }
    }
}
