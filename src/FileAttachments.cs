using System;
using System.Data;
using System.IO;
using TelreRo.Common;
using TelreRo.Common.DAL;
using TelreRo.TrainingManager.DAL;
using MyGeneration.dOOdads;
using System.Collections.Specialized;


namespace TelreRo.TrainingManager.BLL
{
	/// <summary>
	/// File attachment rows, with a temporary ID that tracks new rows until they are saved.
	/// </summary>
	public class FileAttachments : TelreRo.TrainingManager.DAL._FileAttachments
	{
        /// <summary>
        /// Next temporary ID to hand out; it restarts at 0 whenever the tempID column is created.
        /// </summary>
        int tempid;
        public FileAttachments()
        {
            this.ConnectionString = TelreRoDatabase.ConnectionString;
        }

        /// <summary>
        /// Exposes the stored short flag as a bool: 1 means true and any other value means false.
        /// Setting it writes 1 or 0.
        /// </summary>
        public bool IsPicture
        {
            get
            {
                return base.IsPicture == 1;
            }
            set
            {
                if (value)
                {
                    base.IsPicture = 1;
                }
                else
                {
                    base.IsPicture = 0;
                }
            }
        }

        /// <summary>
        /// The getter returns only the name part of the stored path, so "C:\docs\a.pdf" gives
        /// "a.pdf". The setter stores the full value.
        /// </summary>
        public override string FileName
        {
            get
            {
                //we strip the path off of the the file name
                //so that we return just the file name portion
                FileInfo fileInfo = new FileInfo(base.FileName);
                return fileInfo.Name;
            }
            set
            {
                base.FileName = value;
            }
        }

        /// <summary>
        /// Full stored path, as opposed to the name-only FileName.
        /// </summary>
        public string FilePath
        {
            get
            {
                return base.FileName;
            }
        }
    

        /// <summary>
        /// Each new row gets a sequential tempID (0, 1, 2…), so callers can pair it with their own
        /// objects before a primary key exists.
        /// </summary>
        public override void AddNew()
        {
            base.AddNew();
            //need a way to track newly added rows so that
            //they can be related to rows in objects collection
            //primary keys aren't accessible for new rows
            addTempColumnIfMissing();
            this.DataRow["tempID"] = tempid;
            tempid ++;
        }

        /// <summary>
        /// The modify-privilege check runs before anything else. The tempID column is dropped
        /// before saving so that it is never written to the table; after a save, the temporary IDs
        /// are gone.
        /// </summary>
        public override void Save()
        {
            Authorization.CheckModifyPriviliges();
            //the FileAttachment table does not allow nulls
            //therefore remove unused columns so that
            //they don't get try to save null values
            if (DataTable.Columns.Contains("tempID"))
            {
                DataTable.Columns.Remove(DataTable.Columns["tempID"]);
            }
            base.Save();
        }
        
        //used to match rows in database with rows in object collection
        //for new rows with no primary key
        public int TemporaryID
        {
            get
            {
                 // Reading this property creates the column if needed, so it returns -1 instead of
                 // failing for rows added before the column existed.
                 addTempColumnIfMissing();
                if (this.DataRow["tempID"] == System.DBNull.Value)
                {
                    return -1;
                }
                else return Convert.ToInt32(this.DataRow["tempID"]);
            }
        }

        /// <summary>
        /// Adding the column also resets the counter, so IDs are unique only within one column
        /// lifetime.
        /// </summary>
        private void addTempColumnIfMissing()
        {
            if (!this.DataTable.Columns.Contains("tempID"))
            {
                this.DataTable.Columns.Add("tempID", Type.GetType("System.Int32"));
                tempid = 0;
            }
        }


        /// <summary>
        /// Deletes one attachment through the PD_FILEATTACHMENTS procedure and returns the value
        /// from the non-query call.
        /// </summary>
        public static int DeleteFile(int FileAttachmentID) 
        { 
			ListDictionary parameterList = new ListDictionary();
			parameterList.Add(BLL.FileAttachments.Parameters.FileAttachmentID, FileAttachmentID);

			FileAttachments fileAttachments = new FileAttachments();
			return fileAttachments.LoadFromSqlNoExec("PD_FILEATTACHMENTS", parameterList);
			}	
	}
}
