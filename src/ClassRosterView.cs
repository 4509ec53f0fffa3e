/*
 * Binds the generated class roster view data object to the shared application connection string
 * and adds no other behavior.
 */
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
	public class ClassRosterView : TelreRo.TrainingManager.DAL._CLASSROSTERVIEW
	{
        public ClassRosterView()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
	}
}
