using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the UDFFieldValues table.
    /// </summary>
    public abstract class _UDFFieldValues : BusinessEntity
    {
        public _UDFFieldValues()
        {
            this.QuerySource = "UDFFieldValues";
            this.PrimaryKey = "UDFFieldValueID";
        }
    }
}
