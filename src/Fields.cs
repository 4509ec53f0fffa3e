/*
 * Binds the generated fields data object to the shared application connection string; no other
 * behavior is added.
 */
using TelreRo.TrainingManager.DAL;
using TelreRo.Common;
using TelreRo.Common.DAL;

namespace TelreRo.TrainingManager.BLL
{
	public class Fields : TelreRo.TrainingManager.DAL._Fields
	{		                
        public Fields()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }


	}
}
