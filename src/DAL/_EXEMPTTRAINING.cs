/*
 * Reads the EXEMPTTRAINING view with no key, typing a completion date and a course version; both
 * are virtual, so a derived class can override them.
 */
using System;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the EXEMPTTRAINING view.
    /// </summary>
    public abstract class _EXEMPTTRAINING : BusinessEntity
    {
        public _EXEMPTTRAINING()
        {
            this.QuerySource = "EXEMPTTRAINING";
        }

        public virtual DateTime COMPLETIONDATE
        {
            get { return GetColumn<DateTime>("COMPLETIONDATE"); }
            set { SetColumn("COMPLETIONDATE", value); }
        }

        public virtual int COURSEVERSION
        {
            get { return GetColumn<int>("COURSEVERSION"); }
            set { SetColumn("COURSEVERSION", value); }
        }
    }
}
