/*
 * Binds the generated user grids data object to the shared application connection string; no other
 * behavior is added.
 */
using TelreRo.TrainingManager.DAL;
using TelreRo.Common;
using TelreRo.Common.DAL;

namespace TelreRo.TrainingManager.BLL
{
    public class UserGrids : TelreRo.TrainingManager.DAL._UserGrids
    {
        public UserGrids()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
