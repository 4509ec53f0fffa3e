using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the USERGRIDCOLUMNFIELDSVIEW view.
    /// </summary>
    public abstract class _USERGRIDCOLUMNFIELDSVIEW : BusinessEntity
    {
        public _USERGRIDCOLUMNFIELDSVIEW()
        {
            this.QuerySource = "USERGRIDCOLUMNFIELDSVIEW";
        }
    }
}
