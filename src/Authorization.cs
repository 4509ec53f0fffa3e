using System.Security;
using TelreRo.Common.Forms;

namespace TelreRo.TrainingManager.BLL
{
    /// <summary>
    /// Guards the changes to training records.
    /// </summary>
    public class Authorization
    {
        private const string accessDeniedMessage = "You do not have the privileges to modify training records.";

        /// <summary>
        /// Set by the application after its own sign-in, when the signed-in user may modify
        /// records; nothing grants it by default.
        /// </summary>
        public static bool CanModifyRecords { get; set; }

        /// <summary>
        /// Throws TrainingRecordAccessDeniedException when the signed-in user may not modify
        /// records.
        /// </summary>
        public static void CheckModifyPriviliges()
        {
            if (!CanModifyRecords)
                throw new TrainingRecordAccessDeniedException(accessDeniedMessage);
        }

        public static void DisplayAccessDeniedMessage()
        {
            MessageBoxInformation.Show(accessDeniedMessage, "Access denied");
        }
    }

    /// <summary>
    /// Raised by Authorization when the signed-in user may not modify training records.
    /// </summary>
    public class TrainingRecordAccessDeniedException : SecurityException
    {
        public TrainingRecordAccessDeniedException(string s) : base(s)
        {
        }
    }
}
