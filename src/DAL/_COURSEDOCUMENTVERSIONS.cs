/*
 * Maps the COURSEDOCUMENTVERSIONS view, whose rows pair a course ID and version number with that
 * version's document version text and expiration date. Each value is read and written by its
 * upper-case column name. No primary key is named and there is no key lookup of its own.
 */
using System;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the COURSEDOCUMENTVERSIONS view.
    /// </summary>
    public abstract class _COURSEDOCUMENTVERSIONS : BusinessEntity
    {
        public _COURSEDOCUMENTVERSIONS()
        {
            this.QuerySource = "COURSEDOCUMENTVERSIONS";
        }

        public int COURSE_ID
        {
            get { return GetColumn<int>("COURSE_ID"); }
            set { SetColumn("COURSE_ID", value); }
        }

        public int COURSEVERSION
        {
            get { return GetColumn<int>("COURSEVERSION"); }
            set { SetColumn("COURSEVERSION", value); }
        }

        public string COURSEDOCVERSION
        {
            get { return GetColumn<string>("COURSEDOCVERSION"); }
            set { SetColumn("COURSEDOCVERSION", value); }
        }

        public DateTime EXPIRATIONDATE
        {
            get { return GetColumn<DateTime>("EXPIRATIONDATE"); }
            set { SetColumn("EXPIRATIONDATE", value); }
        }
    }
}
