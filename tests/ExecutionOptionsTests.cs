/*
 * Tests advanced options, a name-to-value map on execution options, and Copy, which must give the
 * copy a map of its own.
 */
using Intel.DAL.Services.Job;
using Xunit;

namespace Intel.DAL.Services.Job.Tests
{
    public class ExecutionOptionsTests
    {
        [Fact]
        public void AdvancedOptionIsTrueOnlyForABooleanTrue()
        {
            ExecutionOptions options = new ExecutionOptions();
            Assert.Null(options.GetAdvancedOption("Verify"));
            Assert.False(options.IsAdvancedOptionTrue("Verify"));

            options.SetAdvancedOption("Verify", true);
            // The string "true" is stored as given but does not count as true; only a boolean true
            // does.
            options.SetAdvancedOption("Trace", "true");
            Assert.True(options.IsAdvancedOptionTrue("Verify"));
            Assert.False(options.IsAdvancedOptionTrue("Trace"));
            Assert.Equal("true", options.GetAdvancedOption("Trace"));
        }

        [Fact]
        public void CopyKeepsTheOptionsInADictionaryOfItsOwn()
        {
            ExecutionOptions options = new ExecutionOptions();
            options.ExecuteImmediate = true;
            options.SetAdvancedOption("Verify", true);

            ExecutionOptions copy = options.Copy();
            copy.SetAdvancedOption("Verify", false);
            copy.SetAdvancedOption("Trace", true);

            Assert.True(copy.ExecuteImmediate);
            Assert.True(options.IsAdvancedOptionTrue("Verify"));
            Assert.Null(options.GetAdvancedOption("Trace"));
            // A fresh options object has no map at all, and copying it keeps the map null rather
            // than creating an empty one.
            Assert.Null(new ExecutionOptions().Copy().AdvancedOptions);
        }
    }
}
