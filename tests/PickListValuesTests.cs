/*
 * Checks how pick list values behave against the database. Small helpers insert pick list values
 * and link them to a person, and those links feed the JOBROLES column of the personnel view. The
 * tests cover how saving or deleting a value rebuilds that summary, the modify-records privilege
 * check on save, the TrainingStatusExempt lookup, and how DataUpdate4 renumbers sort values and
 * reports a failed connection.
 */
using System;
using MyGeneration.dOOdads;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.BLL;
using TelreRo.TrainingManager.BLL.DataUpdates;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class PickListValuesTests : DatabaseTest
    {
        /// <summary>
        /// Inserts a row on the given pick list and returns the key the database generates through
        /// RETURNING. A null sortValue is stored as null.
        /// </summary>
        private static int value(int pickList, string text, int? sortValue = null)
        {
            return (int)Sql("INSERT INTO \"PickListValues\" (\"PickList_ID\", \"DisplayText\", \"SortValue\") VALUES (@p0, @p1, @p2) RETURNING \"PickListValueID\"", pickList, text, sortValue);
        }

        /// <summary>
        /// Returns the same value ID it links, so a call can feed straight into LoadByPrimaryKey.
        /// </summary>
        private static int link(int personnelID, int pickListValueID)
        {
            Sql("INSERT INTO \"PersonnelJobFunctions\" (\"Personnel_ID\", \"PickListValue_ID\") VALUES (@p0, @p1)", personnelID, pickListValueID);
            return pickListValueID;
        }

        /// <summary>
        /// Pick list 3 is the one whose changes rebuild JOBROLES. The second test shows that
        /// renaming a value on list 4 leaves it DBNull.
        /// </summary>
        private static int jobRole(int personnelID, string text)
        {
            return link(personnelID, value(3, text));
        }

        /// <summary>
        /// Reads the summary from the first row of the view built for this person. It is DBNull
        /// until a rebuild has run.
        /// </summary>
        private static object jobRoles(int personnelID)
        {
            return new PersonnelDataViewWithJobRoles(personnelID).DefaultView[0]["JOBROLES"];
        }

        [Fact]
        public void EditingOrDeletingAJobRoleRebuildsTheSummariesOfItsPeople()
        {
            int person = NewPerson();
            PickListValues role = new PickListValues();
            // Loading by the ID that jobRole returns makes the later Save update the existing row
            // instead of inserting a new one.
            role.LoadByPrimaryKey(jobRole(person, "Operator"));
            jobRole(person, "Auditor");
            role.DisplayText = "Lead operator";
            role.Save();
            // The renamed role keeps its place ahead of Auditor in the comma-separated summary.
            Assert.Equal("Lead operator, Auditor", jobRoles(person));
            // Deleting the value also rebuilds the summary, which leaves only the remaining role.
            role.MarkAsDeleted();
            role.Save();
            Assert.Equal("Auditor", jobRoles(person));
        }

        [Fact]
        public void OnlyJobRolesRebuildAndOnlyAdministratorsSkipThePrivilege()
        {
            int person = NewPerson();
            PickListValues location = new PickListValues();
            location.LoadByPrimaryKey(link(person, value(4, "Hall")));
            location.DisplayText = "Main hall";
            location.Save();
            // A rename on pick list 4 triggers no rebuild, so the summary is still null.
            Assert.Equal(DBNull.Value, jobRoles(person));

            PickListValues role = new PickListValues();
            role.LoadByPrimaryKey(jobRole(person, "Operator"));
            role.DisplayText = "Welder";
            // Without the privilege a plain Save is refused, while SaveAsAdministrator(true) goes
            // ahead.
            Authorization.CanModifyRecords = false;
            Assert.Throws<TrainingRecordAccessDeniedException>(() => role.Save());
            role.SaveAsAdministrator(true);
            // The rebuild covers every value linked to the person, so the earlier location rename
            // shows up next to the new role.
            Assert.Equal("Main hall, Welder", jobRoles(person));
        }

        [Fact]
        public void TrainingStatusExemptFindsTheExemptValueOfPickListZero()
        {
            // With no value present the property yields -1, and an "Exempt" value on pick list 1
            // is ignored. Only pick list 0 counts.
            Assert.Equal(-1, PickListValues.TrainingStatusExempt);
            value(1, "Exempt");
            Assert.Equal(-1, PickListValues.TrainingStatusExempt);
            int exempt = value(0, "Exempt");
            Assert.Equal(exempt, PickListValues.TrainingStatusExempt);
        }

        [Fact]
        public void DataUpdate4RenumbersJobRolesAndPickListFive()
        {
            // The first run has no list 5 rows. The rows are then inserted with sort values 30, 10
            // and 20, out of ID order.
            DataUpdate4.Execute();
            int c = value(5, "c", 30), a = value(5, "a", 10), b = value(5, "b", 20);
            value(3, "Tester", 9);
            DataUpdate4.Execute();
            PickListValues values = new PickListValues();
            foreach (int id in new[] { a, b, c })
            {
                values.LoadByPrimaryKey(id);
                // After the second run the values follow their old sort order from zero: a (10)
                // becomes 0, b (20) becomes 1 and c (30) becomes 2.
                Assert.Equal(Array.IndexOf(new[] { a, b, c }, id), values.SortValue);
            }
            PickListValues roles = new PickListValues();
            roles.Where.PickList_ID.Value = 3;
            roles.Where.PickList_ID.Operator = WhereParameter.Operand.Equal;
            roles.Query.Load();
            roles.Sort = "SortValue";
            // Once sorted by SortValue, every job role, the Tester row included, must hold 0, 1, 2
            // and so on without gaps.
            for (int i = 0; i < roles.RowCount; i++, roles.MoveNext())
                Assert.Equal(i, roles.SortValue);

            // Pointing the connection at a database that does not exist makes Execute throw an
            // ApplicationException with the "DataUpdate4 failed." prefix.
            TelreRoDatabase.ConnectionString = "DataSource=localhost;Database=missing.fdb;User=SYSDBA;Password=none";
            Assert.StartsWith("DataUpdate4 failed.  ", Assert.Throws<ApplicationException>(() => DataUpdate4.Execute()).Message);
        }
    }
}
