/*
 * Reads the schema version table and also serves as the object for ad hoc raw SQL lookups;
 * DatabaseVersion returns the highest stored schema version, or 0 for an empty table.
 */
using System;
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using System.Windows.Forms;

namespace TelreRo.TrainingManager.BLL
{
    public class SchemaVersion : TelreRo.TrainingManager.DAL._SchemaVersion
    {
        public SchemaVersion()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }

        public static int DatabaseVersion
        {
            get
            {
                SchemaVersion sysVersion = new SchemaVersion();
                sysVersion.LoadAll();
                sysVersion.Sort = "SchemaVersion DESC";

                if (sysVersion.RowCount == 0)
                {
                    return 0;
                }

                return sysVersion.SchemaVersion;
            }
        }

        /// <summary>
        /// Builds a SELECT on the given table and column, quoting both identifiers with embedded
        /// double quotes doubled and passing the value through EscapeApostrophes. It returns the
        /// first column of the first matching row as an integer, or -1 when nothing matches. Any
        /// failure, including a non-numeric first column, surfaces as a plain Exception.
        /// </summary>
        public static int LookUpValue(string tableName, string fieldName, string fieldValue)
        {
            try
            {
                //query the database directly to retrieve an ID for the given field value
                SchemaVersion sysVersion = new SchemaVersion();
                string sql = "SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\" WHERE \"" + fieldName.Replace("\"", "\"\"") + "\" = '" + Utilities.EscapeApostrophes(fieldValue) + "'";
                sysVersion.LoadFromRawSql(sql);

                if (sysVersion.RowCount > 0)
                {
                    return Convert.ToInt32(sysVersion.DefaultView.Table.Rows[0][0]);
                }

                return -1;
            }
            catch
            {
                throw new Exception("Direct database lookup failed for LookUpValue.");
            }
        }
    }
}
