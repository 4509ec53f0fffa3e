using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
    /// <summary>
    /// Person record, with the job-role summary that the people view shows.
    /// </summary>
    public class Personnel : _Personnel
    {
        public enum Status
        {
            Active = 1
        };

        public Personnel()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }

        /// <summary>
        /// Rebuilds the job-role summary of each person linked to the pick-list value through
        /// PersonnelJobFunctions, from the job roles that still exist.
        /// </summary>
        public static void UpdateRelatedJobRoles(int pickListValueID)
        {
            PersonnelJobFunctions links = new PersonnelJobFunctions();
            links.Where.PickListValue_ID.Value = pickListValueID;
            links.Where.PickListValue_ID.Operator = WhereParameter.Operand.Equal;
            if (!links.Query.Load())
                return;

            do
            {
                Personnel person = new Personnel();
                person.LoadByPrimaryKey(links.Personnel_ID);
                person.JobRoles = jobRoleSummary(links.Personnel_ID);
                person.Save();
            }
            while (links.MoveNext());
        }

        /// <summary>
        /// The display texts of the person's job roles, separated by commas.
        /// </summary>
        private static string jobRoleSummary(int personnelID)
        {
            string summary = string.Empty;
            PersonnelJobFunctions jobFunctions = new PersonnelJobFunctions();
            jobFunctions.Where.Personnel_ID.Value = personnelID;
            jobFunctions.Where.Personnel_ID.Operator = WhereParameter.Operand.Equal;
            if (jobFunctions.Query.Load())
            {
                do
                {
                    PickListValues jobRole = new PickListValues();
                    if (jobRole.LoadByPrimaryKey(jobFunctions.PickListValue_ID))
                        summary += (summary.Length == 0 ? string.Empty : ", ") + jobRole.DisplayText;
                }
                while (jobFunctions.MoveNext());
            }
            return summary;
        }
    }
}
