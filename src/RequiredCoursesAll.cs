/*
 * Data object for required courses, bound to the shared connection string, with a full-table row
 * count and a per-person load through a stored procedure.
 */
using System;
using System.Collections.Specialized;
using TelreRo.TrainingManager.DAL;
using TelreRo.Common;
using TelreRo.Common.DAL;

namespace TelreRo.TrainingManager.BLL
{
	public class RequiredCoursesAll: TelreRo.TrainingManager.DAL._REQUIREDCOURSESALL
	{
        public RequiredCoursesAll()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }

        /// <summary>
        /// Loads the whole table into a new object on every read only to count its rows.
        /// </summary>
        public static int TotalRecordCount
        {
            get
            {
                RequiredCoursesAll requiredCourses = new RequiredCoursesAll();
                requiredCourses.LoadAll();
                return requiredCourses.RowCount;
            }
        }

        public void LoadByPersonnelID(int PersonnelID)
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
            ListDictionary parameterList = new ListDictionary();
            parameterList.Add(RequiredCoursesAll.Parameters.PERSONNELID, PersonnelID);
            // Calls the REQCOURSESALL procedure with PersonnelID as its only parameter and fills
            // this object with the result.
            base.LoadFromSql("REQCOURSESALL", parameterList);
        }

	}

    public class NullRequiredCoursesAllException: System.ApplicationException
    {
        public NullRequiredCoursesAllException(): 
            base() {}
        public NullRequiredCoursesAllException(string s): 
            base(s) {}
        public NullRequiredCoursesAllException(string s, Exception ex): 
            base(s,ex) {}

    }	
}
