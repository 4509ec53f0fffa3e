/*
 * Renumbers the sort values of pick lists 3 and 5 so that each list runs 0, 1, 2 and on in its
 * existing order.
 */
using System;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using TelreRo.TrainingManager.BLL;

namespace TelreRo.TrainingManager.BLL.DataUpdates
{
    public class DataUpdate4
    {
        public DataUpdate4()
        { }

        public static void Execute()
        {
            try
            {
                updatePickListSortValues(3);
                updatePickListSortValues(5);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as ApplicationException carrying only the original
                // message, prefixed with the update's name.
                throw new ApplicationException("DataUpdate4 failed.  " + ex.Message);
            }
        }
        private static void updatePickListSortValues(int PickListID)
        {
            PickListValues obj = new PickListValues();
            obj.Where.PickList_ID.Value = PickListID;
            obj.Where.PickList_ID.Operator = WhereParameter.Operand.Equal;
            obj.Query.Load();
            obj.Sort = "SortValue";
            // The do-while writes to the current row before testing MoveNext, so an empty list has
            // to return here.
            if (obj.RowCount == 0)
                return;

            int i = 0;
            do
            {
                // e.g. sort values 5, 10, 40 become 0, 1, 2.
                obj.SortValue = i;
                i++;
            } while (obj.MoveNext());
            // Saved without a privilege check and with false, so no job-role summary update runs,
            // even for pick list 3.
            obj.SaveAsAdministrator(false);
        }
    }
}
