using System;
using System.Data;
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
            session.NullableTrainerID = trainer;
            session.Hours = "1.5";
            session.Save();

            ClassSessions loaded = new ClassSessions();
            Assert.True(loaded.LoadByPrimaryKey(session.ClassSessionID));
            Assert.Equal(2, loaded.CourseVersion);
            Assert.Equal(trainer, loaded.NullableTrainerID);
            Assert.Equal(1.5m, loaded.Hours);
            Assert.False(loaded.Locked);
            DateTime created = loaded.DateCreated;
            Assert.Equal(1, saved);

            loaded.Notes = "again";
            loaded.SaveWithoutAuthorizationCheck();
            loaded.LoadByPrimaryKey(session.ClassSessionID);
            Assert.Equal(created, loaded.DateCreated);
            Assert.True(loaded.DateUpdated > created);
        }
    }
}
