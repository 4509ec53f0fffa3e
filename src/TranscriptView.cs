using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;

namespace TelreRo.TrainingManager.BLL
{
    /// <summary>
    /// Transcript view with the status number, bound to the application database connection.
    /// </summary>
    public class TranscriptView : _TRANSCRIPTVIEW
    {
        public TranscriptView()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
