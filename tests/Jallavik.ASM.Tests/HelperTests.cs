using Jallavik.ASM.AssetConfig.Utilities;
using Xunit;

namespace Jallavik.ASM.Tests
{
    public class HelperTests
    {
        [Fact]
        public void TrailingSlash()
        {
            Assert.Equal("http://site.example/", Text.EnsureTrailingSlash("http://site.example"));
        }
    }
}
