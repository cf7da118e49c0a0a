using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Server;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Moq;
using Xunit;

namespace Belnenor.Tests
{
    public class DataLayersTests
    {
        /// <summary>The server replacement files a project without a group under the user's own, so only the request shows this.</summary>
        [Fact]
        public async Task VideoProjectIsPublishedWithItsGroup()
        {
            var request = new Mock<IServerRequest>();
            var config = Mock.Of<IConfigurationProvider>(c => c.BaseApiUrl == "http://127.0.0.1:1/");

            await new ServerUserProjectsService(config, request.Object).PublishUserProjectVideo("g1", "ld1", "lv1", new byte[1], new byte[2], "d");

            request.Verify(r => r.RequestMultipartPOST<RequestPublishUserProject, ResponsePublishUserProject>(
                "http://127.0.0.1:1/UserProject/PublishUserProjectVideoMultipart", It.IsAny<byte[]>(), It.IsAny<byte[]>(),
                It.Is<RequestPublishUserProject>(p => p.UserGroupId == "g1")));
        }
    }
}
