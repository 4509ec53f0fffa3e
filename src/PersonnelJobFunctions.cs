/*
 * Binds the generated personnel job functions data object to the shared application connection
 * string, adding nothing else.
 */
using TelreRo.TrainingManager.DAL;
using TelreRo.Common;
using TelreRo.Common.DAL;

namespace TelreRo.TrainingManager.BLL
{
	public class PersonnelJobFunctions : TelreRo.TrainingManager.DAL._PersonnelJobFunctions
	{		                
        public PersonnelJobFunctions()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }


	}
}
