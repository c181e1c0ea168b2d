using Xunit;

namespace BELRORO.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void TestAssemblyLoads()
        {
            Assert.True(true);
        }
    }
}
