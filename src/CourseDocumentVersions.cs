using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;

namespace TelreRo.TrainingManager.BLL
{
    /// <summary>
    /// Document version and expiration of each course version, bound to the application database connection.
    /// </summary>
    public class CourseDocumentVersions : _COURSEDOCUMENTVERSIONS
    {
        public CourseDocumentVersions()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
