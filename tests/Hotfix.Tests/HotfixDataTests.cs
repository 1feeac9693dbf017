using System.Globalization;
using Obrotro.CMI.HotfixInterface.Data;
using Xunit;

namespace Hotfix.Tests
{
    // The records that the plug-ins report: a product is identified by name, version and language.
    public class HotfixDataTests
    {
        [Fact]
        public void ProductUidJoinsNameVersionAndLanguageId()
        {
            Product product = new Product();
            product.Name = "Suite";
            product.Version = "4.5.1234";
            product.Language = new CultureInfo(1033);

            Assert.Equal("Suite%4.5.1234%1033", product.UID);
        }
    }
}
