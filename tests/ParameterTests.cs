/*
 * Tests the Parameter factory methods, which set each parameter's name and value type, and the
 * text form of a parameter.
 */
using Intel.DAL.Common.BinaryUtilities;
using Intel.DAL.Common.DataTree;
using Intel.DAL.Services.Job;
using Xunit;

namespace Intel.DAL.Services.Job.Tests
{
    public class ParameterTests
    {
        [Fact]
        public void FactoryGivesTheNameAndType()
        {
            IParameter text = Parameter.String("register");
            IParameter bits = Parameter.BitData("value");
            IParameter tree = Parameter.TreeNav("layout");

            Assert.Equal("register", text.Name);
            Assert.Equal(typeof(string), text.Type);
            Assert.Equal("value", bits.Name);
            Assert.Equal(typeof(BitData), bits.Type);
            Assert.Equal("layout", tree.Name);
            Assert.Equal(typeof(TreeNav), tree.Type);
        }

        [Fact]
        public void ToStringShowsTheDefaultOnlyWhenThereIsOne()
        {
            Assert.Equal("String width default=32", new ParameterString("width", "32").ToString());
            // Without a default the text still ends with a space, so the expected string keeps
            // that trailing space.
            Assert.Equal("String width ", Parameter.String("width").ToString());
        }
    }
}
