/*
 * Derives a training status label, "Untrained", "Overdue", "Up to date" or "Exempt", from a
 * person's trained, exempt and required course versions and dates, where -1 means no version.
 * retrainingType picks the rules: 0 compares versions, 1 compares dates, and 2 combines versions
 * with an expiration date.
 */
using System;

namespace TelreRo.TrainingManager.BLL
{
    public class TrainingStatus
    {
        /// <summary>
        /// Transcript status numbers that the status report filters on.
        /// </summary>
        public enum ValidTrainingStatusValues
        {
            /// <summary>
            /// Takes its number from Transcript.Status.Enrolled, so both stay the same value.
            /// </summary>
            Enrolled = (int)Transcript.Status.Enrolled
        };

        public static string GetStatus(int retrainingType, int unitType, int unitValue, int requiredVersion
            , int trainedVersion, DateTime trainedDate, DateTime expirationDate, DateTime initialDueDate
            , DateTime exemptDate, int exemptVersion)
        {
            String NotTrainedOntimeStatus = "Overdue";
            String TrainedinTimeStatus = "Up to date";
            String UntrainedStatus = "Untrained";
            String ExemptStatus = "Exempt";

            // With neither a trained nor an exempt version only the initial due date decides, for
            // every retraining type; e.g. a due date of today gives "Untrained", yesterday gives
            // "Overdue".
            bool untrained = exemptVersion == -1 && trainedVersion == -1;

            if (untrained && initialDueDate >= DateTime.Today)
                return UntrainedStatus;

            if (untrained && initialDueDate < DateTime.Today)
                return NotTrainedOntimeStatus;

            switch (retrainingType)
            {
                case 0:
                    #region Versions
                    // e.g. exemptVersion 2 with trainedVersion 1 gives "Exempt"; exemptVersion 1
                    // with trainedVersion 2 falls through to "Up to date".
                    if (exemptVersion >= trainedVersion && exemptVersion > -1)
                        return ExemptStatus;

                    if (initialDueDate >= DateTime.Today
                        && trainedVersion == -1)
                        return UntrainedStatus;

                    if (trainedVersion > -1)
                        return TrainedinTimeStatus;

                    return NotTrainedOntimeStatus;
                    #endregion Versions
                case 2:
                    #region Fixed Dates
                    if ((exemptVersion >= requiredVersion)
                        && (exemptVersion >= trainedVersion))
                        return ExemptStatus;

                    // Exempt also applies when the exemption version is not below the trained
                    // version and the expiration date has not passed.
                    if (exemptVersion >= trainedVersion && expirationDate >= DateTime.Today)
                        return ExemptStatus;

                    // e.g. requiredVersion 3, trainedVersion 2, no exemption and an expiration
                    // date last week gives "Overdue"; with an expiration date next week it gives
                    // "Up to date".
                    if (trainedVersion >= requiredVersion || expirationDate >= DateTime.Today)
                        return TrainedinTimeStatus;

                    return NotTrainedOntimeStatus;
                    #endregion Fixed Dates
                case 1:
                    #region Expiration Period

                    // Exempt needs the exemption to fall between the training date and the
                    // expiration date, with expiration not yet passed; otherwise only the
                    // expiration date decides.
                    if (exemptDate <= expirationDate && trainedDate <= exemptDate && expirationDate >= DateTime.Today)
                        return ExemptStatus;
                    else if (expirationDate >= DateTime.Today)
                        return TrainedinTimeStatus;

                    return NotTrainedOntimeStatus;
                    #endregion Expiration Period
            }//end case

            // Any other retraining type reports "Overdue".
            return NotTrainedOntimeStatus;
        }
    }
}
