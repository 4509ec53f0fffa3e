/*
 * Represents one class session row, with null-aware wrappers over the generated columns, checks
 * run before each save, and a Firebird foreign-key error turned into MissingTrainerException.
 * Static helpers count a session's enrolled and completed transcripts through database routines
 * and write those counts back as EnrolledStudents and Locked. EnrollStudents and CopyToNew save
 * transcripts with their per-save recount switched off, then recount the session once at the end.
 * Save() checks modify privileges before saving while SaveWithoutAuthorizationCheck does not, and
 * a successful save raises ClassSessionSaved.
 */
using System;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using System.Data;
using System.Collections.Specialized;
using FirebirdSql.Data.FirebirdClient;

namespace TelreRo.TrainingManager.BLL
{
    public class ClassSessions:_ClassSessions
    {
        private bool updateEnrolledStudentsCountWhenSaving = true;

        #region Events

        //Register a single event and its delgate definition to this class
        public event EventHandler ClassSessionSaved;

        //Register a single event and its delegate to this class
        public static event EventHandler EnrolledStudentsCountAndLockStatusUpdated;

        #endregion

        public ClassSessions()
        {
            // Every instance takes the shared application connection string, so callers can load
            // or save straight after construction.
            this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
        }

        public bool Locked
		{
			get
			{
				// Locked is stored as an integer: 1 reads as true, any other value as false, and a
				// null column also reads as false; the setter always writes 1 or 0, never null.
				if (!IsColumnNull("Locked"))
					return base.Locked == 1;
				else
					return false;
			}
			set
			{
                if (value)
					base.Locked = 1;
				else
					base.Locked = 0;
			}
		}

        public bool UpdateEnrolledStudentsCountWhenSaving
        {
            get { return updateEnrolledStudentsCountWhenSaving; }
            set { updateEnrolledStudentsCountWhenSaving = value; }
        }

        public static int TotalRecordCount
        {
            get
            {
                // Loads every class session row only to count them, so the cost grows with the
                // table.
                ClassSessions obj = new ClassSessions();
                obj.LoadAll();
                return obj.RowCount;
            }
        }

        public object NullableCourseVersion
        {
            get
            {
                // The Nullable wrappers treat an empty string form of the column as null. Setting
                // null or an empty string clears the column; anything else goes through
                // Convert.ToInt32, so "12" stores 12 and a non-numeric string throws
                // FormatException.
                if (s_CourseVersion.Length == 0)
                    return null;
                return (base.CourseVersion);
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("CourseVersion");
                else
                    CourseVersion = Convert.ToInt32(value);
            }
        }

        public object NullableLocationID
        {
            get
            {
                if (s_Location_ID.Length == 0)
                    return null;
                return (base.Location_ID);
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("Location_ID");
                else
                    Location_ID = Convert.ToInt32(value);
            }
        }

        public object NullableTrainerID
        {
            get
            {
                if (s_Trainer_ID.Length == 0)
                    return null;
                return (base.Trainer_ID);
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("Trainer_ID");
                else
                    Trainer_ID = Convert.ToInt32(value);
            }
        }

        public object NullableCourseID
        {
            get
            {
                if (s_Course_ID.Length == 0)
                    return null;
                return (base.Course_ID);
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("Course_ID");
                else
                    Course_ID = Convert.ToInt32(value);
            }
        }

        public override string s_ClassSessionID
        {
            get
            {
                // A session with no ID yet shows the text "[New Session]" in place of an empty
                // string.
                if (string.IsNullOrEmpty(base.s_ClassSessionID))
                    return "[New Session]";
                else
                    return base.s_ClassSessionID;
            }
            set
            {
                base.s_ClassSessionID = value;
            }
        }

        public override DateTime StartDateTime
        {
            get
            {
                // An unset start time reads as the current moment instead of the value of a null
                // column; CopyToNew copies whatever this returns, including that fallback.
                if (string.IsNullOrEmpty(s_StartDateTime))
                    return DateTime.Now;
                return base.StartDateTime;
            }
            set
            {
                base.StartDateTime = value;
            }
        }

        public override DateTime EndDateTime
        {
            get
            {
                // Same fallback as StartDateTime: an empty end time reads as DateTime.Now.
                if (string.IsNullOrEmpty(s_EndDateTime))
                    return DateTime.Now;
                return base.EndDateTime;
            }
            set
            {
                base.EndDateTime = value;
            }
        }

        public object Hours
        {
            get
            {
                // A null column reads as string.Empty, and the setter accepts that same empty
                // string back and clears the column, so CopyToNew can copy an empty Hours as null.
                if (IsColumnNull("Hours"))
                    return string.Empty;
                return base.Hours;
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("Hours");
                else
                    base.Hours = Convert.ToDecimal(value);
            }
        }
        public DataRowState RowState
        {
            get { return DataRow.RowState; }
        }

        public void SaveWithoutAuthorizationCheck()
        {
            // Skips only the privilege check; the record requirements and the foreign-key
            // translation in Save still apply.
            Save(false);
        }
        public override void Save()
        {
            Save(true);
        }
        /// <summary>
        /// The order matters: privileges first, then checkRecordRequirements stamps dates and
        /// rejects a row missing its course, and only then does the row reach the database.
        /// </summary>
        private void Save(bool checkAuthorization)
        {
            if (checkAuthorization)
                Authorization.CheckModifyPriviliges();

            checkRecordRequirements();
            try
            {
                base.Save();
            }
            catch (FbException ex)
            {
                // A foreign-key violation whose message names integ_61 or integ_65 becomes
                // MissingTrainerException; every other Firebird error is rethrown with throw,
                // keeping its stack.
                if (ex.Message.ToLower().Contains("violation of foreign key constraint") &&
                    (ex.Message.ToLower().Contains("integ_61") || ex.Message.ToLower().Contains("integ_65")))
                { throw new MissingTrainerException("The related Trainer ID could not be found."); }
                else
                { throw; }
            }
            // Raised only after base.Save succeeds, with null EventArgs, so handlers must not read
            // the args.
            if (null != ClassSessionSaved) { ClassSessionSaved(this, null); }
		}
		private void checkRecordRequirements()
		{
			// A row marked for deletion skips every check, so a session can be deleted even when
			// its course fields are null.
			if (DataRow.RowState != DataRowState.Deleted)
			{
				// DateCreated is set once, while its column is still empty; DateUpdated is
				// refreshed on every save.
				if (string.IsNullOrEmpty(s_DateCreated))
					DateCreated = DateTime.Now;
				DateUpdated = DateTime.Now;
				// Course version is tested before course ID, so a row missing both raises
				// MissingCourseVersionException.
				if(IsColumnNull("CourseVersion"))
					throw new MissingCourseVersionException("The Course Version must not be null.");
				if(IsColumnNull("Course_ID"))
					throw new MissingCourseIDException("The Course ID must not be null.");
			}
		}

        public static int GetEnrolledStudentsCount(int ClassSessionID)
        {
            ClassSessions obj = new ClassSessions();
            ListDictionary dict = new ListDictionary();
            dict.Clear();
            dict.Add("@ClassSessionID", ClassSessionID);
            return Convert.ToInt32(obj.LoadFromSqlScalar("ENROLLEDSTUDENTSCOUNT", dict));
        }
        /// <summary>
        /// Same pattern with COMPLETEDSTUDENTSCOUNT; UpdateEnrolledStudentsCountAndLockStatus locks
        /// the session when this returns more than zero.
        /// </summary>
        public static int GetCompletedStudentsCount(int ClassSessionID)
        {
            ClassSessions obj = new ClassSessions();
            ListDictionary dict = new ListDictionary();
            dict.Clear();
            dict.Add("@ClassSessionID", ClassSessionID);
            return Convert.ToInt32(obj.LoadFromSqlScalar("COMPLETEDSTUDENTSCOUNT", dict));
        }

        /// <summary>
        /// Applies a table of student rows to a session: rows marked Deleted remove their
        /// transcript, and rows marked Added get a new transcript with status Enrolled. One
        /// Transcript instance is reused for every row, and the session is recounted once after the
        /// loop.
        /// </summary>
        public static void EnrollStudents(DataTable studentsDataTable, int classSessionID)
        {
			Transcript objTranscript = new Transcript();
            // Without this each transcript save would recount the session, so enrolling 20
            // students would trigger 20 recounts instead of the single one after the loop.
            objTranscript.UpdateEnrolledStudentsCountWhenSaving = false;
            // Each enrolment takes the session's course; a session already deleted has none.
            ClassSessions classSession = new ClassSessions();
            classSession.LoadByPrimaryKey(classSessionID);

			foreach(DataRow dr in studentsDataTable.Rows)
			{
				if(dr.RowState == DataRowState.Deleted)
				{
					// A deleted DataRow's current values can't be read, so TranscriptID comes from
					// the Original version; if that transcript no longer loads, nothing is
					// deleted.
					if(objTranscript.LoadByPrimaryKey(Convert.ToInt32(dr["TranscriptID", DataRowVersion.Original])))
					{
						objTranscript.MarkAsDeleted();
						objTranscript.Save();
					}
				}
				try
				{
					if(dr.RowState == DataRowState.Added)
					{
						objTranscript.AddNew();
                        objTranscript.Status_ID = Convert.ToInt32(Transcript.Status.Enrolled);
						if (classSession.RowCount > 0)
							objTranscript.Course_ID = classSession.Course_ID; //For the eventuality that we allow classes from multiple courses.
						objTranscript.ClassSession_ID = classSessionID;						
						// Added rows must carry a PersonnelID column, and deleted rows a
						// TranscriptID column.
						objTranscript.Personnel_ID = Convert.ToInt32(dr["PersonnelID"]);
						objTranscript.Save();
					}
                }
                catch (FirebirdSql.Data.FirebirdClient.FbException) //if the class is deleted while trying to save...
                {
                    // On a Firebird error the session is reloaded: if it is gone the user is told
                    // and the method returns, leaving later rows unprocessed and the session not
                    // recounted; if it still exists the error is rethrown.
                    ClassSessions objClassSessions = new ClassSessions();
                    if (!(objClassSessions.LoadByPrimaryKey(classSessionID)))
                    {
                        string title = "Cannot enroll students in this class session";
                        string message = "This class session is unavailable. It may have been deleted by another user.";
                        TelreRo.Common.Forms.MessageBoxInformation.Show(message, title);
                        return;
                    }
                    else
                    { throw; }
                }
			}
            UpdateEnrolledStudentsCountAndLockStatus(classSessionID);
		}

        public static DataTable EnrolledStudentsTable(int classSessionID)
        {
            // Returns every TranscriptView row whose CLASSSESSIONID matches, whatever its status,
            // as the underlying DataTable rather than the view.
            TranscriptView obj = new TranscriptView();
            obj.Where.CLASSSESSIONID.Value = classSessionID;
            obj.Where.CLASSSESSIONID.Operator = WhereParameter.Operand.Equal;
            obj.Query.Load();
            return obj.DefaultView.Table;
        }

        public static void UpdateEnrolledStudentsCountAndLockStatus(int ClassSessionID)
        {
            // -1 is the value Transcript.Save passes when it has no earlier session to recount, so
            // the method returns before touching the database.
            if (ClassSessionID == -1)
                    return;

            ClassSessions obj = new ClassSessions();
            obj.LoadByPrimaryKey(ClassSessionID);
            obj.EnrolledStudents = GetEnrolledStudentsCount(ClassSessionID);
            // Any completed transcript locks the session; e.g. 12 enrolled and 1 completed stores
            // EnrolledStudents 12 and Locked true, while 0 completed unlocks it again.
            obj.Locked = GetCompletedStudentsCount(ClassSessionID) > 0;
            // Stores only values recounted from the transcripts, so no privilege is checked here.
            obj.SaveWithoutAuthorizationCheck();
            // The static event's sender is the boxed enrolled count, not the session, so handlers
            // must cast sender to int.
            if (null != EnrolledStudentsCountAndLockStatusUpdated)
            { EnrolledStudentsCountAndLockStatusUpdated(obj.EnrolledStudents, null); }
        }

        /// <summary>
        /// Creates a new, unlocked session with this one's course, version, location, trainer,
        /// times, hours, notes and capacity, gives each transcript row of this session a new
        /// Enrolled transcript in the copy, and returns the new ID.
        /// </summary>
        public int CopyToNew()
        {
            ClassSessions obj = new ClassSessions();
            obj.AddNew();

            // Capacity is copied only when set, so a null capacity stays null in the copy.
            if (!string.IsNullOrEmpty(s_Capacity))
                obj.Capacity = Capacity;

            obj.EndDateTime = EndDateTime;
            obj.Hours = Hours;
            obj.Locked = false;
            obj.Notes = Notes;
            obj.NullableCourseID = NullableCourseID;
            obj.NullableCourseVersion = NullableCourseVersion;
            obj.NullableLocationID = NullableLocationID;
            obj.NullableTrainerID = NullableTrainerID;
            obj.StartDateTime = StartDateTime;
            obj.UpdateEnrolledStudentsCountWhenSaving = false;
            // Saving first gives the new row the ClassSessionID the transcripts need; this save
            // still checks privileges and the course requirements.
            obj.Save();

            // Freshly loaded rows are Unchanged, which DataRow.SetAdded requires; marking them
            // Added makes EnrollStudents create one new transcript per row.
            DataTable dt = EnrolledStudentsTable(ClassSessionID);
            foreach (DataRow dr in dt.Rows)
                dr.SetAdded();
            ClassSessions.EnrollStudents(dt, obj.ClassSessionID);

            ClassSessions.UpdateEnrolledStudentsCountAndLockStatus(obj.ClassSessionID);

            return obj.ClassSessionID;
        }
    }

    /// <summary>
    /// Thrown by checkRecordRequirements when Course_ID is null on a row that is not being deleted.
    /// </summary>
    public class MissingCourseIDException : ApplicationException
    {
        public MissingCourseIDException()
        {
        }
        public MissingCourseIDException(String s) : base(s)
        {
        }
        public MissingCourseIDException(String s, Exception ex) : base(s,ex)
        {
        }
    }
    /// <summary>
    /// Thrown by checkRecordRequirements when CourseVersion is null; this is tested before the
    /// course ID.
    /// </summary>
    public class MissingCourseVersionException : ApplicationException
    {
        public MissingCourseVersionException()
        {
        }
        public MissingCourseVersionException(String s) : base(s)
        {
        }
        public MissingCourseVersionException(String s, Exception ex) : base(s, ex)
        {
        }
    }
    /// <summary>
    /// Thrown by ClassSessions.Save in place of a Firebird foreign-key error naming integ_61 or
    /// integ_65.
    /// </summary>
    public class MissingTrainerException : ApplicationException
    {
        public MissingTrainerException()
        {
        }
        public MissingTrainerException(String s) : base(s)
        {
        }
        public MissingTrainerException(String s, Exception ex) : base(s, ex)
        {
        }
    }
}
