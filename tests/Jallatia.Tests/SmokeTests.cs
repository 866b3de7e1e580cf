using Xunit;

namespace Jallatia.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void IconLoads()
        {
            Assert.NotNull(Branding.Instance.DefaultFormIcon);
        }
    }
}
