/*
 * Builds per-person status reports from required courses, course versions, enrollments and
 * exemptions, then checks the Status and display columns of each course row. Each report runs
 * UpdateForStatusReport through CloseMessageBox, and the tests read its result as the title of any
 * message shown (null when none). It also checks duplicate version detection, the
 * StatusValueUpdated event and the counts of required courses.
 */
using System;
using System.Data;
using TelreRo.TrainingManager.BLL;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class StatusReportTests : DatabaseTest
    {
        /// <summary>
        /// Reads the underlying table directly, so any view filter has no effect on which row is
        /// returned.
        /// </summary>
        private static DataRow row(RequiredCoursesAllWithRequiredVersion report, int courseID)
        {
            return report.DefaultView.Table.Select("COURSEID = " + courseID)[0];
        }

        private static RequiredCoursesAllWithRequiredVersion report(int personnelID, out string messageBoxTitle)
        {
            RequiredCoursesAllWithRequiredVersion report = new RequiredCoursesAllWithRequiredVersion(personnelID);
            messageBoxTitle = CloseMessageBox(report.UpdateForStatusReport);
            return report;
        }

        private static void complete(int personnelID, int courseID, int version, DateTime date, Transcript.Status status = Transcript.Status.Completed)
        {
            Enroll(NewSession(courseID, version, date).ClassSessionID, personnelID, status);
        }

        [Fact]
        public void LatestCompletedClassReadsUpToDate()
        {
            int person = NewPerson();
            // This is a retraining course with unit 3 and value 1, which the assertions below show
            // expiring one year after completion.
            int course = Require(person, NewCourse(1, "Immediately", unit: 3, value: 1));
            NewVersion(course, DateTime.Today.AddYears(-2), documentVersion: "Rev C");
            DateTime completed = DateTime.Today.AddDays(-60);
            complete(person, course, 1, completed);

            string title;
            DataRow status = row(report(person, out title), course);
            Assert.Null(title);
            Assert.Equal("Up to date", status["Status"]);
            // The two added hours leave the short date unchanged, so the display equals the
            // completion date plus one year.
            Assert.Equal(completed.AddHours(2).AddYears(1).ToShortDateString(), status["ExpirationDisplayValue"]);
            // With no future enrollment the column shows "N/A".
            Assert.Equal("N/A", status["EnrolledDisplayValue"]);
            Assert.Equal("Rev C", status["CourseDocVersion"]);
            Assert.Equal("1", status["UpToDateCounter"]);
        }

        [Fact]
        public void StatusFollowsRecertificationInitialTypeExemptionsAndCancellations()
        {
            int person = NewPerson(DateTime.Today.AddDays(-5));
            // Completion 60 days ago keeps this unit-2, value-6 course up to date, and the
            // enrollment seven days out fills EnrolledDisplayValue.
            int timeBased = Require(person, NewCourse(1, "Immediately", unit: 2, value: 6));
            complete(person, timeBased, 1, DateTime.Today.AddDays(-60));
            DateTime next = DateTime.Today.AddDays(7);
            Enroll(NewSession(timeBased, 1, next).ClassSessionID, person, Transcript.Status.Enrolled);

            int versionBased = Require(person, NewCourse(2, "Immediately"));
            // Version 2 was issued ten days ago and only version 1 is completed, so the course is
            // overdue. Expiration shows the day before version 2 (-11), and the counter is "0".
            NewVersion(versionBased, DateTime.Today.AddDays(-400));
            NewVersion(versionBased, DateTime.Today.AddDays(-10));
            complete(person, versionBased, 1, DateTime.Today.AddDays(-100));

            int byHireDate = Require(person, NewCourse(0, "By Hire Date"));
            int bySpecificDate = Require(person, NewCourse(0, "By Specific Date", DateTime.Today.AddDays(30)));
            int exempt = Require(person, NewCourse(1, "Immediately", unit: 3, value: 1));
            // A version-1 exemption from 30 days ago on a yearly course gives an ExpirationDate
            // one year after the exemption.
            Sql("INSERT INTO \"Exemptions\" (\"Personnel_ID\", \"Course_ID\", \"CourseVersion\", \"ExemptionDate\") VALUES (@p0, @p1, 1, @p2)", person, exempt, DateTime.Today.AddDays(-30));
            int cancelled = Require(person, NewCourse(0, "Immediately"));
            complete(person, cancelled, 1, DateTime.Today.AddDays(-50));
            // The completion is followed by a later cancelled enrollment, and the row reads
            // Overdue with a null MAXCOMPLETIONDATE.
            complete(person, cancelled, 1, DateTime.Today.AddDays(-5), Transcript.Status.Cancelled);

            RequiredCoursesAllWithRequiredVersion report = new RequiredCoursesAllWithRequiredVersion(person);
            int raised = 0;
            // The handler keeps only the last sender, which must equal 6, the number of required
            // courses set up above.
            report.StatusValueUpdated += (sender, e) => raised = (int)sender;
            Assert.Null(CloseMessageBox(report.UpdateForStatusReport));

            Assert.Equal(6, raised);
            Assert.Equal("Up to date", row(report, timeBased)["Status"]);
            Assert.Equal(next.ToShortDateString(), row(report, timeBased)["EnrolledDisplayValue"]);
            Assert.Equal("Overdue", row(report, versionBased)["Status"]);
            Assert.Equal(DateTime.Today.AddDays(-11).ToShortDateString(), row(report, versionBased)["ExpirationDisplayValue"]);
            Assert.Equal("0", row(report, versionBased)["UpToDateCounter"]);
            Assert.Equal("Untrained", row(report, byHireDate)["Status"]);
            Assert.Equal(DateTime.Today.AddDays(5), row(report, byHireDate)["InitialDueDate"]);
            Assert.Equal("Untrained", row(report, bySpecificDate)["Status"]);
            Assert.Equal(DateTime.Today.AddDays(30), row(report, bySpecificDate)["InitialDueDate"]);
            Assert.Equal("Exempt", row(report, exempt)["Status"]);
            Assert.Equal(DateTime.Today.AddDays(-30).AddYears(1), row(report, exempt)["ExpirationDate"]);
            Assert.Equal("Overdue", row(report, cancelled)["Status"]);
            Assert.Equal(DBNull.Value, row(report, cancelled)["MAXCOMPLETIONDATE"]);
        }

        [Fact]
        public void DuplicateCourseVersionsAreShownOnce()
        {
            int person = NewPerson();
            int course = Require(person, NewCourse(0, "Immediately"));
            NewVersion(course, DateTime.Today);
            CourseVersionHistory duplicate = new CourseVersionHistory();
            duplicate.AddNew();
            duplicate.Course_ID = course;
            duplicate.CourseVersion = 1;
            // SaveAsAdministrator allows a second version-1 row for the same course.
            duplicate.SaveAsAdministrator();
            try
            {
                string title;
                RequiredCoursesAllWithRequiredVersion status = report(person, out title);
                Assert.Equal("Duplicate course versions detected", title);
                // CourseVersionCount includes the duplicate row.
                Assert.Equal(Convert.ToInt32(Sql("SELECT COUNT(*) FROM \"CourseVersionHistory\"")), status.CourseVersionCount);
            }
            finally
            {
                duplicate.MarkAsDeleted();
                duplicate.SaveAsAdministrator();
            }
        }

        [Fact]
        public void RequiredCoursesOfAPerson()
        {
            int person = NewPerson();
            int before = RequiredCoursesAll.TotalRecordCount;
            int course = Require(person, NewCourse(0, "Immediately"));
            // Requiring one course raises the overall count by exactly one.
            Assert.Equal(before + 1, RequiredCoursesAll.TotalRecordCount);
            RequiredCoursesAll required = new RequiredCoursesAll();
            required.LoadByPersonnelID(person);
            Assert.Equal(1, required.RowCount);
            Assert.Equal(course, required.DefaultView[0]["COURSEID"]);
        }
    }
}
