using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the COURSEVERSIONSWITHAGGREGATES view.
    /// </summary>
    public abstract class _COURSEVERSIONSWITHAGGREGATES : BusinessEntity
    {
        public _COURSEVERSIONSWITHAGGREGATES()
        {
            this.QuerySource = "COURSEVERSIONSWITHAGGREGATES";
        }
    }
}
