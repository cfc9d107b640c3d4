/*
 * Checks that RemoveDotTrailingZeroString trims zeros after the decimal point, dropping the dot
 * when none remain.
 */
using Xunit;
using ZALVINIA.LanviTix.SDK.CKYC.Extensions;

namespace ZALVINIA.LanviTix.SDK.CKYC.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void RemoveDotTrailingZeroStringDropsOnlyTheZerosAfterTheDot()
        {
            // Zeros in the integer part stay.
            Assert.Equal("100", "100.00".RemoveDotTrailingZeroString());
            Assert.Equal("10.5", "10.50".RemoveDotTrailingZeroString());
        }
    }
}
