/*
 * Computes a training status and its display values for each required course of each person on top
 * of the loaded rows. The personnel constructor loads one person's rows. UpdateForStatusReport
 * then builds lookup tables of version expiration dates and document versions and loads enrolled
 * transcripts. It adds computed columns and, for every row, derives the enrolled date, initial due
 * date, an expiration date from the recertification rule, and a status from
 * TrainingStatus.GetStatus. Per-row exemption results pass through the exemptDate and
 * exemptVersion fields, and completed and exempt training are loaded on first use and refiltered
 * for each row.
 */
using System;
using System.Data;
using System.Collections;
using TelreRo.TrainingManager.DAL;
using TelreRo.Common;
using TelreRo.Common.DAL;
using MyGeneration.dOOdads;
using TelreRo.Common.Forms;

namespace TelreRo.TrainingManager.BLL
{
    public class RequiredCoursesAllWithRequiredVersion : TelreRo.TrainingManager.DAL._REQCOURSESANDVERSIONANDPERSINF
    {
        /// <summary>
        /// Set once the computed columns exist, so a later UpdateForStatusReport call doesn't add
        /// them again; adding a column with a name the table already has throws.
        /// </summary>
        bool customColumnsAdded;

        #region delcarations for hash table values

        /// <summary>
        /// Both tables are keyed by course ID and course version joined with a hyphen, for example
        /// "12-3"; the expiration table holds DateTime.MinValue where a version has no expiration
        /// date.
        /// </summary>
        private Hashtable versionExpirationHashTable;
        private Hashtable courseDocumentVersionHashTable;

        #region declarations for exemptions

        private Exemptions courseExemptions;

        #endregion

        #endregion

        #region event delcarations

        /// <summary>
        /// Raised once per processed row with the running count boxed as the sender and null event
        /// arguments, so a caller can report progress.
        /// </summary>
        public event EventHandler StatusValueUpdated; 
        #endregion

        #region supporting views and objects

        /// <summary>
        /// Caches used during status calculation: enrolled transcripts are reloaded on each
        /// UpdateForStatusReport call, while completed and exempt training are loaded on first use
        /// and then kept.
        /// </summary>
        TranscriptView enrolledTraining;
        CompletedTraining completedTraining;
        ExemptTraining exemptTraining;
        /// <summary>
        /// Latest exempt completion date and highest exempt version for the row being processed,
        /// reset and set by setExemptFieldValues; MinValue and -1 mean no exemption.
        /// </summary>
        DateTime exemptDate;
        int exemptVersion;


        #endregion

        public RequiredCoursesAllWithRequiredVersion()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }

        /// <summary>
        /// Loads only the given person's rows and orders the view by person, then newest completion
        /// first.
        /// </summary>
        public RequiredCoursesAllWithRequiredVersion(int personnelID)
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
            base.Where.PERSONNELID.Value = personnelID;
            base.Where.PERSONNELID.Operator = MyGeneration.dOOdads.WhereParameter.Operand.Equal;
            base.Query.Load();
            base.Sort = "PERSONNELID ASC, MAXCOMPLETIONDATE DESC";
        }

        /// <summary>
        /// Expects rows to be loaded already; each call rewrites the computed columns of every row
        /// and ends with all rows marked unchanged.
        /// </summary>
        public void UpdateForStatusReport() {
            loadHashTable();
            loadEnrolledTraining();
            
            int counter = 0;
            // Compared as text; rows with this status count as untrained.
            string cancelledStatus = ((int)Transcript.Status.Cancelled).ToString();
            // Columns are added before the empty check, so code that binds to Status or
            // ExpirationDate finds them even when no row was loaded.
            addNewColumnsForStatusTracking();

            if (this.RowCount == 0)
            {
                return;
            }

            // Walks the table's rows in stored order rather than the view's sort order and writes
            // the computed values straight into each row.
            foreach (DataRow currentRow in this.DefaultView.Table.Rows)
            {
                //rows in reqcoursesandversion will have null values
                //for max course versions and max competion date
                //these must be assigned to -1 and MinValue or 
                //the book marks object throws an error when
                //it does compare values
                int reqVersion =
                        getIntFromText(currentRow["REQCOURSEVERSION"].ToString());
                // Null columns come back as -1 through getIntFromText, and a null completion date
                // as MinValue through getDateFromText.
                int recertificationRequirement =
                    getIntFromText(currentRow["RECERTIFICATIONREQUIREMENT_ID"].ToString());
                int recertificationUnit =
                    getIntFromText(currentRow["RECERTIFICATIONUNIT_ID"].ToString());
                int recertificationValue =
                    getIntFromText(currentRow["RECERTIFICATIONVALUE"].ToString());
                int maxCompletedVersion =
                    getIntFromText(currentRow["MAXCOMPLETEDVERSION"].ToString());
                DateTime maxCompletionDate =
                    getDateFromText(currentRow["MAXCOMPLETIONDATE"].ToString());
                int courseID =
                    getIntFromText(currentRow["COURSEID"].ToString());
                int personnelID =
                    getIntFromText(currentRow["PERSONNELID"].ToString());

                //set the appropirate document version number in the view
                currentRow["CourseDocVersion"] =  courseDocumentVersionHashTable[courseID + "-" + maxCompletedVersion];

                //cancelled training records should be treating as enrolled training
                //only
                // -- always treat cancelled recs as untrained!!
                if (currentRow["TRANSCRIPTSTATUS_ID"].ToString() == cancelledStatus)
                {
                    // Clearing both the local values and the row columns makes the enrolled date,
                    // the expiration rules and the displayed columns all treat the course as never
                    // completed.
                    maxCompletedVersion = -1;
                    maxCompletionDate = DateTime.MinValue;
                    currentRow["MAXCOMPLETEDVERSION"] = DBNull.Value;
                    currentRow["MAXCOMPLETIONDATE"] = DBNull.Value;
                }

                // Receives the completion date after any reset, so enrollments starting on or
                // before the last completion are not shown.
                currentRow["EnrolledDisplayValue"] =  
                        enrolledDate(Convert.ToInt32(currentRow["PersonnelID"]), Convert.ToInt32(currentRow["CourseID"]), 
                        maxCompletionDate);



                //if used checks Course Exemptions then does not
                //check other data; status remains exempt forever
                //insert a training record and an expiration date to tie it to 
                //an specific course version
                if (courseExemptionExists(Convert.ToInt32(currentRow["PERSONNELID"]), courseID))
                {
                    currentRow["Status"] = "Exempt";
                    currentRow["ExpirationDisplayValue"] = "N/A";

                }
                else
                {

                    //set the expiration date, which is used called by
                    //the status calculation to determine status
                    DateTime initialDueDate = DateTime.Today;
                    int gracePeriodFromHireDate = 0;
                    // Sets InitialDueDate from the initial type, and other types keep the stored
                    // value. A null HireDate falls back to today and a null grace period to 0
                    // days.
                    switch (currentRow["InitialType"].ToString())
                    {
                        case "Immediately":
                            // Yesterday makes the initial requirement already due.
                            currentRow["InitialDueDate"] = DateTime.Today.AddDays(-1);
                            break;
                        case "By Specific Date":
                            if (currentRow["HireDate"] != DBNull.Value)
                            {
                                initialDueDate = Convert.ToDateTime(currentRow["HireDate"]);
                            }
                            if (currentRow["GracePeriodFromHireDate"] != DBNull.Value)
                            {
                                gracePeriodFromHireDate = Convert.ToInt32(currentRow["GracePeriodFromHireDate"]);
                            }
                            // Keeps the later of the stored due date and hire date plus grace: a
                            // hire on day H with 30 days of grace gives H + 30, which replaces the
                            // stored date only if that date is earlier.
                            if (initialDueDate.AddDays(gracePeriodFromHireDate) > Convert.ToDateTime(currentRow["InitialDueDate"]).Date)
                            {
                                currentRow["InitialDueDate"] = initialDueDate.AddDays(gracePeriodFromHireDate);
                            }
                            break;
                        case "By Hire Date":
                            if (currentRow["HireDate"] != DBNull.Value)
                            {
                                initialDueDate = Convert.ToDateTime(currentRow["HireDate"]);
                            }
                            if (currentRow["GracePeriodFromHireDate"] != DBNull.Value)
                            {
                                gracePeriodFromHireDate = Convert.ToInt32(currentRow["GracePeriodFromHireDate"]);
                            }
                            // Always overwrites the due date with hire date plus grace, whatever
                            // was stored.
                            currentRow["InitialDueDate"] = initialDueDate.AddDays(gracePeriodFromHireDate);
                            break;
                    }

                    setExemptFieldValues(courseID, Convert.ToInt32(currentRow["PERSONNELID"]));

                    // With no completion and no exemption, judged by date or by version, the
                    // expiration becomes the initial due date, or MinValue for Immediately; the
                    // recertification rules below can still overwrite it.
                    if (((maxCompletionDate == DateTime.MinValue) && (exemptDate == DateTime.MinValue)) ||
                        ((maxCompletedVersion < 0) && (exemptVersion < 0)))
                    {
                        switch (currentRow["InitialType"].ToString())
                        {
                            case "By Specific Date":
                                {

                                    currentRow["ExpirationDate"] = currentRow["InitialDueDate"];
                                    break;
                                }
                            case "By Hire Date":
                                {
                                    currentRow["ExpirationDate"] = currentRow["InitialDueDate"];
                                    break;
                                }
                            case "Immediately":
                                {
                                    currentRow["ExpirationDate"] = DateTime.MinValue;
                                    break;
                                }
                        }
                        currentRow["ExpirationDisplayValue"] = "N/A";
                    }

                    //expirationDate variable is used by Calculate Status
                    //to set status

                    DateTime expirationDate = DateTime.MinValue;

                    // Recertification IDs are 1 for time-based, 2 for version-based and 0 for
                    // none; for any other value the expiration set above is the one GetStatus
                    // receives.
                    switch (recertificationRequirement)
                    {
                        case 1: //recertificationRequirement = Time-Based
                            {
                                // Counts from whichever of the exemption date and the last
                                // completion is later. Example: completed on day D with unit 2
                                // (month) and value 12 gives D plus 12 months.
                                if (exemptDate > maxCompletionDate)
                                {
                                    expirationDate = expirationDateBasedOnLastTrainedDate(exemptDate, recertificationUnit, recertificationValue);

                                }
                                else
                                {
                                    expirationDate = expirationDateBasedOnLastTrainedDate(maxCompletionDate, recertificationUnit, recertificationValue);
                                }

                                // When neither date exists, the expiration is MinValue and shows
                                // N/A.
                                if ((exemptDate != DateTime.MinValue) || (maxCompletionDate != DateTime.MinValue))
                                {
                                    currentRow["ExpirationDate"] = expirationDate;
                                    currentRow["ExpirationDisplayValue"] = expirationDate.ToShortDateString();
                                }
                                else
                                {
                                    currentRow["ExpirationDate"] = DateTime.MinValue;
                                    currentRow["ExpirationDisplayValue"] = "N/A";
                                }
                                break;
                            }
                        case 2: //recertificationRequirement = Version-Based
                            {
                                // Looks up the expiration stored for the higher of the exempt and
                                // completed versions. A missing key yields null, which
                                // Convert.ToDateTime turns into MinValue, and that is handled
                                // below as no expiration.
                                if (exemptVersion > maxCompletedVersion)
                                {
                                    expirationDate =
                                        Convert.ToDateTime(
                                        versionExpirationHashTable[courseID + "-" + exemptVersion]);
                                }
                                else
                                {
                                    expirationDate =
                                        Convert.ToDateTime(
                                        versionExpirationHashTable[courseID + "-" + maxCompletedVersion]);
                                }
                                if (expirationDate != DateTime.MinValue)
                                {
                                    currentRow["ExpirationDate"] = expirationDate;
                                    currentRow["ExpirationDisplayValue"] = expirationDate.ToShortDateString();
                                }
                                else
                                {
                                    // MaxValue stands for no expiration.
                                    currentRow["ExpirationDate"] = DateTime.MaxValue;
                                    currentRow["ExpirationDisplayValue"] = "N/A";
                                }
                                //retraining required is determined based on max course version
                                //- see hash table values course expiration date
                                //- reason is that if the person passes the current course
                                //the expiration date for all previous versions is set to null
                                //- therefore must check to see if version is update

                                if ((maxCompletedVersion != reqVersion) &&
                                    (exemptVersion != reqVersion))
                                {
                                    // When neither version equals the required one, a version
                                    // above it is replaced by the highest recorded version at or
                                    // below it, or -1 if none, and GetStatus gets these adjusted
                                    // values. Example: required 3 with completed records for 2 and
                                    // 5 turns 5 into 2.
                                    if (maxCompletedVersion > reqVersion)
                                    {
                                        maxCompletedVersion =
                                            getEffectiveTrainedVersion(personnelID,
                                                                    courseID,
                                                                    reqVersion);
                                    }

                                    if (exemptVersion > reqVersion)
                                    {
                                        exemptVersion =
                                            getEffectiveExemptVersion(personnelID,
                                                                        courseID,
                                                                        reqVersion);
                                    }
                                } // end of check to see if up to latest required version
                                break;
                            }
                        case 0: //recertificationRequirement = None
                            {
                                // Any completion or exemption never expires; without either the
                                // expiration is MinValue.
                                if ((maxCompletionDate != DateTime.MinValue) || (exemptDate != DateTime.MinValue))
                                {
                                    currentRow["ExpirationDate"] = DateTime.MaxValue;
                                    currentRow["ExpirationDisplayValue"] = "N/A";
                                }
                                else
                                {
                                    currentRow["ExpirationDate"] = DateTime.MinValue;
                                    currentRow["ExpirationDisplayValue"] = "N/A";
                                }
                                break;
                            }

                    } //end recertification requirement select case

                    // The two dates are read back from the row, so they carry whatever the
                    // initial-type and recertification steps above stored.
                    currentRow["Status"] =
                      TrainingStatus.GetStatus(recertificationRequirement, recertificationUnit,
                                              recertificationValue,
                                              reqVersion, maxCompletedVersion,
                                              maxCompletionDate,
                                              Convert.ToDateTime(currentRow["ExpirationDate"]),
                                              Convert.ToDateTime(currentRow["InitialDueDate"]),
                                              exemptDate, exemptVersion);
                }//exemption if; if true don't update expiration date; don't need to fool with version

                //this like calculate value is used by the query and required course status
                //object to identify
                //records that must be sorted by status after the query operation.
                if (currentRow["Status"].ToString() == "Overdue")
                {
                    // UpToDateCounter is 0 only for Overdue rows and 1 otherwise, stored as text
                    // because the column was added without a type.
                    currentRow["UpToDateCounter"] = 0;
                }
                else
                {
                    currentRow["UpToDateCounter"] = 1;
                }

                counter++;
                if (StatusValueUpdated != null)
                {
                    StatusValueUpdated(counter, null);
                }
            }
            // Accepting changes marks every row unchanged, so the computed values aren't left
            // pending as edits.
            this.AcceptChanges();
        }

        #region view crieria method declarations

        /// <summary>
        /// Adds the six computed columns; all but ExpirationDate use the default string type.
        /// </summary>
        private void addNewColumnsForStatusTracking()
        {
            if (!customColumnsAdded)
            {
                base.DefaultView.Table.Columns.Add("Status");
                base.DefaultView.Table.Columns.Add("UpToDateCounter");
                base.DefaultView.Table.Columns.Add("ExpirationDate", typeof(DateTime));
                base.DefaultView.Table.Columns.Add("ExpirationDisplayValue");
                base.DefaultView.Table.Columns.Add("EnrolledDisplayValue");
                base.DefaultView.Table.Columns.Add("CourseDocVersion");
                customColumnsAdded = true;

            }

        }

        /// <summary>
        /// Units are 0 days, 1 weeks, 2 months and 3 years, so week value 2 adds 14 days; a
        /// MinValue start or an unknown unit returns MinValue.
        /// </summary>
        private DateTime expirationDateBasedOnLastTrainedDate(DateTime LastCompleted,
                                                                    int RequirementUnit, int RequirementValue)
        {

            if (LastCompleted == DateTime.MinValue)
            {
                return DateTime.MinValue;
            }
            switch (RequirementUnit)
            {
                //day
                case 0:
                    return LastCompleted.AddDays(RequirementValue);                    
                //week
                case 1:
                    return LastCompleted.AddDays(RequirementValue * 7);                    
                //month
                case 2:
                    return LastCompleted.AddMonths(RequirementValue);                    
                //year
                case 3:
                    return LastCompleted.AddYears(RequirementValue);
                    
            }
            return DateTime.MinValue;
        }

        //security is not a concern on methods; called from sorting
        //worst case is that nothing is returned
        private int getIntFromText(string textInt)
        {
            // Empty covers DBNull, whose ToString is empty, so null columns become -1; non-numeric
            // text makes Convert.ToInt32 throw a FormatException.
            if (string.IsNullOrEmpty(textInt))
            {
                return -1;
            }
            else return 
                Convert.ToInt32(textInt);
     }

        /// <summary>
        /// Same rule for dates: empty text gives MinValue and anything else goes through
        /// Convert.ToDateTime.
        /// </summary>
        private DateTime getDateFromText(string textInt)
        {
            if (string.IsNullOrEmpty(textInt))
            {
                return DateTime.MinValue;
            }
            else return 
                Convert.ToDateTime(textInt);
        }

        #endregion       
        

        /// <summary>
        /// Reads every course document version row once and fills both lookup tables under the same
        /// course-version key. A repeated key makes Hashtable.Add throw ArgumentException; the
        /// first row for that key is kept, the course ID is remembered, and after the loop only the
        /// last such course is reported.
        /// </summary>
        private void loadHashTable()
        {

            //these hashtables are used because requerying each
            //time into reqcourseversionview and another token query
            //would slow the application way down

            string hashKey;
            int courseIDWithDocVersionIssue = -1;
            versionExpirationHashTable = new Hashtable();
            courseDocumentVersionHashTable = new Hashtable();
            CourseDocumentVersions cdv = new CourseDocumentVersions();
            cdv.LoadAll();

            if (cdv.RowCount > 0)
            {
                do
                {
                    try
                    {
                        hashKey = cdv.COURSE_ID + "-" + cdv.COURSEVERSION;
                        courseDocumentVersionHashTable.Add(hashKey, cdv.COURSEDOCVERSION);

                        if (!cdv.IsColumnNull("ExpirationDate"))
                        {
                            versionExpirationHashTable.Add(hashKey, cdv.EXPIRATIONDATE);
                        }
                        else
                        {
                            versionExpirationHashTable.Add(cdv.COURSE_ID + "-" + cdv.COURSEVERSION,
                                                                        DateTime.MinValue);
                        }
                    }
                    catch (ArgumentException)
                    {
                        //duplicate key so we know it has wrong doc version
                        //number in the database
                        courseIDWithDocVersionIssue = cdv.COURSE_ID;
                    }
                }
                while (cdv.MoveNext());



            }
            if (courseIDWithDocVersionIssue != -1)
            {
                notifyDuplicateVersion(courseIDWithDocVersionIssue);
            }
        }

        private void loadCourseExemptions()
        {
            courseExemptions = new Exemptions();
            courseExemptions.LoadAll();
        }

        private bool courseExemptionExists(int PersonnelID, int CourseID)
        {
            return false;
        }

        /// <summary>
        /// Loads every transcript whose status value is Enrolled; enrolledDate narrows this set for
        /// each row.
        /// </summary>
        private void loadEnrolledTraining()
        {
            enrolledTraining = new TranscriptView();
            enrolledTraining.Where.STATUSVALUE.Value = (int)TrainingStatus.ValidTrainingStatusValues.Enrolled;
            enrolledTraining.Where.STATUSVALUE.Operator = WhereParameter.Operand.Equal;

            enrolledTraining.Query.Load();
        }


        //presumes data set in TrainingView criteria are 
        //course ID and personnel ID -
        //used on required courses only
        //returns the schedule date if found

        private string enrolledDate(int PersonnelID, int CourseID, DateTime LastTrainedDate)
        {
            DateTime enrolledDate = DateTime.MinValue;
            // The filter narrows the loaded set to one person and course without running another
            // query.
            enrolledTraining.Filter = "PersonnelID = " + PersonnelID.ToString()
                                        + " AND CourseID = " + CourseID.ToString();

            if (enrolledTraining.RowCount > 0)
            {
                do
                {
                    // Keeps the latest start time that also falls after the last trained date; if
                    // no row qualifies the result is N/A.
                    if (enrolledTraining.STARTDATETIME > enrolledDate && 
                        enrolledTraining.STARTDATETIME > LastTrainedDate)
                    {
                        enrolledDate = enrolledTraining.STARTDATETIME;
                    }
                }
                while (enrolledTraining.MoveNext());
            }
            if (enrolledDate == DateTime.MinValue)
            {
                
                return "N/A";
            }

            return enrolledDate.ToShortDateString();
        }

        /// <summary>
        /// Looks up the course and shows its title and number in an information box; a course ID
        /// that loads no row shows nothing.
        /// </summary>
        private void notifyDuplicateVersion(int courseID)
        {
            string message = string.Empty ;
           
            Courses c = new Courses();
            c.LoadByPrimaryKey(courseID);

            if (c.RowCount > 0)
            {
                message = 
                    "Training Manager has detected duplicate course versions for the course listed below:" 
                        + Environment.NewLine + Environment.NewLine;

                message = message + "Course Name: " + c.CourseTitle + Environment.NewLine;
                message = message + "Course Number: " + c.CourseNumber + Environment.NewLine +
                                    Environment.NewLine;
                message = message + "Update the course versions to eliminate the duplicate values.";
                    

               
               MessageBoxInformation.Show(message, "Duplicate course versions detected");
            }
        }

        /// <summary>
        /// Loads the whole version history table on every read only to count its rows.
        /// </summary>
        public  int CourseVersionCount
        {
            get
            {
                CourseVersionHistory courseVersionHistory = new CourseVersionHistory();
                courseVersionHistory.LoadAll();
                return courseVersionHistory.RowCount;
            }
        }

        /// <summary>
        /// Resets the exempt fields, then takes the latest completion date and the highest version
        /// across all exempt records of the person and course; the two may come from different
        /// records.
        /// </summary>
        private void setExemptFieldValues (int CourseID, int PersonnelID) {
         //find the latest exempt version for this course and person
            exemptDate = DateTime.MinValue;
            exemptVersion = -1;

            if (exemptTraining == null) {
                exemptTraining = new ExemptTraining();
                exemptTraining.LoadAll();    
            }
            exemptTraining.Filter = "COURSEID = " + CourseID 
                                                    + "AND PERSONNELID = " + PersonnelID;

            if (exemptTraining.RowCount > 0) {
                do
                {
                    if (exemptTraining.COMPLETIONDATE > exemptDate)
                    {
                        exemptDate = exemptTraining.COMPLETIONDATE;
                    }

                    if (exemptTraining.COURSEVERSION > exemptVersion)
                    {
                        exemptVersion = exemptTraining.COURSEVERSION;
                    }
                }
                while (exemptTraining.MoveNext());
            }
        }

        //the prupose of this method is to return the latest completed
        //version that is less than or equal to the required version

        int getEffectiveTrainedVersion(int PersonnelID, int CourseID, int ReqVersion)
        {

            // Completed training is loaded in full once and reused, and each call only changes its
            // filter and sort; -1 means no completed version at or below ReqVersion.
            if (completedTraining == null) {
                completedTraining = new CompletedTraining();
                completedTraining.LoadAll();
            }

       
            completedTraining.Filter = "COURSEID = " + 
                CourseID + "AND PERSONNELID = " + PersonnelID 
                + "AND COURSEVERSION <= " + ReqVersion;

            if (completedTraining.RowCount > 0) {
                completedTraining.Sort = "COURSEVERSION DESC";
               return completedTraining.COURSEVERSION;
            }
            
                return -1;
    

        }

        /// <summary>
        /// Works like getEffectiveTrainedVersion but over exempt records, sharing the
        /// exemptTraining cache and its filter with setExemptFieldValues.
        /// </summary>
        int getEffectiveExemptVersion(int PersonnelID, int CourseID, int ReqVersion)
        {

            if (exemptTraining == null) {
                exemptTraining = new ExemptTraining();
                exemptTraining.LoadAll();
            }

            exemptTraining.Filter = "COURSEID = " +
                CourseID + "AND PERSONNELID = " + PersonnelID
                + "AND COURSEVERSION <= " + ReqVersion;

            if (exemptTraining.RowCount > 0)
            {
                exemptTraining.Sort = "COURSEVERSION DESC";
                return exemptTraining.COURSEVERSION;
            }

            return -1;


        }

    }
}
