/*
 * Course pick list data object bound to the shared connection string, with a loader that keeps
 * only courses in active status.
 */
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
    public class CoursePickList : TelreRo.TrainingManager.DAL._COURSEPICKLIST
    {
        public CoursePickList()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;

        }

        public bool LoadActive()
        {
            // A single STATUS_ID equality filter is set, and the result of the load is returned
            // unchanged.
            base.Where.STATUS_ID.Value =  BLL.Courses.Status.Active; 
            base.Where.STATUS_ID.Operator = WhereParameter.Operand.Equal;

            return base.Query.Load();
        }

     }
}
