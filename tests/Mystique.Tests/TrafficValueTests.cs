using Mystique.UI.Converters.Traffic;
using Xunit;

namespace Mystique.Tests
{
    public class TrafficValueTests
    {
        [Theory]
        [InlineData(512L, "512 B")]
        [InlineData(1536L, "1.5 KB")]
        [InlineData(2097152L, "2 MB")]
        [InlineData(3221225472L, "3 GB")]
        [InlineData(2199023255552L, "2 TB")]
        public void CalculatedValueShowsLargestUnit(long bytes, string expected)
        {
            Assert.Equal(expected, new TrafficValue(bytes, MetricType.Calculated, Metric.Bytes).ToString());
        }

        [Fact]
        public void SpecificUnitAppliesOnlyBelowLargerUnits()
        {
            Assert.Equal("0", new TrafficValue(512, MetricType.Specific, Metric.Megabytes).ToString());
            Assert.Equal("2", new TrafficValue(2097152, MetricType.Specific, Metric.Kilobytes).ToString());
        }
    }
}
