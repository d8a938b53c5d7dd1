/*
 * Checks that two generated resource properties return their English text.
 */
using Xunit;

namespace PhoenixNextGen.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void LooksUpTheTextItsCommentGives()
        {
            Assert.Equal("Expiration Date is less than Current Date", global::Resources.PNG3Resource.ExpirationDateLess);
            Assert.Equal("Driver/Single Card", global::Resources.PNG3Resource.Driver_Single_Card);
        }
    }
}
