/*
 * Runs the business layer end to end against the database named by the TRAININGMANAGER_DATABASE
 * environment variable. It saves a course version for course 1, schedules a four-hour session on
 * it, enrolls persons 1 and 2, and marks person 1's transcript completed. It then prints each
 * person's required courses with status, expiration and enrollment. Each step reads keys made by
 * the one before it, so the saves must stay in this order.
 */
using System;
using System.Data;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.BLL;

namespace TelreRo.TrainingManager.Example
{
    /// <summary>
    /// The main flow of the business layer: a course version, a class session, two people enrolled,
    /// one of them completed, and each person's required-course status.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // Must come first, because entity constructors copy this connection string when they
            // run; an entity built earlier keeps the old value.
            TelreRoDatabase.ConnectionString = Environment.GetEnvironmentVariable("TRAININGMANAGER_DATABASE");
            // Granted as the application does after its own sign-in.
            Authorization.CanModifyRecords = true;

            CourseVersionHistory version = new CourseVersionHistory();
            version.AddNew();
            version.Course_ID = 1;
            version.SetDefaultValues(1);
            version.EffectiveDate = DateTime.Today.AddYears(-1);
            version.DocumentVersion = "Rev A";
            version.Save();

            ClassSessions session = new ClassSessions();
            session.AddNew();
            session.Course_ID = 1;
            // Read after Save, so the session takes the version number that the saved row holds.
            session.CourseVersion = version.CourseVersion;
            session.StartDateTime = DateTime.Today.AddDays(-30);
            session.EndDateTime = session.StartDateTime.AddHours(4);
            session.Save();

            DataTable students = ClassSessions.EnrolledStudentsTable(session.ClassSessionID);
            students.Rows.Add()["PERSONNELID"] = 1;
            students.Rows.Add()["PERSONNELID"] = 2;
            ClassSessions.EnrollStudents(students, session.ClassSessionID);

            Transcript transcript = new Transcript();
            // Reloads the enrolled table after EnrollStudents to get person 1's TRANSCRIPTID; the
            // [0] index throws if that person has no row.
            transcript.LoadByPrimaryKey((int)ClassSessions.EnrolledStudentsTable(session.ClassSessionID).Select("PERSONNELID = 1")[0]["TRANSCRIPTID"]);
            transcript.Status_ID = (int)Transcript.Status.Completed;
            transcript.Save();

            foreach (int person in new[] { 1, 2 })
            {
                RequiredCoursesAllWithRequiredVersion report = new RequiredCoursesAllWithRequiredVersion(person);
                report.UpdateForStatusReport();
                foreach (DataRow row in report.DefaultView.Table.Rows)
                {
                    Courses course = new Courses();
                    course.LoadByPrimaryKey((int)row["COURSEID"]);
                    Console.WriteLine("Person " + person + ": " + course.CourseTitle + ", " + row["Status"] + ", expires " + row["ExpirationDisplayValue"] + ", enrolled " + row["EnrolledDisplayValue"]);
                }
            }
        }
    }
}
