using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;

namespace TelreRo.TrainingManager.BLL
{
    /// <summary>
    /// Exemption table wrapper, bound to the application database connection.
    /// </summary>
    public class Exemptions : _Exemptions
    {
        public Exemptions()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
