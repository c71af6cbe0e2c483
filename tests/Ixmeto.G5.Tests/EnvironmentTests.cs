using Xunit;

namespace Ixmeto.G5.Tests
{
    public class BuildTests
    {
        [Fact]
        public void UtilitiesAssemblyLoads()
        {
            Assert.NotNull(typeof(Ixmeto.Common.Utilities.Generics.IRange<int>).Assembly);
        }
    }
}
