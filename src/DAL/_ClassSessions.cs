/*
 * Maps the ClassSessions table for the base entity. The constructor names the table and its
 * ClassSessionID key, LoadByPrimaryKey fetches one session by that key, and typed properties read
 * and write each column by name. The columns cover the course and version, location, trainer,
 * start and end times, hours, enrollment count and capacity, a lock flag, notes, and creation and
 * update stamps. Some columns also have s_ accessors that go through GetString; all of them are
 * read-only except the session ID's.
 */
using System;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the ClassSessions table.
    /// </summary>
    public abstract class _ClassSessions : BusinessEntity
    {
        public _ClassSessions()
        {
            this.QuerySource = "ClassSessions";
            // This key name matches the column that LoadByPrimaryKey filters on and the one the
            // ClassSessionID property uses, so changing one means changing all three.
            this.PrimaryKey = "ClassSessionID";
        }

        /// <summary>
        /// Returns LoadWhere's bool for the column equal to the given ID; for example,
        /// LoadByPrimaryKey(5) looks for the session whose ClassSessionID is 5.
        /// </summary>
        public bool LoadByPrimaryKey(int ClassSessionID)
        {
            return LoadWhere("ClassSessionID", ClassSessionID);
        }

        public int ClassSessionID
        {
            get { return GetColumn<int>("ClassSessionID"); }
            set { SetColumn("ClassSessionID", value); }
        }

        /// <summary>
        /// Typed as short, not bool, so callers compare the lock flag against numbers.
        /// </summary>
        public short Locked
        {
            get { return GetColumn<short>("Locked"); }
            set { SetColumn("Locked", value); }
        }

        public int Course_ID
        {
            get { return GetColumn<int>("Course_ID"); }
            set { SetColumn("Course_ID", value); }
        }

        public int CourseVersion
        {
            get { return GetColumn<int>("CourseVersion"); }
            set { SetColumn("CourseVersion", value); }
        }

        public int Location_ID
        {
            get { return GetColumn<int>("Location_ID"); }
            set { SetColumn("Location_ID", value); }
        }

        public int Trainer_ID
        {
            get { return GetColumn<int>("Trainer_ID"); }
            set { SetColumn("Trainer_ID", value); }
        }

        public virtual DateTime StartDateTime
        {
            get { return GetColumn<DateTime>("StartDateTime"); }
            set { SetColumn("StartDateTime", value); }
        }

        public virtual DateTime EndDateTime
        {
            get { return GetColumn<DateTime>("EndDateTime"); }
            set { SetColumn("EndDateTime", value); }
        }

        /// <summary>
        /// Stored on its own next to StartDateTime and EndDateTime; nothing in this class derives
        /// one from the others.
        /// </summary>
        public decimal Hours
        {
            get { return GetColumn<decimal>("Hours"); }
            set { SetColumn("Hours", value); }
        }

        public DateTime DateCreated
        {
            get { return GetColumn<DateTime>("DateCreated"); }
            set { SetColumn("DateCreated", value); }
        }

        public DateTime DateUpdated
        {
            get { return GetColumn<DateTime>("DateUpdated"); }
            set { SetColumn("DateUpdated", value); }
        }

        /// <summary>
        /// EnrolledStudents and Capacity are plain stored integers, each set and read
        /// independently.
        /// </summary>
        public int EnrolledStudents
        {
            get { return GetColumn<int>("EnrolledStudents"); }
            set { SetColumn("EnrolledStudents", value); }
        }

        public int Capacity
        {
            get { return GetColumn<int>("Capacity"); }
            set { SetColumn("Capacity", value); }
        }

        public string Notes
        {
            get { return GetColumn<string>("Notes"); }
            set { SetColumn("Notes", value); }
        }

        /// <summary>
        /// Virtual and settable, so the key can be assigned from text; the other s_ accessors are
        /// read-only.
        /// </summary>
        public virtual string s_ClassSessionID
        {
            get { return GetString("ClassSessionID"); }
            set { SetString("ClassSessionID", value); }
        }

        public string s_CourseVersion
        {
            get { return GetString("CourseVersion"); }
        }

        public string s_Location_ID
        {
            get { return GetString("Location_ID"); }
        }

        public string s_Trainer_ID
        {
            get { return GetString("Trainer_ID"); }
        }

        public string s_Course_ID
        {
            get { return GetString("Course_ID"); }
        }

        public string s_StartDateTime
        {
            get { return GetString("StartDateTime"); }
        }

        public string s_EndDateTime
        {
            get { return GetString("EndDateTime"); }
        }

        public string s_DateCreated
        {
            get { return GetString("DateCreated"); }
        }

        public string s_Capacity
        {
            get { return GetString("Capacity"); }
        }
    }
}
