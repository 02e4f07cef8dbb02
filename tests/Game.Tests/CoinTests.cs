using Xunit;

namespace Game.Tests
{
    public class CoinTests
    {
        [Theory]
        [InlineData(0L, "0")]
        [InlineData(999L, "999")]
        [InlineData(1000L, "1,000")]
        [InlineData(1234567L, "1,234,567")]
        [InlineData(9223372036854775807L, "9,223,372,036,854,775,807")]
        [InlineData(-2500L, "-2,500")]
        [InlineData(-999L, "-999")]
        public void AmountsShowWholeCoinsInCommaGroups(long amount, string text)
        {
            Assert.Equal(text, CoinFormatter.MoneyMinus(amount));
        }

        [Fact]
        public void LabelsReadBackAsTheGamesDoGiveTheAmount()
        {
            // The games count a label up from the number it shows, read by removing the commas.
            foreach (long amount in new long[] { 7L, 25500L, 1000000L, -1234567L })
            {
                Assert.Equal(amount, long.Parse(CoinFormatter.MoneyMinus(amount).Replace(",", string.Empty)));
            }
        }

        [Theory]
        [InlineData(500L, 1, "500")]
        [InlineData(1000L, 1, "1K")]
        [InlineData(1500L, 1, "1.5K")]
        [InlineData(1999L, 1, "1.9K")]
        [InlineData(999999L, 1, "999.9K")]
        [InlineData(2000000L, 1, "2M")]
        [InlineData(2550000L, 2, "2.55M")]
        [InlineData(3000000000L, 1, "3B")]
        [InlineData(1234000000000L, 0, "1,234B")]
        [InlineData(-1500L, 1, "-1.5K")]
        [InlineData(-250L, 1, "-250")]
        public void ShortFormCutsToThousandsMillionsOrBillions(long amount, int decimals, string text)
        {
            Assert.Equal(text, CoinFormatter.ConvertNumToShortNum(amount, decimals));
        }
    }
}
