/*
 * Saves pick list values and keeps personnel job-role summaries in step. When a value of pick list
 * 3 is modified or deleted, its ID is captured before the save and passed to
 * Personnel.UpdateRelatedJobRoles afterwards. Save checks modify privileges while
 * SaveAsAdministrator does not, and TrainingStatusExempt caches the ID of the "Exempt" value of
 * pick list 0.
 */
using System;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using System.Data;

namespace TelreRo.TrainingManager.BLL
{
    public class PickListValues : _PickListValues
    {
        /// <summary>
        /// Set only by checkIfJobRoleSummaryRequiresUpdate, which sets it to -1 when no update is
        /// needed.
        /// </summary>
        private int IDToSave;

        public PickListValues()
        {
            this.ConnectionString = TelreRo.Common.DAL.TelreRoDatabase.ConnectionString;
        }
        public override void Save()
        {
            // The check runs before base.Save, because it reads row state and original values that
            // the save changes.
            bool RequiresJobRoleSummaryUpdate = checkIfJobRoleSummaryRequiresUpdate();
            Save(RequiresJobRoleSummaryUpdate);
        }
        /// <summary>
        /// Passing true directly relies on IDToSave having been set by an earlier check on this
        /// instance.
        /// </summary>
        public void Save(bool RequiresJobRoleSummaryUpdate)
        {
            Authorization.CheckModifyPriviliges();
            base.Save();
            if (RequiresJobRoleSummaryUpdate)
                Personnel.UpdateRelatedJobRoles(IDToSave);
        }
        public void SaveAsAdministrator(bool RequiresJobRoleSummaryUpdate)
        {
            base.Save();
            if (RequiresJobRoleSummaryUpdate)
                Personnel.UpdateRelatedJobRoles(IDToSave);
        }
        private bool checkIfJobRoleSummaryRequiresUpdate()
        {
            IDToSave = -1;

            if (RowState() == DataRowState.Deleted)
            {
                // A deleted row's current values can't be read, so the pick list and the value ID
                // both come from the Original version.
                if (Convert.ToInt32(DataRow["PickList_ID", DataRowVersion.Original]) == 3)
                {
                    IDToSave = Convert.ToInt32(DataRow["PickListValueID", DataRowVersion.Original]);
                    return true;
                }
            }
            else if (RowState() == DataRowState.Modified)
            {
                if (PickList_ID == 3)
                {
                    IDToSave = PickListValueID;
                    return true;
                }
            }
            // Added and unchanged rows, and rows of any other pick list, need no job-role update.
            return false;
        }

        #region Data Related Stored Properties
        //Provide an ID for each data related picklist value that will require
        //localized display.

        public static int TrainingStatusExempt
        {
            get
            {
                // -1 means either not loaded yet or not found, so a missing "Exempt" value is
                // queried again on every read.
                if (trainingStatusExempt < 0)
                {
                    PickListValues obj = new PickListValues();
                    obj.Where.PickList_ID.Value = 0;
                    obj.Where.PickList_ID.Operator = WhereParameter.Operand.Equal;
                    obj.Where.PickList_ID.Conjuction = WhereParameter.Conj.And;
                    obj.Where.DisplayText.Value = "Exempt";
                    obj.Where.DisplayText.Operator = WhereParameter.Operand.Equal;
                    obj.Where.DisplayText.Conjuction = WhereParameter.Conj.And;
                    obj.Query.Load();

                    if (obj.RowCount > 0)
                    {
                        trainingStatusExempt = obj.PickListValueID;
                    }
                    else
                    {
                        trainingStatusExempt = -1;
                    }
                }

                return trainingStatusExempt;
            }
        }

        #endregion
        #region Data Related Stored private fields

        private static int trainingStatusExempt = -1;

        #endregion
    }
}
