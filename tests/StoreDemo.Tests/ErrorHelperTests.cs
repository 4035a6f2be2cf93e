/*
 * Pins down ErrorHelper.VerifySucceeded: the success codes 0 and 1 return quietly, while a failing
 * code throws a plain Exception whose message carries the code in hex.
 */
using System;
using StoreDemo.ShellHelpers;
using Xunit;

namespace StoreDemo.Tests
{
    public class ErrorHelperTests
    {
        [Theory]
        [InlineData(0u)]
        [InlineData(1u)]
        public void S_OK_and_S_FALSE_pass(uint hresult)
        {
            ErrorHelper.VerifySucceeded(hresult);
        }

        [Fact]
        public void A_failing_HRESULT_throws_with_its_hex_code()
        {
            Exception e = Assert.Throws<Exception>(() => ErrorHelper.VerifySucceeded(0x80004005));
            Assert.Contains("80004005", e.Message);
        }
    }
}
