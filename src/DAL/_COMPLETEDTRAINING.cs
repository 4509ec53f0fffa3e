/*
 * Exposes the COMPLETEDTRAINING view as a query source without a primary key, typing only its
 * COURSEVERSION column as an int.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the COMPLETEDTRAINING view.
    /// </summary>
    public abstract class _COMPLETEDTRAINING : BusinessEntity
    {
        public _COMPLETEDTRAINING()
        {
            this.QuerySource = "COMPLETEDTRAINING";
        }

        public int COURSEVERSION
        {
            get { return GetColumn<int>("COURSEVERSION"); }
            set { SetColumn("COURSEVERSION", value); }
        }
    }
}
