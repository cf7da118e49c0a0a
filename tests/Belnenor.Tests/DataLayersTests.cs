using System;
using System.IO;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.Core.Repository;
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;
using Moq;
using MvvmCross;
using MvvmCross.IoC;
using Xunit;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class DataLayersTests
    {
        private readonly ILocalRepository repository;

        public DataLayersTests()
        {
            // Registrations as in App.RegisterTypes, over a fresh offline store.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var environment = Mock.Of<IEnvironment>(e => e.LocalFolder == folder);
            var ioc = new MvxIoCProvider();
            Mvx.IoCProvider = ioc;
            repository = new LiteDbRepository(new LiteDbContext(environment));
            ioc.RegisterSingleton<ILocalRepository>(repository);
            ioc.RegisterSingleton<ILogger>(Mock.Of<ILogger>());
            ioc.RegisterSingleton<IConfigurationProvider>(Mock.Of<IConfigurationProvider>(c => c.BaseApiUrl == "http://127.0.0.1:1/"));
            ioc.LazyConstructAndRegisterSingleton<IDataModeManager, DataModeManager>();
            ioc.LazyConstructAndRegisterSingleton<IDataServicesProxy, DataServicesProxy>();
            ioc.RegisterType<ILessonsService, LessonsService>();
            ioc.RegisterType<IRemindersService, RemindersService>();
            ioc.LazyConstructAndRegisterSingleton<IServerRequest, ServerRequest>();
            ioc.LazyConstructAndRegisterSingleton<IServerLessonsService, ServerLessonsService>();
            ioc.LazyConstructAndRegisterSingleton<IServerRemindersService, ServerRemindersService>();
            ioc.LazyConstructAndRegisterSingleton<ILocalLessonsService, LocalLessonsService>();
            ioc.LazyConstructAndRegisterSingleton<ILocalRemindersService, LocalRemindersService>();
        }

        [Fact]
        public async Task ProxyGivesTheServerServiceOnlineAndTheLocalOneOffline()
        {
            var proxy = Mvx.IoCProvider.Resolve<IDataServicesProxy>();
            Assert.IsType<ServerLessonsService>(proxy.GetService<ILessonsService>());
            Assert.IsType<ServerRemindersService>(proxy.GetService<IRemindersService>());

            Mvx.IoCProvider.Resolve<IDataModeManager>().SetMode(EDataMode.Offline);
            Assert.IsType<LocalLessonsService>(proxy.GetService<ILessonsService>());

            // Reminders need the server: offline the answer is an error, not a crash.
            var reminder = await Mvx.IoCProvider.Resolve<IRemindersService>().SetReminder("ld1", 1);
            Assert.NotEqual(0, reminder.Error);
        }

        [Fact]
        public async Task OfflineCourseMapIsFoundByItsCourseIdAndKeptOncePerCourse()
        {
            repository.Insert(new CourseDto { Id = "c1", MapType = ECourseMapType.Lessons });
            // Saved as CourseManager saves it when a course is opened online, twice.
            for (int i = 0; i < 2; i++)
            {
                repository.Remove<LessonsCourseMapDto>(p => p.CourseId == "c1");
                repository.Insert(new LessonsCourseMapDto { CourseId = "c1", LessonMapItems = new LessonsCourseMapItemDto[0] });
            }

            var modeManager = Mvx.IoCProvider.Resolve<IDataModeManager>();
            modeManager.SetMode(EDataMode.Offline);
            Assert.True(modeManager.IsOfflineCourseAvailable("c1"));
            Assert.False(modeManager.IsOfflineCourseAvailable("c2"));
            Assert.Single(repository.Get<LessonsCourseMapDto>());

            var result = await Mvx.IoCProvider.Resolve<ILessonsService>().GetCourseData<LessonsCourseMapDto>("c1", "en");
            Assert.Equal(EGetCourseData.NoError, result.Error);
            Assert.Equal("c1", result.CourseMap.CourseId);
        }

        [Fact]
        public async Task ServerServicesHandOnErrorsAndTheVideoProjectsGroup()
        {
            var request = new Mock<IServerRequest>();
            request.Setup(r => r.RequestPOST<RequestSetReminder, ResponseSetReminder>(It.IsAny<string>(), It.IsAny<RequestSetReminder>()))
                .ReturnsAsync(new ResponseSetReminder { Error = -1 });
            var config = Mvx.IoCProvider.Resolve<IConfigurationProvider>();

            var reminder = await new ServerRemindersService(config, request.Object).SetReminder("ld1", 2);
            Assert.Equal(-1, reminder.Error);

            await new ServerUserProjectsService(config, request.Object).PublishUserProjectVideo("g1", "ld1", "lv1", new byte[1], new byte[2], "d");
            request.Verify(r => r.RequestMultipartPOST<RequestPublishUserProject, ResponsePublishUserProject>(
                "http://127.0.0.1:1/UserProject/PublishUserProjectVideoMultipart", It.IsAny<byte[]>(), It.IsAny<byte[]>(),
                It.Is<RequestPublishUserProject>(p => p.UserGroupId == "g1")));
        }
    }
}
