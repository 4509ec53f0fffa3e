/*
 * Wraps the class sessions view on the shared connection string and reads its columns the way
 * ClassSessions does: an empty ID reads as "[New Session]", empty start and end times read as
 * DateTime.Now, and empty foreign keys read as null. Clearing a key writes DBNull directly into
 * the DataTable row matched by CLASSSESSIONID.
 */
using System;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using System.Data;

namespace TelreRo.TrainingManager.BLL
{
    public class ClassSessionsDataView:_CLASSSESSIONSVIEW
    {
        public ClassSessionsDataView()
        {
			this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
        }

        public object NullableLocationID
        {
            get
            {
                if (s_LOCATION_ID.Length == 0)
                    return null;
                return (base.LOCATION_ID);
            }
            set
            {
                // The table row is found with DataTable.Select on the current row's
                // CLASSSESSIONID, and [0] takes the first match, so a filter that finds no row
                // throws IndexOutOfRangeException.
                if (value == null || value.ToString() == string.Empty)
                    base.DefaultView.Table.Select("CLASSSESSIONID = " + CLASSSESSIONID)[0]["LOCATION_ID"] = DBNull.Value;    
                else
                    LOCATION_ID = Convert.ToInt32(value);
            }
        }

        public object NullableTrainerID
        {
            get
            {
                if (s_TRAINER_ID.Length == 0)
                    return null;
                return (base.TRAINER_ID);
            }
            set
            {
                // Same direct-table clear as NullableLocationID, applied to TRAINER_ID.
                if (value == null || value.ToString() == string.Empty)
                    base.DefaultView.Table.Select("CLASSSESSIONID = " + CLASSSESSIONID)[0]["TRAINER_ID"] = DBNull.Value;
                else
                    TRAINER_ID = Convert.ToInt32(value);
            }
        }

        public object NullableCourseID
        {
            get
            {
                if (s_COURSE_ID.Length == 0)
                    return null;
                return (base.COURSE_ID);
            }
            set
            {
                // Same direct-table clear as NullableLocationID, applied to COURSE_ID.
                if (value == null || value.ToString() == string.Empty)
                    base.DefaultView.Table.Select("CLASSSESSIONID = " + CLASSSESSIONID)[0]["COURSE_ID"] = DBNull.Value;
                else
                    COURSE_ID = Convert.ToInt32(value);
            }
        }

        public override string s_CLASSSESSIONID
        {
            get
            {
                if (string.IsNullOrEmpty(base.s_CLASSSESSIONID))
                    return "[New Session]";
                else
                    return base.s_CLASSSESSIONID;
            }
            set
            {
                base.s_CLASSSESSIONID = value;
            }
        }

        public override DateTime STARTDATETIME
        {
            get
            {
                // An unset start or end time reads as the current moment instead of the value of a
                // null column.
                if (string.IsNullOrEmpty(s_STARTDATETIME))
                    return DateTime.Now;
                return base.STARTDATETIME;
            }
            set
            {
                base.STARTDATETIME = value;
            }
        }

        public override DateTime ENDDATETIME
        {
            get
            {
                if (string.IsNullOrEmpty(s_ENDDATETIME))
                    return DateTime.Now;
                return base.ENDDATETIME;
            }
            set
            {
                base.ENDDATETIME = value;
            }
        }
    }
}
