/*
 * Table-driven checks of how raw registry text is turned into collected values, including null
 * input.
 */
using TorvaTra.RALTALIX.Common;
using TorvaTra.RALTALIX.SystemInfo;
using Xunit;

namespace TorvaTra.RALTALIX.Tests.Collector.SystemInfo
{
    /// <summary>
    /// How registry text becomes the collected value.
    /// </summary>
    public class CollectFormattingTests
    {
        /// <summary>
        /// "1" maps to True, and "0" and "FALSE" both map to False. Other text such as "2" passes
        /// through unchanged, and null stays null.
        /// </summary>
        [Theory]
        [InlineData("1", "True")]
        [InlineData("0", "False")]
        [InlineData("FALSE", "False")]
        [InlineData("2", "2")]
        [InlineData(null, null)]
        public void FormatBoolString_MapsRegistryFlags(string value, string expected)
            => Assert.Equal(expected, CollectCommon.FormatBoolString(value));

        /// <summary>
        /// An hour number becomes H:00, with 25 shown as 1:00. Non-numeric text and null pass
        /// through.
        /// </summary>
        [Theory]
        [InlineData("8", "8:00")]
        [InlineData("25", "1:00")]
        [InlineData("n/a", "n/a")]
        [InlineData(null, null)]
        public void WindowsUpdateActiveHours_ShowHourAsTime(string value, string expected)
            => Assert.Equal(expected, WindowsUpdate.ConvertTimeFormatFromHourFunc(value));

        [Fact]
        public void ServiceWithoutDescription_ResourceLookupGivesNullBack()
            => Assert.Null(ExternalLibraryMsg.ExtractMsgFromDLL(null));
    }
}
