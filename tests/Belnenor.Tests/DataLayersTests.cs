/*
 * Tests two data services directly instead of through screens. One uses a mocked request layer, so
 * the test can check the request the service builds. The other uses a real request against the
 * harness's server, so the test can check what that server stored.
 */
using System.Threading.Tasks;
using System.Linq;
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

            // The verified path is the base URL followed by the multipart endpoint. The group id
            // is checked on the request object that the service sends.
            request.Verify(r => r.RequestMultipartPOST<RequestPublishUserProject, ResponsePublishUserProject>(
                "http://127.0.0.1:1/UserProject/PublishUserProjectVideoMultipart", It.IsAny<byte[]>(), It.IsAny<byte[]>(),
                It.Is<RequestPublishUserProject>(p => p.UserGroupId == "g1")));
        }

        /// <summary>No screen posts a question, so the app's question service is called as a lesson would, without a screenshot.</summary>
        [Fact]
        public async Task AQuestionIsPostedWithoutAScreenshot()
        {
            var store = AppHarness.Server;
            ResponseToken token;
            // The store is the running server's own, so registering and logging in happen under
            // its lock, as the harness does when it reads the store.
            lock (store)
            {
                store.Register(new RequestRegister { Email = "asker@example.com", HashedPassword = "h" });
                token = store.LoginWithEmail("asker@example.com", "h");
            }
            var request = new ServerRequest();
            request.SetAccessToken(token.Token, token.Expire);
            var config = Mock.Of<IConfigurationProvider>(c => c.BaseApiUrl == AppHarness.ConfiguredServerUrl());

            // The null last argument is the missing screenshot, which the store is expected to
            // keep as a null ImageUrl.
            var response = await new ServerUserQuestionsService(config, request).PostUserQuestion("g1", "ld1", "lv1", 1, "asker@example.com", "Which glue?", null);

            Assert.Equal(0, response.Error);
            lock (store) Assert.Null(store.Questions.Single(q => q.Text == "Which glue?").ImageUrl);
        }
    }
}
