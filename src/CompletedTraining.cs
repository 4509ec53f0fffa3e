using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;

namespace TelreRo.TrainingManager.BLL
{
    /// <summary>
    /// Completed training rows, bound to the application database connection.
    /// </summary>
    public class CompletedTraining : _COMPLETEDTRAINING
    {
        public CompletedTraining()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
