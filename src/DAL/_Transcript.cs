/*
 * Maps the Transcript table keyed on TranscriptID. Each row ties a Personnel_ID to a Course_ID and
 * a ClassSession_ID, with a Status_ID, a decimal Score, and creation and update stamps.
 * LoadByPrimaryKey fetches one transcript, after which Status_ID and the other columns can be set
 * through the typed properties.
 */
using System;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the Transcript table.
    /// </summary>
    public abstract class _Transcript : BusinessEntity
    {
        public _Transcript()
        {
            this.QuerySource = "Transcript";
            this.PrimaryKey = "TranscriptID";
        }

        /// <summary>
        /// Returns LoadWhere's bool for TranscriptID equal to the argument; the example program
        /// passes the TRANSCRIPTID it read from the enrolled table.
        /// </summary>
        public bool LoadByPrimaryKey(int TranscriptID)
        {
            return LoadWhere("TranscriptID", TranscriptID);
        }

        /// <summary>
        /// Holds a status number; Transcript.Status values are cast to int before they are stored
        /// here.
        /// </summary>
        public int Status_ID
        {
            get { return GetColumn<int>("Status_ID"); }
            set { SetColumn("Status_ID", value); }
        }

        public int Course_ID
        {
            get { return GetColumn<int>("Course_ID"); }
            set { SetColumn("Course_ID", value); }
        }

        public int ClassSession_ID
        {
            get { return GetColumn<int>("ClassSession_ID"); }
            set { SetColumn("ClassSession_ID", value); }
        }

        public int Personnel_ID
        {
            get { return GetColumn<int>("Personnel_ID"); }
            set { SetColumn("Personnel_ID", value); }
        }

        public decimal Score
        {
            get { return GetColumn<decimal>("Score"); }
            set { SetColumn("Score", value); }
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

        public string s_DateCreated
        {
            get { return GetString("DateCreated"); }
        }
    }
}
