/*
 * Binds the generated course-versions aggregate view class to the shared application connection
 * string.
 */
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
    public class CourseVersionsWithAggregatesView : _COURSEVERSIONSWITHAGGREGATES
    {
        public CourseVersionsWithAggregatesView()
        {
			this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
        }
    }
}
