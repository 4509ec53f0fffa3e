/*
 * Wraps a course's version history rows and keeps derived data consistent when they are saved.
 * Save checks modify rights and that the course/version pair is not already stored, stamps
 * creation and update times, and writes the rows. It then calls UpdateExpirationDates, which
 * reloads every version of that course, recomputes each version's ExpirationDate from the
 * effective dates of higher versions that require retraining, and writes them back through
 * SaveAsAdministrator. SetDefaultValues prepares a newly added row from the course's stored
 * versions. Null-column overrides make new rows read as version 1, effective today, with
 * retraining required.
 */
using System;
using System.Data;
using System.Data.Common;
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
    public class CourseVersionHistory : TelreRo.TrainingManager.DAL._CourseVersionHistory
    {
        public CourseVersionHistory()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }

        /// <summary>
        /// A null effective date reads as today, so a new row shows a usable date before one is
        /// assigned; the getter itself never writes the column.
        /// </summary>
        public override DateTime EffectiveDate
        {
            get
            {
                if (IsColumnNull("EffectiveDate"))
                {
                    return  DateTime.Today;
                }
                else return 
                    base.EffectiveDate;
            }
            set
            {
                base.EffectiveDate = value;
            }
        }

        /// <summary>
        /// A null version reads as 1, the first version of a course.
        /// </summary>
        public override int CourseVersion
        {
            get
            {
                if (IsColumnNull("CourseVersion"))
                {
                    return  1;
                }
                else return
                    base.CourseVersion;
            }
            set
            {
                base.CourseVersion = value;
            }
        }

        public bool RetrainingRequired
        {
            get
            {
                if (string.IsNullOrEmpty(this.s_RetrainingRequired))
                {
                    //the RetrainingRequired value is usually empty when the user adds
                    //a new course version; therefore set the default value to true
                    //otherwise the objectbuilder throws an error, because
                    //it cannot convert DBNull.Value to False

                    return true;
                }
                return base.RetrainingRequired == 1;
            }
            set
            {
                if (value)
                {
                    base.RetrainingRequired = 1;
                }
                else
                {
                    base.RetrainingRequired = 0;
                }
            }
        }

        /// <summary>
        /// Exposes the underlying row state so callers can tell added, modified and deleted rows
        /// apart; Save and checkForDuplicateVersion branch on the same state.
        /// </summary>
        public DataRowState RowState
        {
            get
            {
                return this.DataRow.RowState;
            }
        }
        /// <summary>
        /// Publishes the base DataRow of the current row; RowState above reads through it.
        /// </summary>
        public DataRow DataRow
        {
            get
            {
                return base.DataRow;
            }
        }

        /// <summary>
        /// Queries the course's stored versions in a separate object and fills the current row with
        /// defaults for a new version. If the row read after sorting by CourseVersion descending is
        /// version 3, the new row becomes version 4 and copies that row's document number, title
        /// and version. With no stored versions it becomes version 1 with retraining required, and
        /// EffectiveDate is set to today either way.
        /// </summary>
        public void SetDefaultValues(int courseID)
        { 
            CourseVersionHistory courseVersionHistory = new CourseVersionHistory();
            courseVersionHistory.Where.Course_ID.Value = courseID;
            courseVersionHistory.Where.Course_ID.Operator = WhereParameter.Operand.Equal;
            courseVersionHistory.Query.Load();

            if (courseVersionHistory.RowCount > 0) {
                courseVersionHistory.Sort = "CourseVersion DESC";
                DocumentNumber = courseVersionHistory.DocumentNumber;
                DocumentTitle = courseVersionHistory.DocumentTitle;
                DocumentVersion = courseVersionHistory.DocumentVersion;
                CourseVersion = courseVersionHistory.CourseVersion + 1;
            }
            else
            {
                CourseVersion = 1; 
                RetrainingRequired = true;
            }

            EffectiveDate = DateTime.Today;
        }

        /// <summary>
        /// Writes through the base Save and skips the override's privilege check, duplicate check,
        /// timestamps and expiration recalculation; UpdateExpirationDates uses it, which keeps that
        /// method from being triggered again by its own save.
        /// </summary>
        public void SaveAsAdministrator() {
            base.Save();
        }

        /// <summary>
        /// The privilege check runs first; when access is denied a message is shown and nothing is
        /// written. A DuplicateVersionException from checkForDuplicateVersion is not caught here,
        /// so it reaches the caller, also before anything is written.
        /// </summary>
        public override void Save()
        {
            int courseID = -1;

            try
            {
                //if not authorized, a security exception will be thrown
                Authorization.CheckModifyPriviliges();
                checkForDuplicateVersion();

            }
            catch (TrainingRecordAccessDeniedException)
            {
                Authorization.DisplayAccessDeniedMessage();
                return;
            }

            // A deleted row's current values can't be read, so its course ID comes from the
            // original version; timestamps go only on rows that still exist, and DateCreated only
            // while it is still empty.
            bool deletedRecord = (this.DataRow.RowState == DataRowState.Deleted);
            if (!deletedRecord)
            {
                if (string.IsNullOrEmpty(this.s_DateCreated))
                {
                    DateCreated = DateTime.Now;
                }
                DateUpdated = DateTime.Now;

                courseID = Course_ID;
            }
            else
            {
                //just need the courseID when deleting; get from original row
                courseID = Convert.ToInt32(this.DataRow["Course_ID", DataRowVersion.Original]);
            }


            // Expiration dates are recomputed only after the rows are written, because
            // UpdateExpirationDates reloads the course's versions from the database.
            base.Save();
            //UpdateExpirationDates updates the expiration date field
            //which is used when the COURSEVERSION field is 
            //evaluated
            UpdateExpirationDates(courseID);
        }

        /// <summary>
        /// Walks the course's versions from highest to lowest, carrying an expiration date
        /// downward: each version expires the day before the effective date of the nearest higher
        /// version that requires retraining, or gets a null ExpirationDate if there is none.
        /// Example: version 3 effective on day D with retraining, version 2 without, then version 1
        /// gives version 3 null and versions 2 and 1 both D − 1.
        /// </summary>
        public static void UpdateExpirationDates(int courseID)
        {

            DateTime tempExpirationDate = DateTime.MinValue;
            CourseVersionHistory courseVerHistory = new CourseVersionHistory();
            courseVerHistory.Where.Course_ID.Value = courseID;
            courseVerHistory.Where.Course_ID.Operator = WhereParameter.Operand.Equal;

            courseVerHistory.Query.Load();
            // The descending order is what the carried date depends on; when the course has no
            // rows nothing is written.
            courseVerHistory.Sort = "CourseVersion DESC";
            if (courseVerHistory.RowCount > 0) 
            {
                do
                {
                    //don't update record that has no ExpirationDate
                    if (tempExpirationDate != DateTime.MinValue) 
                    {
                        courseVerHistory.ExpirationDate = tempExpirationDate;
                    }
                    else 
                    {
                        courseVerHistory.SetColumnNull("ExpirationDate");
                    }

                    // Checked after this row has been updated, so a version's own retraining flag
                    // only affects the versions below it.
                    if (courseVerHistory.RetrainingRequired) 
                    {
                        tempExpirationDate = courseVerHistory.EffectiveDate.AddDays(-1);   
                    }
                    
                }
                while (courseVerHistory.MoveNext());

                courseVerHistory.SaveAsAdministrator();
            }
        }

        
        /// <summary>
        /// Checks only added rows and modified rows whose version changed, so re-saving an
        /// unchanged version doesn't find itself as a duplicate.
        /// </summary>
        private void checkForDuplicateVersion()
        {
            //this routine is necessary to protect against duplicate 
            //records with same ID and versions that were added when 
            //the application is broken during development
            
            //version and ID must be unique and after training records 
            //exist; otherwise the COURSEVERSION value for LmsDataSet can't 
            //be accurately determined 
            string newCourseVersion;
            string oldCourseVersion;

            if (DataRow.RowState == DataRowState.Added)
            {
                if (CourseIDVersionExists(Course_ID, CourseVersion))
                {
                    throw new DuplicateVersionException("The course id / course version combination already exists");
                }
            }
            else if (DataRow.RowState == DataRowState.Modified)
            {
                // Current and original versions are compared as text, and only a change leads to
                // the database lookup.
                newCourseVersion = DataRow["CourseVersion", DataRowVersion.Current].ToString();
                oldCourseVersion = DataRow["CourseVersion", DataRowVersion.Original].ToString();

                if (newCourseVersion != oldCourseVersion)
                {
                    if (CourseIDVersionExists(Course_ID, Convert.ToInt32(newCourseVersion)))
                    {
                        throw new DuplicateVersionException("The course id / course version combination already exists");
                    }
                }
            }
        }

        /// <summary>
        /// Runs a query in a separate object for rows matching both the course ID and the version,
        /// and returns true when any exist.
        /// </summary>
        private bool CourseIDVersionExists(int courseID, int courseVersion)
        {
            CourseVersionHistory courseVerHistory = new CourseVersionHistory();
            courseVerHistory.Where.Course_ID.Value = courseID;
            courseVerHistory.Where.Course_ID.Operator = WhereParameter.Operand.Equal;
            courseVerHistory.Where.Course_ID.Conjuction = WhereParameter.Conj.And;

            courseVerHistory.Where.CourseVersion.Value = courseVersion;
            courseVerHistory.Where.CourseVersion.Operator = WhereParameter.Operand.Equal;
            courseVerHistory.Where.CourseVersion.Conjuction = WhereParameter.Conj.And;

            courseVerHistory.Query.Load();
            return (courseVerHistory.RowCount > 0);
        }
    }

    /// <summary>
    /// Thrown by checkForDuplicateVersion; CourseVersionHistory.Save lets it propagate to its
    /// caller.
    /// </summary>
    public class DuplicateVersionException : System.ApplicationException
    {
        public DuplicateVersionException() :
            base() { }
        public DuplicateVersionException(string s) :
            base(s) { }
        public DuplicateVersionException(string s, Exception ex) :
            base(s, ex) { }

    }
}
