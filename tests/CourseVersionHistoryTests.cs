/*
 * Checks the CourseVersionHistory rules through saved rows: the defaults from SetDefaultValues,
 * document fields carried into the next version, expiration dates set on the versions below,
 * refusal of duplicate numbers, and the access-denied message box.
 */
using System;
using TelreRo.TrainingManager.BLL;
using MyGeneration.dOOdads;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class CourseVersionHistoryTests : DatabaseTest
    {
        /// <summary>
        /// The Sort setter rewinds the cursor to the first sorted row, so callers walk the versions
        /// in version order.
        /// </summary>
        private static CourseVersionHistory versions(int courseID)
        {
            CourseVersionHistory versions = new CourseVersionHistory();
            versions.Where.Course_ID.Value = courseID;
            versions.Where.Course_ID.Operator = WhereParameter.Operand.Equal;
            versions.Query.Load();
            versions.Sort = "CourseVersion";
            return versions;
        }

        private static object[] expirations(int courseID)
        {
            CourseVersionHistory all = versions(courseID);
            object[] dates = new object[all.RowCount];
            // The cursor moves after each read, and RowCount bounds the loop, so MoveNext
            // returning false on the last pass does no harm.
            for (int i = 0; i < dates.Length; i++, all.MoveNext())
                dates[i] = all.IsColumnNull("ExpirationDate") ? null : (object)all.ExpirationDate;
            return dates;
        }

        [Fact]
        public void NewVersionsTakeDefaultsAndExpireTheVersionsBelow()
        {
            int course = NewCourse(2, "Immediately");
            CourseVersionHistory first = new CourseVersionHistory();
            first.AddNew();
            first.Course_ID = course;
            // A course with no versions gets version 1, retraining required and today's effective
            // date.
            first.SetDefaultValues(course);
            Assert.Equal(new object[] { 1, true, DateTime.Today }, new object[] { first.CourseVersion, first.RetrainingRequired, first.EffectiveDate });
            first.DocumentNumber = "D-7";
            first.DocumentVersion = "B";
            first.EffectiveDate = new DateTime(2026, 1, 1);
            first.Save();
            Assert.Equal(DateTime.Today, first.DateCreated.Date);

            CourseVersionHistory second = NewVersion(course, new DateTime(2026, 3, 10));
            // The next version takes number 2 and copies the first version's document number and
            // document version.
            Assert.Equal(new object[] { 2, "D-7", "B" }, new object[] { second.CourseVersion, second.DocumentNumber, second.DocumentVersion });
            NewVersion(course, new DateTime(2026, 6, 1), false);
            // A version that requires retraining expires each earlier open version on the day
            // before it takes effect; one saved without retraining, like the third, leaves them
            // open.
            Assert.Equal(new object[] { new DateTime(2026, 3, 9), null, null }, expirations(course));

            CourseVersionHistory fourth = NewVersion(course, new DateTime(2026, 9, 1));
            Assert.Equal(new object[] { new DateTime(2026, 3, 9), new DateTime(2026, 8, 31), new DateTime(2026, 8, 31), null }, expirations(course));
            fourth.MarkAsDeleted();
            fourth.Save();
            // Deleting the fourth version reopens the versions it expired, and version 1 keeps its
            // date.
            Assert.Equal(new object[] { new DateTime(2026, 3, 9), null, null }, expirations(course));
        }

        [Fact]
        public void SaveRefusesDuplicatesAndShowsAccessDenied()
        {
            int course = NewCourse(2, "Immediately");
            NewVersion(course, DateTime.Today);
            CourseVersionHistory second = NewVersion(course, DateTime.Today);
            // Renumbering to a taken number is refused, and so is a new row that uses the taken
            // number 2.
            second.CourseVersion = 1;
            Assert.Throws<DuplicateVersionException>(() => second.Save());

            CourseVersionHistory duplicate = new CourseVersionHistory();
            duplicate.AddNew();
            duplicate.Course_ID = course;
            duplicate.CourseVersion = 2;
            Assert.Throws<DuplicateVersionException>(() => duplicate.Save());
            duplicate.CourseVersion = 3;
            Authorization.CanModifyRecords = false;
            // Without the privilege the save shows an "Access denied" box instead of throwing; the
            // count of 2 shows that no refused row was written.
            Assert.Equal("Access denied", CloseMessageBox(() => duplicate.Save()));
            Assert.Equal(2, versions(course).RowCount);
        }
    }
}
