/*
 * Checks how HTTPApiErrorResult reads a gateway reply: an Error: code - message text gives that
 * code and message, a JSON reply is no error and has code -1, and an empty message still counts as
 * an error but without details.
 */
using Drareren.Taltatro.ConnectorLib.Models;
using Xunit;

namespace Drareren.Taltatro.Tests
{
    public class HTTPApiErrorResultTests
    {
        [Fact]
        public void ReadsOnlyWholeGatewayErrorReplies()
        {
            var matching = new HTTPApiErrorResult("Error: 18 - Insufficient balance");
            Assert.True(matching.HasError);
            Assert.True(matching.HasErrorDetails);
            Assert.Equal(18, matching.ErrorCode);
            Assert.Equal("Insufficient balance", matching.ErrorMessage);

            var json = new HTTPApiErrorResult("[{\"smsid\": 1, \"destination\": \"306912345678\"}]");
            Assert.False(json.HasError);
            Assert.Equal(-1, json.ErrorCode);

            var noMessage = new HTTPApiErrorResult("Error: 5 - ");
            Assert.True(noMessage.HasError);
            Assert.False(noMessage.HasErrorDetails);
        }
    }
}
