using System;
using TelreRo.TrainingManager.BLL;
using Xunit;

namespace TelreRo.TrainingManager.Tests
{
    public class TrainingStatusTests
    {
        [Fact]
        public void GetStatus()
        {
            Assert.Equal("Untrained", TrainingStatus.GetStatus(0, 0, 0, 1, -1, DateTime.MinValue, DateTime.MinValue, DateTime.Today, DateTime.MinValue, -1));
        }
    }
}
