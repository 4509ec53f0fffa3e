/*
 * Binds the generated user grid column fields view data object to the shared application
 * connection string, adding no other behavior.
 */
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;


namespace TelreRo.TrainingManager.BLL
{
    public class UserGridColumnFieldsView : _USERGRIDCOLUMNFIELDSVIEW
    {
        public UserGridColumnFieldsView()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
