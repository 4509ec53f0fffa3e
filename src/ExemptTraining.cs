/*
 * Exempt training data object bound to the shared connection string; it replaces null completion
 * dates and versions with sentinel values.
 */
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using System;

namespace TelreRo.TrainingManager.BLL
{
    public class ExemptTraining : TelreRo.TrainingManager.DAL._EXEMPTTRAINING
    {
        public ExemptTraining()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }

        /// <summary>
        /// A null completion date reads as DateTime.MinValue, so the greater-than scan in
        /// setExemptFieldValues never picks it as the latest date.
        /// </summary>
        public override DateTime COMPLETIONDATE
        {
            get
            {
                if (IsColumnNull("COMPLETIONDATE"))
                {
                    return  DateTime.MinValue;
                }
                else return 
                    base.COMPLETIONDATE;
            }
            set
            {
                base.COMPLETIONDATE = value;
            }
        }

       
        /// <summary>
        /// A null version reads as -1, the same value the status calculation uses for no version.
        /// </summary>
        public override int COURSEVERSION
        {
            get
            {
                if (IsColumnNull("COURSEVERSION"))
                {
                    return  -1; 
                }
                else return 
                base.COURSEVERSION; 
            }
            set
            {
                base.COURSEVERSION = value; 
            }
        }
    }
}
