/*
 * Maps the Courses table keyed on CourseID, typing the course title and number as strings.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the Courses table.
    /// </summary>
    public abstract class _Courses : BusinessEntity
    {
        public _Courses()
        {
            this.QuerySource = "Courses";
            this.PrimaryKey = "CourseID";
        }

        /// <summary>
        /// Returns LoadWhere's bool for CourseID equal to the argument, the same column that is
        /// named as the key.
        /// </summary>
        public bool LoadByPrimaryKey(int CourseID)
        {
            return LoadWhere("CourseID", CourseID);
        }

        public string CourseTitle
        {
            get { return GetColumn<string>("CourseTitle"); }
            set { SetColumn("CourseTitle", value); }
        }

        public string CourseNumber
        {
            get { return GetColumn<string>("CourseNumber"); }
            set { SetColumn("CourseNumber", value); }
        }
    }
}
