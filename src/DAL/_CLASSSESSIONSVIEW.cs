/*
 * Reads and writes class session rows of the CLASSSESSIONSVIEW view through the base entity. Each
 * typed property gets or sets its value by an upper-case column name. Every column also has an s_
 * form that goes through GetString instead of the typed getter, and only the session ID's string
 * form can be set. No primary key is named here and there is no key lookup, unlike the table
 * classes.
 */
using System;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the CLASSSESSIONSVIEW view.
    /// </summary>
    public abstract class _CLASSSESSIONSVIEW : BusinessEntity
    {
        public _CLASSSESSIONSVIEW()
        {
            this.QuerySource = "CLASSSESSIONSVIEW";
        }

        public int CLASSSESSIONID
        {
            get { return GetColumn<int>("CLASSSESSIONID"); }
            set { SetColumn("CLASSSESSIONID", value); }
        }

        public int LOCATION_ID
        {
            get { return GetColumn<int>("LOCATION_ID"); }
            set { SetColumn("LOCATION_ID", value); }
        }

        public int TRAINER_ID
        {
            get { return GetColumn<int>("TRAINER_ID"); }
            set { SetColumn("TRAINER_ID", value); }
        }

        public int COURSE_ID
        {
            get { return GetColumn<int>("COURSE_ID"); }
            set { SetColumn("COURSE_ID", value); }
        }

        /// <summary>
        /// Virtual, as is ENDDATETIME, so a derived class can change how the session times are read
        /// or written.
        /// </summary>
        public virtual DateTime STARTDATETIME
        {
            get { return GetColumn<DateTime>("STARTDATETIME"); }
            set { SetColumn("STARTDATETIME", value); }
        }

        public virtual DateTime ENDDATETIME
        {
            get { return GetColumn<DateTime>("ENDDATETIME"); }
            set { SetColumn("ENDDATETIME", value); }
        }

        /// <summary>
        /// The only string accessor here with a setter, so the session ID can be assigned from
        /// text.
        /// </summary>
        public virtual string s_CLASSSESSIONID
        {
            get { return GetString("CLASSSESSIONID"); }
            set { SetString("CLASSSESSIONID", value); }
        }

        public string s_LOCATION_ID
        {
            get { return GetString("LOCATION_ID"); }
        }

        public string s_TRAINER_ID
        {
            get { return GetString("TRAINER_ID"); }
        }

        public string s_COURSE_ID
        {
            get { return GetString("COURSE_ID"); }
        }

        public string s_STARTDATETIME
        {
            get { return GetString("STARTDATETIME"); }
        }

        public string s_ENDDATETIME
        {
            get { return GetString("ENDDATETIME"); }
        }
    }
}
