/*
 * Reads personnel with their job roles from a view on the shared connection string. Instances can
 * load one person, at construction or later, or every active person, and expose the group and
 * supervisor keys as nullable values.
 */
using System;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.BLL
{
    public class PersonnelDataViewWithJobRoles : _PERSONNELVIEWWITHJOBROLES
    {
        public PersonnelDataViewWithJobRoles()
        {
            this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
        }
        public PersonnelDataViewWithJobRoles(int personnelID)
        {
            this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
            // The query runs during construction, so the new instance already holds that person's
            // rows.
            Where.PERSONNELID.Value = personnelID;
            Where.PERSONNELID.Operator = WhereParameter.Operand.Equal;
            Query.Load();
        }

        public object NullablePersonnelGroupID
        {
            get
            {
                // Unlike the ClassSessions wrappers, this getter returns the string form, so group
                // 7 reads as "7"; setting null or an empty string clears the column, other values
                // go through Convert.ToInt32.
                if (s_PERSONNELGROUPID.Length == 0)
                    return null;
                return s_PERSONNELGROUPID;
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("PERSONNELGROUPID");
                else
                    PERSONNELGROUPID = Convert.ToInt32(value);
            }
        }

        public object NullableSupervisorID
        {
            get
            {
                // Returns the string form as well, so a supervisor ID of 15 reads as "15".
                if (s_SUPERVISOR_ID.Length == 0)
                    return null;
                return s_SUPERVISOR_ID;
            }
            set
            {
                if (value == null || value.ToString() == string.Empty)
                    SetColumnNull("SUPERVISOR_ID");
                else
                    SUPERVISOR_ID = Convert.ToInt32(value);
            }
        }

        public void LoadPersonnelByID(int personnelID)
        {
            Where.PERSONNELID.Value = personnelID;
            Where.PERSONNELID.Operator = WhereParameter.Operand.Equal;
            Query.Load();
        }

        public bool LoadActive()
        {
            // Filters on Personnel.Status.Active and returns the boolean from Query.Load.
            Where.PERSONNELSTATUSID.Value = Personnel.Status.Active;
            Where.PERSONNELSTATUSID.Operator = WhereParameter.Operand.Equal;
            return Query.Load();
        }
    }
}
