/*
 * Checks how CoinFormatter writes amounts: whole values in comma groups with a leading minus, and
 * short forms with a K, M or B suffix and the given number of decimals.
 */
using Xunit;

namespace Game.Tests
{
    public class CoinTests
    {
        [Fact]
        public void AmountsShowWholeCoinsInCommaGroups()
        {
            Assert.Equal("999", CoinFormatter.MoneyMinus(999L));
            Assert.Equal("9,223,372,036,854,775,807", CoinFormatter.MoneyMinus(long.MaxValue));
            Assert.Equal("-2,500", CoinFormatter.MoneyMinus(-2500L));
        }

        [Fact]
        public void ShortFormCutsToThousandsMillionsOrBillions()
        {
            Assert.Equal("500", CoinFormatter.ConvertNumToShortNum(500L, 1));
            // 1999 gives 1.9K, not 2.0K, because the extra digit is cut rather than rounded.
            Assert.Equal("1.9K", CoinFormatter.ConvertNumToShortNum(1999L, 1));
            Assert.Equal("2.55M", CoinFormatter.ConvertNumToShortNum(2550000L, 2));
            Assert.Equal("1,234B", CoinFormatter.ConvertNumToShortNum(1234000000000L, 0));
            Assert.Equal("-1.5K", CoinFormatter.ConvertNumToShortNum(-1500L, 1));
        }
    }
}
