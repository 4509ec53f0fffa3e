/*
 * Drives TrainingStatus.GetStatus through a table of cases and checks the status text each case
 * returns.
 */
using System;
using TelreRo.TrainingManager.BLL;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class TrainingStatusTests
    {
        /// <summary>
        /// Dates are days from today; a version of -1 means none.
        /// </summary>
        [Theory]
        [InlineData(0, 1, -1, 0, 0, 5, 0, -1, "Untrained")]
        [InlineData(0, 1, -1, 0, 0, -5, 0, -1, "Overdue")]
        [InlineData(0, 1, 1, -10, 0, -5, -5, 2, "Exempt")]
        [InlineData(0, 2, 1, -10, 0, -5, 0, -1, "Up to date")]
        [InlineData(2, 3, 2, -10, -1, -5, 0, 3, "Exempt")]
        [InlineData(2, 3, 1, -10, 5, -5, 0, 2, "Exempt")]
        [InlineData(2, 3, 2, -10, 5, -5, 0, -1, "Up to date")]
        [InlineData(2, 3, 2, -10, -1, -5, 0, -1, "Overdue")]
        [InlineData(1, 1, 1, -10, 5, -5, -5, 1, "Exempt")]
        [InlineData(1, 1, 1, -10, 5, -5, -20, 1, "Up to date")]
        [InlineData(1, 1, 1, -10, -1, -5, 0, -1, "Overdue")]
        [InlineData(7, 1, 1, -10, 5, -5, 0, -1, "Overdue")]
        public void GetStatus(int retrainingType, int requiredVersion, int trainedVersion, int trained, int expires, int due, int exempt, int exemptVersion, string status)
        {
            DateTime today = DateTime.Today;
            // Each case becomes dates relative to today, with the two middle arguments fixed at
            // zero. For example, nothing trained with due +5 gives "Untrained", while due -5 gives
            // "Overdue". Retraining type 7 with everything else current gives "Overdue".
            Assert.Equal(status, TrainingStatus.GetStatus(retrainingType, 0, 0, requiredVersion, trainedVersion, today.AddDays(trained),
                today.AddDays(expires), today.AddDays(due), today.AddDays(exempt), exemptVersion));
        }
    }
}
