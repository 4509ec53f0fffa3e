using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the ImportTemplates table.
    /// </summary>
    public abstract class _ImportTemplates : BusinessEntity
    {
        public _ImportTemplates()
        {
            this.QuerySource = "ImportTemplates";
            this.PrimaryKey = "ImportTemplateID";
        }
    }
}
