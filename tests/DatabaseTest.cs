using System;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.BLL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelreRo.TrainingManager.Tests
{
    /// <summary>
    /// Points the application connection at the test database named by TRAININGMANAGER_DATABASE,
    /// grants the modify privilege as the application does after its sign-in, and writes the base
    /// data that no BLL class writes.
    /// </summary>
    public abstract class DatabaseTest
    {
        protected DatabaseTest()
        {
            TelreRoDatabase.ConnectionString = Environment.GetEnvironmentVariable("TRAININGMANAGER_DATABASE");
            Authorization.CanModifyRecords = true;
        }

        /// <summary>
        /// Runs one statement whose values are the parameters @p0, @p1 ...; returns its first value.
        /// </summary>
        protected static object Sql(string sql, params object[] values)
        {
            using (FbConnection connection = new FbConnection(TelreRoDatabase.ConnectionString))
            {
                connection.Open();
                FbCommand command = new FbCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        protected static int NewPerson(DateTime? hireDate = null)
        {
            return (int)Sql("INSERT INTO \"Personnel\" (\"LastName\", \"Status_ID\", \"HireDate\") VALUES ('Test', 1, @p0) RETURNING \"PersonnelID\"", hireDate);
        }

        protected static int NewCourse(int recertification, string initialType, DateTime? initialDueDate = null, int unit = 0, int value = 0, int status = 1)
        {
            return (int)Sql("INSERT INTO \"Courses\" (\"CourseTitle\", \"CourseNumber\", \"Status_ID\", \"RecertificationRequirement_ID\", \"RecertificationUnit_ID\", \"RecertificationValue\", \"InitialType\", \"InitialDueDate\", \"GracePeriodFromHireDate\") "
                + "VALUES ('Safety', 'C-1', @p0, @p1, @p2, @p3, @p4, @p5, 10) RETURNING \"CourseID\"", status, recertification, unit, value, initialType, initialDueDate);
        }

        /// <summary>
        /// Makes the course one that the person must take.
        /// </summary>
        protected static int Require(int personnelID, int courseID)
        {
            Sql("INSERT INTO \"RequiredCourses\" (\"Personnel_ID\", \"Course_ID\") VALUES (@p0, @p1)", personnelID, courseID);
            return courseID;
        }

        protected static CourseVersionHistory NewVersion(int courseID, DateTime effective, bool retraining = true, string documentVersion = null)
        {
            CourseVersionHistory version = new CourseVersionHistory();
            version.AddNew();
            version.Course_ID = courseID;
            version.SetDefaultValues(courseID);
            version.EffectiveDate = effective;
            version.RetrainingRequired = retraining;
            if (documentVersion != null)
                version.DocumentVersion = documentVersion;
            version.Save();
            return version;
        }

        protected static ClassSessions NewSession(int courseID, int version, DateTime start)
        {
            ClassSessions session = new ClassSessions();
            session.AddNew();
            session.Course_ID = courseID;
            session.CourseVersion = version;
            session.StartDateTime = start;
            session.EndDateTime = start.AddHours(2);
            session.Save();
            return session;
        }

        protected static Transcript Enroll(int sessionID, int personnelID, Transcript.Status status)
        {
            Transcript transcript = new Transcript();
            transcript.AddNew();
            transcript.ClassSession_ID = sessionID;
            transcript.Personnel_ID = personnelID;
            transcript.Course_ID = 1;
            transcript.Status_ID = (int)status;
            transcript.Save();
            return transcript;
        }

        /// <summary>
        /// Runs the action while a timer closes any information box it opens, as a user would;
        /// returns the title of the box, or null when none was shown.
        /// </summary>
        protected static string CloseMessageBox(Action action)
        {
            string title = null;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        title = form.Text;
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return title;
        }
    }
}
