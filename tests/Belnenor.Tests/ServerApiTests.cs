using System.Linq;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Server;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Moq;
using Xunit;

namespace Belnenor.Tests
{
    public class ServerApiTests
    {
        [Fact]
        public async Task SignsUpLogsInAndPublishesAProjectThroughServerRequest()
        {
            await using var app = ServerStub.Program.Start("http://127.0.0.1:0");
            var config = Mock.Of<IConfigurationProvider>(c => c.BaseApiUrl == app.Urls.First() + "/");
            var request = new ServerRequest();
            var users = new ServerUserService(config, request);
            var projects = new ServerUserProjectsService(config, request);

            await Assert.ThrowsAsync<NotAuthorizedException>(() => users.Login("group-makers", "IL", EClientType.Android, ""));
            Assert.Equal(ELoginError.NoError, (await users.Register("app", "Ann", "ann@example.com", "hash", EUserType.Adult)).Error);
            Assert.False(await users.LoginEmail("app", "ann@example.com", "wrong"));
            Assert.True(await users.LoginEmail("app", "ann@example.com", "hash"));
            var login = await users.Login("group-makers", "IL", EClientType.Android, "");
            Assert.Equal("Ann", login.User.Name);
            Assert.Equal(3, login.Peers.Count);

            var published = await projects.PublishUserProjectVideo("group-makers", "lesson-boat", "lv-boat-1", new byte[] { 1 }, new byte[] { 2, 3 }, "my boat");
            var project = (await projects.GetUserProject(published.UserProject.Id)).UserProject;
            Assert.Equal(new[] { "my boat" }, project.ProjectData);
            Assert.Equal(EResourceType.Video, project.Resources.Single().Type);
        }
    }
}
