/*
 * Maps the SchemaVersion table keyed on SchemaVersionID, typing the stored SchemaVersion number as
 * an int.
 */
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the SchemaVersion table.
    /// </summary>
    public abstract class _SchemaVersion : BusinessEntity
    {
        public _SchemaVersion()
        {
            this.QuerySource = "SchemaVersion";
            this.PrimaryKey = "SchemaVersionID";
        }

        /// <summary>
        /// Shares its name with the table and reads the column of that name.
        /// </summary>
        public int SchemaVersion
        {
            get { return GetColumn<int>("SchemaVersion"); }
            set { SetColumn("SchemaVersion", value); }
        }
    }
}
