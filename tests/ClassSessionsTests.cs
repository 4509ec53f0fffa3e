/*
 * Exercises ClassSessions against the test database that DatabaseTest prepares: save stamping and
 * its event, the order of the save checks, the binding properties that show nulls as blanks, bulk
 * enrolment from an edited students table, the lock that follows a completed student, and copying
 * a session. Each test writes through DatabaseTest helpers or ClassSessions itself, then reads
 * back through a fresh entity or the static count and table methods, so assertions reflect what
 * reached the database rather than the in-memory row. Static events are attached only around the
 * call under test, so handlers never leak into other tests.
 */
using System;
using System.Data;
using System.Linq;
using TelreRo.TrainingManager.BLL;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class ClassSessionsTests : DatabaseTest
    {
        [Fact]
        public void SaveStampsDatesAndRaisesSavedOnce()
        {
            int trainer = NewPerson();
            ClassSessions session = new ClassSessions();
            int saved = 0;
            session.ClassSessionSaved += (sender, e) => saved++;
            session.AddNew();
            session.Course_ID = 1;
            session.CourseVersion = 2;
            // The trainer must be a person that exists; an ID with no person behind it fails the
            // save with MissingTrainerException, as the next test shows.
            session.NullableTrainerID = trainer;
            // Hours takes the text "1.5" here, and the reload returns it as the decimal 1.5m.
            session.Hours = "1.5";
            session.Save();

            ClassSessions loaded = new ClassSessions();
            Assert.True(loaded.LoadByPrimaryKey(session.ClassSessionID));
            Assert.Equal(2, loaded.CourseVersion);
            Assert.Equal(trainer, loaded.NullableTrainerID);
            Assert.Equal(1.5m, loaded.Hours);
            DateTime created = loaded.DateCreated;
            // Counting raises shows that one Save raises ClassSessionSaved exactly once.
            Assert.Equal(1, saved);

            loaded.Notes = "again";
            // On this second save DateCreated must keep its first stamp while DateUpdated moves
            // past it.
            loaded.SaveWithoutAuthorizationCheck();
            loaded.LoadByPrimaryKey(session.ClassSessionID);
            Assert.Equal(created, loaded.DateCreated);
            Assert.True(loaded.DateUpdated > created);
        }

        [Fact]
        public void SaveChecksPrivilegeThenRequiredColumnsThenTrainer()
        {
            ClassSessions session = new ClassSessions();
            int saved = 0;
            session.ClassSessionSaved += (sender, e) => saved++;
            session.AddNew();
            // The privilege check comes first: the row still lacks every required column, yet
            // access denied is what is thrown.
            Authorization.CanModifyRecords = false;
            Assert.Throws<TrainingRecordAccessDeniedException>(() => session.Save());
            Authorization.CanModifyRecords = true;
            // With access granted, the failures come in the order course version, course ID,
            // trainer, each fix exposing the next one.
            Assert.Throws<MissingCourseVersionException>(() => session.Save());
            session.CourseVersion = 1;
            Assert.Throws<MissingCourseIDException>(() => session.Save());
            session.Course_ID = 1;
            // int.MaxValue is used as an ID that no person has.
            session.Trainer_ID = int.MaxValue;
            Assert.Throws<MissingTrainerException>(() => session.Save());
            // None of the refused saves raises the saved event.
            Assert.Equal(0, saved);
        }

        [Fact]
        public void BindingHelpersShowNullsAsBlanks()
        {
            // The total is read before the save, so the later assertion counts exactly one new
            // row.
            int before = ClassSessions.TotalRecordCount;
            ClassSessions session = new ClassSessions();
            session.AddNew();
            // An unsaved row shows "[New Session]" in place of its ID, blanks for null Hours and
            // location, and start and end times within the last minute.
            Assert.Equal("[New Session]", session.s_ClassSessionID);
            Assert.False(session.Locked);
            Assert.Equal(string.Empty, session.Hours);
            Assert.Null(session.NullableLocationID);
            Assert.InRange(session.StartDateTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.InRange(session.EndDateTime, DateTime.Now.AddMinutes(-1), DateTime.Now);

            // The Nullable setters accept a string as well as a number; an empty string after 3
            // puts the location back to null, and null after 2 leaves Hours blank again.
            session.NullableCourseID = "4";
            session.NullableCourseVersion = 2;
            session.NullableLocationID = 3;
            session.NullableLocationID = string.Empty;
            session.Hours = 2;
            session.Hours = null;
            session.Locked = true;
            session.Save();
            Assert.Equal(before + 1, ClassSessions.TotalRecordCount);
            Assert.Equal(session.ClassSessionID.ToString(), session.s_ClassSessionID);
            Assert.True(session.Locked);
            Assert.Equal(4, session.NullableCourseID);
            Assert.Null(session.NullableLocationID);
            Assert.Equal(string.Empty, session.Hours);
        }

        [Fact]
        public void EnrollStudentsAppliesAddedAndDeletedRowsThenRefreshesTheSessionOnce()
        {
            NewCourse(0, "Immediately");
            // A second course, so that the session's course is never course 1.
            int kept = NewPerson(), removed = NewPerson(), added = NewPerson(), course = NewCourse(0, "Immediately");
            int id = NewSession(course, 1, DateTime.Today).ClassSessionID;
            Enroll(id, kept, Transcript.Status.Enrolled);
            Enroll(id, removed, Transcript.Status.Enrolled);
            int refreshed = 0;
            EventHandler count = (sender, e) => refreshed++;
            DataTable students = ClassSessions.EnrolledStudentsTable(id);
            // The removed person's row becomes Deleted and the row holding only PERSONNELID
            // becomes Added, while the kept person's row stays Unchanged.
            students.Select("PERSONNELID = " + removed)[0].Delete();
            students.Rows.Add()["PERSONNELID"] = added;

            ClassSessions.EnrolledStudentsCountAndLockStatusUpdated += count;
            ClassSessions.EnrollStudents(students, id);
            ClassSessions.EnrolledStudentsCountAndLockStatusUpdated -= count;

            // The whole batch raises one refresh, not one per changed row.
            Assert.Equal(1, refreshed);
            DataTable enrolled = ClassSessions.EnrolledStudentsTable(id);
            Assert.Equal(new[] { kept, added }, enrolled.Rows.Cast<DataRow>().Select(r => (int)r["PERSONNELID"]).OrderBy(p => p));
            Assert.All(enrolled.Rows.Cast<DataRow>(), r => Assert.Equal((int)Transcript.Status.Enrolled, r["STATUSVALUE"]));
            ClassSessions session = new ClassSessions();
            session.LoadByPrimaryKey(id);
            Assert.Equal(2, session.EnrolledStudents);
            // The new transcript takes the session's course, which the second course keeps apart
            // from the course 1 that Enroll writes.
            Assert.Equal(course, Sql("SELECT \"Course_ID\" FROM \"Transcript\" WHERE \"Personnel_ID\" = @p0", added));
        }

        [Fact]
        public void EnrollingIntoADeletedSessionShowsTheMessageAndStops()
        {
            // Deleting the saved session leaves its ID with no row behind it.
            ClassSessions session = NewSession(1, 1, DateTime.Today);
            int id = session.ClassSessionID;
            session.MarkAsDeleted();
            session.Save();
            DataTable students = ClassSessions.EnrolledStudentsTable(id);
            students.Rows.Add()["PERSONNELID"] = NewPerson();
            students.Rows.Add()["PERSONNELID"] = NewPerson();

            // CloseMessageBox returns the title of the box it closed, and neither added person
            // ends up enrolled.
            Assert.Equal("Cannot enroll students in this class session", CloseMessageBox(() => ClassSessions.EnrollStudents(students, id)));
            Assert.Equal(0, ClassSessions.GetEnrolledStudentsCount(id));
        }

        [Fact]
        public void CountsLockTheSessionOnceAStudentHasCompleted()
        {
            int id = NewSession(1, 1, DateTime.Today).ClassSessionID;
            Enroll(id, NewPerson(), Transcript.Status.Enrolled);
            Transcript completed = Enroll(id, NewPerson(), Transcript.Status.Enrolled);
            ClassSessions session = new ClassSessions();
            session.LoadByPrimaryKey(id);
            Assert.False(session.Locked);
            Assert.Equal(0, ClassSessions.GetCompletedStudentsCount(id));
            object raisedWith = null;
            EventHandler raised = (sender, e) => raisedWith = sender;
            ClassSessions.EnrolledStudentsCountAndLockStatusUpdated += raised;

            completed.Status_ID = (int)Transcript.Status.Completed;
            completed.Save();
            // The event's sender is the value 2, the same number as the enrolled count asserted
            // below.
            Assert.Equal(2, raisedWith);
            raisedWith = null;
            // -1 names no session, so this update raises nothing.
            ClassSessions.UpdateEnrolledStudentsCountAndLockStatus(-1);
            ClassSessions.EnrolledStudentsCountAndLockStatusUpdated -= raised;

            Assert.Null(raisedWith);
            Assert.Equal(2, ClassSessions.GetEnrolledStudentsCount(id));
            Assert.Equal(1, ClassSessions.GetCompletedStudentsCount(id));
            session.LoadByPrimaryKey(id);
            // One completed student is enough to lock the session.
            Assert.True(session.Locked);
        }

        [Fact]
        public void CopyToNewCopiesDetailsAndEnrolmentsUnlocked()
        {
            ClassSessions session = NewSession(1, 3, new DateTime(2026, 1, 5, 9, 0, 0));
            session.Capacity = 12;
            session.Notes = "Room 4";
            session.Save();
            int person = NewPerson();
            // A completed enrolment locks the source session, so the copy reading unlocked shows
            // that the lock is not carried over.
            Enroll(session.ClassSessionID, person, Transcript.Status.Completed);
            session.LoadByPrimaryKey(session.ClassSessionID);
            Assert.True(session.Locked);

            ClassSessions copy = new ClassSessions();
            // CopyToNew returns the ID of the new session.
            copy.LoadByPrimaryKey(session.CopyToNew());
            Assert.NotEqual(session.ClassSessionID, copy.ClassSessionID);
            Assert.False(copy.Locked);
            // Capacity, notes, version and both times are copied, along with the one enrolment,
            // which belongs to the person enrolled in the source.
            Assert.Equal(new object[] { 12, "Room 4", 3, session.StartDateTime, session.EndDateTime, 1 },
                new object[] { copy.Capacity, copy.Notes, copy.CourseVersion, copy.StartDateTime, copy.EndDateTime, copy.EnrolledStudents });
            Assert.Equal(person, ClassSessions.EnrolledStudentsTable(copy.ClassSessionID).Rows[0]["PERSONNELID"]);
        }
    }
}
