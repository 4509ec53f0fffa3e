using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the Exemptions table.
    /// </summary>
    public abstract class _Exemptions : BusinessEntity
    {
        public _Exemptions()
        {
            this.QuerySource = "Exemptions";
            this.PrimaryKey = "ExemptionID";
        }
    }
}
