/*
 * Binds the generated import-templates data class to the shared application connection string.
 */
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
    public class ImportTemplates : _ImportTemplates
    {
        public ImportTemplates()
        {
            this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
        }
    }
}
