/*
 * Binds the generated user-defined field values data object to the shared application connection
 * string; nothing else is added.
 */
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
    public class UDFFieldValues : TelreRo.TrainingManager.DAL._UDFFieldValues
    {
        public UDFFieldValues()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }
    }
}
