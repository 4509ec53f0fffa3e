/*
 * Covers several business entities and views against the database: file attachments and their
 * temporary IDs, schema version reads and value lookups, and the nullable ID properties and
 * active-record loads of the personnel and class session views. It also checks that the exemption
 * view turns nulls into sentinel values and that several plain tables and views save and load.
 */
using System;
using System.Data;
using MyGeneration.dOOdads;
using TelreRo.TrainingManager.BLL;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class RecordsTests : DatabaseTest
    {
        [Fact]
        public void NewAttachmentsHaveTemporaryIDsUntilSavedAndDeleteFileRemovesOne()
        {
            FileAttachments files = new FileAttachments();
            // Each added row gets its own temporary ID, starting at 0 for the first row and 1 for
            // the second.
            files.AddNew();
            files.FileName = "/docs/manual.pdf";
            files.IsPicture = false;
            Assert.Equal(0, files.TemporaryID);
            files.AddNew();
            files.FileName = "/docs/photo.png";
            files.IsPicture = true;
            // Assigning a full path makes FileName return only the last segment, while FilePath
            // keeps the whole path.
            Assert.Equal(new object[] { 1, "photo.png", "/docs/photo.png", true }, new object[] { files.TemporaryID, files.FileName, files.FilePath, files.IsPicture });
            Authorization.CanModifyRecords = false;
            // Save is refused without the privilege. Once the privilege is restored, Save succeeds
            // and drops the tempID helper column from the table.
            Assert.Throws<TrainingRecordAccessDeniedException>(() => files.Save());
            Authorization.CanModifyRecords = true;
            files.Save();
            Assert.False(files.DataTable.Columns.Contains("tempID"));

            // Row 1 is the photo, and its real key is assigned by the save.
            int photo = (int)files.DataTable.Rows[1]["FileAttachmentID"];
            FileAttachments.DeleteFile(photo);
            files.LoadAll();
            Assert.Empty(files.DataTable.Select("FileAttachmentID = " + photo));
            // DeleteFile removes only the photo's row. The manual survives, and its false
            // IsPicture is filtered as 0.
            Assert.Single(files.DataTable.Select("FileAttachmentID = " + files.DataTable.Rows[0]["FileAttachmentID"] + " AND IsPicture = 0"));
        }

        [Fact]
        public void SchemaVersionReadsTheHighestVersionAndLooksUpValues()
        {
            // An empty table reads as 0. The versions are inserted as 3, 7 and 5, and the read
            // returns the highest (7), not the last one inserted.
            Assert.Equal(0, SchemaVersion.DatabaseVersion);
            foreach (int version in new[] { 3, 7, 5 })
                Sql("INSERT INTO \"SchemaVersion\" (\"SchemaVersion\") VALUES (@p0)", version);
            Assert.Equal(7, SchemaVersion.DatabaseVersion);

            // The quote is doubled inside the SQL literal, yet LookUpValue is passed the raw
            // single quote and still finds the row.
            int course = (int)Sql("INSERT INTO \"Courses\" (\"CourseNumber\") VALUES ('O''Brien 9') RETURNING \"CourseID\"");
            Assert.Equal(course, SchemaVersion.LookUpValue("Courses", "CourseNumber", "O'Brien 9"));
            Assert.Equal(-1, SchemaVersion.LookUpValue("Courses", "CourseNumber", "O'Brien 10"));
            // An unknown value gives -1. An unknown column raises a plain Exception carrying this
            // message.
            Assert.Equal("Direct database lookup failed for LookUpValue.", Assert.Throws<Exception>(() => SchemaVersion.LookUpValue("Courses", "Missing", "1")).Message);
        }

        [Fact]
        public void PeopleViewLoadsOneOrTheActiveWithNullableIDs()
        {
            int active = NewPerson(), inactive = NewPerson();
            // Status 2 marks this person inactive, and group 5 gives the nullable group ID
            // something to read.
            Sql("UPDATE \"Personnel\" SET \"Status_ID\" = 2, \"PersonnelGroup_ID\" = 5 WHERE \"PersonnelID\" = @p0", inactive);
            PersonnelDataViewWithJobRoles person = new PersonnelDataViewWithJobRoles(inactive);
            Assert.Equal("5", person.NullablePersonnelGroupID);
            Assert.Null(person.NullableSupervisorID);
            person.NullableSupervisorID = active;
            person.NullablePersonnelGroupID = string.Empty;
            // An int supervisor reads back as its string, and an empty group string reads back as
            // null.
            Assert.Equal(new object[] { active.ToString(), null }, new object[] { person.NullableSupervisorID, person.NullablePersonnelGroupID });

            // The same object reloads for a different person.
            person.LoadPersonnelByID(active);
            Assert.Equal(active, person.DefaultView[0]["PERSONNELID"]);
            PersonnelDataViewWithJobRoles people = new PersonnelDataViewWithJobRoles();
            // LoadActive returns true and leaves out the status-2 person.
            Assert.True(people.LoadActive());
            Assert.Single(people.DataTable.Select("PERSONNELID = " + active));
            Assert.Empty(people.DataTable.Select("PERSONNELID = " + inactive));
        }

        [Fact]
        public void CoursePickListLoadsTheActiveCourses()
        {
            // The course created with status 2 should be missing from the active list.
            int active = NewCourse(0, "Immediately"), inactive = NewCourse(0, "Immediately", status: 2);
            CoursePickList courses = new CoursePickList();
            Assert.True(courses.LoadActive());
            Assert.Single(courses.DataTable.Select("COURSEID = " + active));
            Assert.Empty(courses.DataTable.Select("COURSEID = " + inactive));
        }

        [Fact]
        public void SessionsGridClearsNullableIDsAndLabelsNewSessions()
        {
            ClassSessions saved = NewSession(4, 1, DateTime.Today);
            // The location is set after NewSession and saved again, so the view reads 3.
            saved.Location_ID = 3;
            saved.Save();
            ClassSessionsDataView sessions = new ClassSessionsDataView();
            sessions.LoadAll();
            // The filter narrows the view to the saved session, so the Nullable properties read
            // that row.
            sessions.Filter = "CLASSSESSIONID = " + saved.ClassSessionID;
            // A trainer that was never set reads as null.
            Assert.Equal(new object[] { 3, 4, null }, new object[] { sessions.NullableLocationID, sessions.NullableCourseID, sessions.NullableTrainerID });
            sessions.NullableLocationID = null;
            sessions.NullableCourseID = string.Empty;
            // Both null and an empty string clear an ID to null, and the start time stays
            // untouched.
            Assert.Equal(new object[] { null, null, DateTime.Today }, new object[] { sessions.NullableLocationID, sessions.NullableCourseID, sessions.STARTDATETIME });

            // A new grid row shows the "[New Session]" label in place of an ID. Its start and end
            // default to the current time, within the last minute.
            sessions.AddNew();
            Assert.Equal("[New Session]", sessions.s_CLASSSESSIONID);
            Assert.InRange(sessions.STARTDATETIME, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.InRange(sessions.ENDDATETIME, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void ExemptTrainingReadsNullsAsSentinels()
        {
            int person = NewPerson();
            // Only the person and course are given, so the completion date and course version are
            // null. They read back as DateTime.MinValue and -1.
            Sql("INSERT INTO \"Exemptions\" (\"Personnel_ID\", \"Course_ID\") VALUES (@p0, 1)", person);
            ExemptTraining exemptions = new ExemptTraining();
            exemptions.LoadAll();
            exemptions.Filter = "PERSONNELID = " + person;
            Assert.Equal(DateTime.MinValue, exemptions.COMPLETIONDATE);
            Assert.Equal(-1, exemptions.COURSEVERSION);
        }

        [Fact]
        public void PlainTablesSaveAndViewsLoad()
        {
            int person = NewPerson();
            // The enrollment gives ClassRosterView a row for this person.
            Enroll(NewSession(1, 1, DateTime.Today).ClassSessionID, person, Transcript.Status.Enrolled);
            Fields field = new Fields();
            field.AddNew();
            field.DataTable.Rows[0]["FieldName"] = "LastName";
            field.Save();
            object fieldID = field.DataTable.Rows[0]["FieldID"];
            // These are parallel arrays. The first two tables receive the field ID and the rest
            // receive the person ID, which lands in TemplateName as text for ImportTemplates.
            BusinessEntity[] tables = { new UserGrids(), new UDFFieldValues(), new ImportTemplates(), new PersonnelJobFunctions() };
            string[] columns = { "Field_ID", "Field_ID", "TemplateName", "Personnel_ID" };
            for (int i = 0; i < tables.Length; i++)
            {
                object value = i < 2 ? fieldID : person;
                tables[i].AddNew();
                tables[i].DataTable.Rows[0][columns[i]] = value;
                tables[i].Save();
                tables[i].LoadAll();
                // Quoting the value lets one filter form serve the text TemplateName column as
                // well.
                Assert.NotEmpty(tables[i].DataTable.Select(columns[i] + " = '" + value + "'"));
            }

            BusinessEntity[] views = { new UserGridColumnFieldsView(), new ClassRosterView(), new CourseVersionsWithAggregatesView() };
            string[] filters = { "FIELDID = " + fieldID, "PERSONNELID = " + person, "COURSE_ID = 1" };
            // A version row for course 1 gives the aggregates view a COURSE_ID 1 row to find.
            NewVersion(1, DateTime.Today);
            for (int i = 0; i < views.Length; i++)
            {
                views[i].LoadAll();
                Assert.NotEmpty(views[i].DataTable.Select(filters[i]));
            }
        }
    }
}
