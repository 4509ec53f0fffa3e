/*
 * Maps the FileAttachments table keyed on FileAttachmentID, with a picture flag stored as a short,
 * the file name, and a Firebird integer parameter for that key.
 */
using FirebirdSql.Data.FirebirdClient;
using MyGeneration.dOOdads;

namespace TelreRo.TrainingManager.DAL
{
    /// <summary>
    /// Generated-style data class for the FileAttachments table.
    /// </summary>
    public abstract class _FileAttachments : BusinessEntity
    {
        public _FileAttachments()
        {
            this.QuerySource = "FileAttachments";
            this.PrimaryKey = "FileAttachmentID";
        }

        public short IsPicture
        {
            get { return GetColumn<short>("IsPicture"); }
            set { SetColumn("IsPicture", value); }
        }

        public virtual string FileName
        {
            get { return GetColumn<string>("FileName"); }
            set { SetColumn("FileName", value); }
        }

        public class Parameters
        {
            public static FbParameter FileAttachmentID
            {
                get { return new FbParameter("@FileAttachmentID", FbDbType.Integer); }
            }
        }
    }
}
