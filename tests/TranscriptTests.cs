/*
 * Saves one transcript through its life and checks what each save does to the class session: the
 * refresh of the enrolled count and the lock, stamping of the created date, parsing of the score,
 * and recounting when the transcript moves or is deleted. It also covers the privilege check on
 * Save and the flag that turns off the session refresh.
 */
using System;
using TelreRo.TrainingManager.BLL;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class TranscriptTests : DatabaseTest
    {
        [Fact]
        public void SaveStampsDatesAndRefreshesTheSessionAlsoOnDelete()
        {
            int id = NewSession(1, 1, DateTime.Today).ClassSessionID;
            int before = Transcript.TotalRecordCount;
            Transcript transcript = new Transcript();
            transcript.AddNew();
            transcript.ClassSession_ID = id;
            transcript.Personnel_ID = NewPerson();
            transcript.Course_ID = 1;
            transcript.Status_ID = (int)Transcript.Status.Enrolled;
            transcript.Score = string.Empty;
            // With this flag off, the save leaves the session's EnrolledStudents column null,
            // although the count computed from transcripts is already 1.
            transcript.UpdateEnrolledStudentsCountWhenSaving = false;
            Authorization.CanModifyRecords = false;
            // Save refuses without the privilege, but SaveWithoutAuthorizationCheck stores the row
            // anyway.
            Assert.Throws<TrainingRecordAccessDeniedException>(() => transcript.Save());
            transcript.SaveWithoutAuthorizationCheck();
            Authorization.CanModifyRecords = true;
            ClassSessions session = new ClassSessions();
            session.LoadByPrimaryKey(id);
            Assert.True(session.IsColumnNull("EnrolledStudents"));

            Assert.Equal(before + 1, Transcript.TotalRecordCount);
            // An empty score stays an empty string, and DateCreated is stamped with today.
            Assert.Equal(string.Empty, transcript.Score);
            Assert.Equal(DateTime.Today, transcript.DateCreated.Date);
            Assert.Equal(1, ClassSessions.GetEnrolledStudentsCount(id));

            transcript.UpdateEnrolledStudentsCountWhenSaving = true;
            transcript.Score = "87.5";
            transcript.Save();
            session.LoadByPrimaryKey(id);
            Assert.Equal(1, session.EnrolledStudents);
            // Reloading from the database turns the "87.5" string into the decimal 87.5.
            transcript.LoadByPrimaryKey((int)transcript.DefaultView[0]["TranscriptID"]);
            Assert.Equal(87.5m, transcript.Score);
            // Without the privilege, the refresh after this save still locks the session.
            transcript.Score = 77;
            transcript.Status_ID = (int)Transcript.Status.Completed;
            Authorization.CanModifyRecords = false;
            transcript.SaveWithoutAuthorizationCheck();
            Authorization.CanModifyRecords = true;
            session.LoadByPrimaryKey(id);
            Assert.True(session.Locked);
            // Moving the transcript recounts the session it leaves as well.
            int other = NewSession(1, 1, DateTime.Today).ClassSessionID;
            transcript.ClassSession_ID = other;
            transcript.Save();
            session.LoadByPrimaryKey(id);
            // The session the transcript left is recounted to zero and unlocked.
            Assert.Equal(0, session.EnrolledStudents);
            Assert.False(session.Locked);
            transcript.MarkAsDeleted();
            transcript.Save();
            session.LoadByPrimaryKey(other);
            // Deleting the transcript recounts the session it was in, so that session also goes
            // back to zero and unlocked.
            Assert.Equal(0, session.EnrolledStudents);
            Assert.False(session.Locked);
        }
    }
}
