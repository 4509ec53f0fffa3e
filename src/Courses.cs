using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;

namespace TelreRo.TrainingManager.BLL
{
    /// <summary>
    /// Course record, bound to the application database connection.
    /// </summary>
    public class Courses : _Courses
    {
        public enum Status
        {
            Active = 1
        };

        public Courses()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
