/*
 * Stores a person's enrolment in a class session. Each save stamps dates unless the row is being
 * deleted and checks privileges unless SaveWithoutAuthorizationCheck is used. Unless
 * UpdateEnrolledStudentsCountWhenSaving is false, it then recounts the session the transcript is
 * in or was moved from through ClassSessions.UpdateEnrolledStudentsCountAndLockStatus.
 */
using System;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using System.Data;

namespace TelreRo.TrainingManager.BLL
{
	public class Transcript:_Transcript
    {
        /// <summary>
        /// Stored as integers in Status_ID; ClassSessions.EnrollStudents gives new transcripts
        /// Enrolled (0).
        /// </summary>
        public enum Status
        {
            Enrolled = 0,
            Cancelled = 1,
            Completed = 2,
            Failed = 3,
            NoShow = 4
        };

        /// <summary>
        /// ClassSessions.EnrollStudents sets this to false so it can recount once after saving many
        /// transcripts.
        /// </summary>
        private bool updateEnrolledStudentsCountWhenSaving = true;

        public Transcript()
        {
            this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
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
                Transcript obj = new Transcript();
                obj.LoadAll();
                return obj.RowCount;
            }
        }
        public DataRowState RowState
        {
            get { return DataRow.RowState; }
        }

        public object Score
        {
            get
            {
                // A null score reads as string.Empty; setting null or an empty string clears it,
                // and other values go through Convert.ToDecimal.
                if (IsColumnNull("Score"))
                    return string.Empty;
                return base.Score;
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("Score");
                else
                    base.Score = Convert.ToDecimal(value);
            }
        }

        public void SaveWithoutAuthorizationCheck()
        {
            Save(false);
        }
        public override void Save()
        {
            Save(true);
        }
        private void Save(bool checkAuthorization)
        {
            int OldClassSessionID = -1;

            if (checkAuthorization)
                Authorization.CheckModifyPriviliges();
            // A deleted row's current values can't be read, so deleted rows skip the date stamps.
            if (DataRow.RowState != DataRowState.Deleted)
            {
                if (string.IsNullOrEmpty(s_DateCreated))
                    DateCreated = DateTime.Now;
                DateUpdated = DateTime.Now;
            }
            // The session of a deleted row must be read from the Original version before the save.
            if (DataRow.RowState == DataRowState.Deleted)
                OldClassSessionID = Convert.ToInt32(DataRow["ClassSession_ID", DataRowVersion.Original]);
            // A transcript moved to another session leaves its earlier session to be recounted too.
            int MovedFromClassSessionID = -1;
            if (DataRow.RowState == DataRowState.Modified)
                MovedFromClassSessionID = Convert.ToInt32(DataRow["ClassSession_ID", DataRowVersion.Original]);

            base.Save();

            // For added and modified rows the current session is read after the save.
            if (OldClassSessionID == -1)
                OldClassSessionID = ClassSession_ID;

			if (UpdateEnrolledStudentsCountWhenSaving)
			{
				ClassSessions.UpdateEnrolledStudentsCountAndLockStatus(OldClassSessionID);
				// e.g. moving a transcript from session 4 to session 9 recounts 9 and then 4; for
				// added or deleted rows MovedFromClassSessionID stays -1, and that second call
				// returns at once on its -1 check.
				if (MovedFromClassSessionID != OldClassSessionID)
					ClassSessions.UpdateEnrolledStudentsCountAndLockStatus(MovedFromClassSessionID);
			}
		}
	}
}
