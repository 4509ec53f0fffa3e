/*
 * Reads the TRANSCRIPTVIEW view with no key, typing STARTDATETIME. Its WhereClause filters on
 * CLASSSESSIONID and STATUSVALUE, for example to get the transcripts of one session in one status.
 */
using System;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the TRANSCRIPTVIEW view.
    /// </summary>
    public abstract class _TRANSCRIPTVIEW : BusinessEntity
    {
        public _TRANSCRIPTVIEW()
        {
            this.QuerySource = "TRANSCRIPTVIEW";
        }

        public DateTime STARTDATETIME
        {
            get { return GetColumn<DateTime>("STARTDATETIME"); }
            set { SetColumn("STARTDATETIME", value); }
        }

        public class WhereClause : MyGeneration.dOOdads.WhereClause
        {
            public WhereParameter CLASSSESSIONID { get { return Parameter("CLASSSESSIONID"); } }
            public WhereParameter STATUSVALUE { get { return Parameter("STATUSVALUE"); } }
        }

        /// <summary>
        /// Each access goes through WhereOf, typed to the nested WhereClause; neither filter column
        /// has a typed property here.
        /// </summary>
        public WhereClause Where
        {
            get { return WhereOf<WhereClause>(); }
        }
    }
}
