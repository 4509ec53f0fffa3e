using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the CLASSROSTERVIEW view.
    /// </summary>
    public abstract class _CLASSROSTERVIEW : BusinessEntity
    {
        public _CLASSROSTERVIEW()
        {
            this.QuerySource = "CLASSROSTERVIEW";
        }
    }
}
