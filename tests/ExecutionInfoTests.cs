/*
 * Checks the text form of execution info: job name and tag lead, and times that were not measured
 * show a question mark.
 */
using Intel.DAL.Services.Job;
using Xunit;

namespace Intel.DAL.Services.Job.Tests
{
    public class ExecutionInfoTests
    {
        [Fact]
        public void ToStringShowsAQuestionMarkForWhatWasNotMeasured()
        {
            ExecutionInfo info = new ExecutionInfo();
            info.JobName = "ReadRegisters";
            info.Tag = "boot";
            info.DecompositionThrottledTime = 42;

            string text = info.ToString();

            Assert.StartsWith("Name ReadRegisters, Tag boot,", text);
            // The assertions also fix the spacing: a space before ms after a question mark, and
            // none after a measured number.
            Assert.Contains("WbDecorationStarvedTime ? ms", text);
            Assert.Contains("DecompositionThrottledTime 42ms", text);
        }
    }
}
