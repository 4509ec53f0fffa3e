/*
 * Maps the CourseVersionHistory table, with one row per course version. Each row holds an
 * effective date, expiration, retraining flag, document number, title and version, and creation
 * and update stamps. The constructor names the CourseVersionHistoryID key, though no property or
 * key lookup for that column is given here. The nested WhereClause filters on Course_ID and
 * CourseVersion, which together narrow rows to a given version of a course.
 */
using System;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the CourseVersionHistory table.
    /// </summary>
    public abstract class _CourseVersionHistory : BusinessEntity
    {
        public _CourseVersionHistory()
        {
            this.QuerySource = "CourseVersionHistory";
            this.PrimaryKey = "CourseVersionHistoryID";
        }

        public int Course_ID
        {
            get { return GetColumn<int>("Course_ID"); }
            set { SetColumn("Course_ID", value); }
        }

        /// <summary>
        /// Virtual, like EffectiveDate, so a derived class can change how the version number and
        /// its effective date are handled.
        /// </summary>
        public virtual int CourseVersion
        {
            get { return GetColumn<int>("CourseVersion"); }
            set { SetColumn("CourseVersion", value); }
        }

        public virtual DateTime EffectiveDate
        {
            get { return GetColumn<DateTime>("EffectiveDate"); }
            set { SetColumn("EffectiveDate", value); }
        }

        /// <summary>
        /// A short used as a flag, so callers compare it with numbers rather than true and false;
        /// s_RetrainingRequired gives its GetString form.
        /// </summary>
        public short RetrainingRequired
        {
            get { return GetColumn<short>("RetrainingRequired"); }
            set { SetColumn("RetrainingRequired", value); }
        }

        public string DocumentNumber
        {
            get { return GetColumn<string>("DocumentNumber"); }
            set { SetColumn("DocumentNumber", value); }
        }

        public string DocumentTitle
        {
            get { return GetColumn<string>("DocumentTitle"); }
            set { SetColumn("DocumentTitle", value); }
        }

        public string DocumentVersion
        {
            get { return GetColumn<string>("DocumentVersion"); }
            set { SetColumn("DocumentVersion", value); }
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

        public DateTime ExpirationDate
        {
            get { return GetColumn<DateTime>("ExpirationDate"); }
            set { SetColumn("ExpirationDate", value); }
        }

        public string s_RetrainingRequired
        {
            get { return GetString("RetrainingRequired"); }
        }

        public string s_DateCreated
        {
            get { return GetString("DateCreated"); }
        }

        public class WhereClause : MyGeneration.dOOdads.WhereClause
        {
            public WhereParameter Course_ID { get { return Parameter("Course_ID"); } }
            public WhereParameter CourseVersion { get { return Parameter("CourseVersion"); } }
        }

        /// <summary>
        /// Each access goes through WhereOf, typed to the nested WhereClause, which exposes
        /// Course_ID and CourseVersion as filter parameters.
        /// </summary>
        public WhereClause Where
        {
            get { return WhereOf<WhereClause>(); }
        }
    }
}
