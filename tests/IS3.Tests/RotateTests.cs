/*
 * Checks that degree and radian conversion agree to 12 decimal places and round-trip a negative
 * angle. It also turns off parallel test runs for the whole assembly, because the tests share
 * process-wide library state such as the last error and the output settings.
 */
using System;
using IS3;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IS3.Tests
{
    public class RotateTests
    {
        [Fact]
        public void AngleConversionRoundTrips()
        {
            Assert.Equal(Math.PI / 2, Rotate._DegreesToRadians(90), 12);
            Assert.Equal(180.0, Rotate._RadiansToDegrees(Math.PI), 12);
            Assert.Equal(-37.5, Rotate._RadiansToDegrees(Rotate._DegreesToRadians(-37.5)), 12);
        }
    }
}
