/*
 * Sets up the app at startup: Initialize names LoginScreenViewModel as the first screen, registers
 * the app's services, data stores and helpers in the MvvmCross IoC container, wires up the
 * localized text provider, and configures the static AutoMapper mapper. Registrations made with
 * LazyConstructAndRegisterSingleton build one shared instance on first resolve. Registrations made
 * with RegisterType build a fresh instance on every resolve. Lazy singletons are only built when
 * first resolved, so their dependencies need to be registered before that first resolve, not
 * before their own registration line.
 */
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross.ViewModels;
using Belnenor.Core.Services;
using Belnenor.Core.ViewModels;
using Belnenor.Services.General;
using Belnenor.Services.General.DeepLinking;

namespace Belnenor.Core
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            // The start view model is only recorded here and is shown after Initialize returns, so
            // the registrations below are in place by the time it is built.
            RegisterAppStart<LoginScreenViewModel>();
            RegisterTypes();

            // One builder instance serves both interfaces. The registered IMvxTextProvider is the
            // builder's own TextProvider, so both registrations stay tied to the same object.
            var appLanguageTextBuilder = new AppLanguageTextBuilder();
            Mvx.IoCProvider.RegisterSingleton<IMvxTextProviderBuilder>(appLanguageTextBuilder);
            Mvx.IoCProvider.RegisterSingleton<IMvxTextProvider>(appLanguageTextBuilder.TextProvider);

            // Registered lazily, so LanguageManager and its dependencies are only constructed when
            // something first asks for ILanguageManager.
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILanguageManager, LanguageManager>();

            // AutoMapper's static Mapper cannot map before it is initialized, so no DTO-to-model
            // conversion may run before this call.
            AutoMapperConfiguration.Configure();
        }

        /// <summary>
        /// Two lifetimes are used. The data-mode manager, server and local data services, data
        /// stores, database, statistics manager and helpers are shared singletons. The Service
        /// classes and the kit, course, lesson and resources managers are created anew on each
        /// resolve.
        /// </summary>
        private void RegisterTypes()
        {
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IDataModeManager, DataModeManager>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IDataServicesProxy, DataServicesProxy>();
            // These services are transient: each consumer gets its own instance, so any state one
            // of them keeps is not seen by another consumer.
            Mvx.IoCProvider.RegisterType<IUserService, UserService>();
            Mvx.IoCProvider.RegisterType<ICommentsService, CommentsService>();
            Mvx.IoCProvider.RegisterType<ILessonsService, LessonsService>();
            Mvx.IoCProvider.RegisterType<IPeersService, PeersService>();
            Mvx.IoCProvider.RegisterType<IUserProjectsService, UserProjectsService>();
            Mvx.IoCProvider.RegisterType<IRemindersService, RemindersService>();
            Mvx.IoCProvider.RegisterType<IStatisticsService, StatisticsService>();
            Mvx.IoCProvider.RegisterType<IUserQuestionsService, UserQuestionsService>();
            Mvx.IoCProvider.RegisterType<IPurchaseService, PurchaseService>();
            // ServerRequest is a singleton, so everything that resolves IServerRequest shares one
            // instance.
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerRequest, ServerRequest>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerUserService, ServerUserService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerCommentsService, ServerCommentsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerLessonsService, ServerLessonsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerPeersService, ServerPeersService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerUserProjectsService, ServerUserProjectsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerRemindersService, ServerRemindersService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerStatisticsService, ServerStatisticsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerUserQuestionsService, ServerUserQuestionsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerPurchaseService, ServerPurchaseService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IServerContentService, ServerContentService>();

            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalUserService, LocalUserService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalCommentsService, LocalCommentsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalLessonsService, LocalLessonsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalPeersService, LocalPeersService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalUserProjectsService, LocalUserProjectsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalStatisticsService, LocalStatisticsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalUserQuestionsService, LocalUserQuestionsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalPurchaseService, LocalPurchaseService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalRemindersService, LocalRemindersService>();

            // UserState is one shared instance, so state written through IUserState by one
            // consumer is seen by every other consumer that resolves it.
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IUserState, UserState>();

            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IAppData, AppData>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IUserData, UserData>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ICoursesData, CoursesData>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IUserProjectsData, UserProjectsData>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IUserProgressData, UserProgressData>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IAppConfigurationData, AppConfigurationData>();

            // Database context and repository are singletons, so whatever resolves them works
            // against one shared context.
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IDbContext, LiteDbContext>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILocalRepository, LiteDbRepository>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IStatisticsManager, StatisticsManager>();

            Mvx.IoCProvider.RegisterType<IKitSuggestionManager, KitSuggestionManager>();
            Mvx.IoCProvider.RegisterType<ICourseManager, CourseManager>();
            Mvx.IoCProvider.RegisterType<ILessonManager, LessonManager>();
            Mvx.IoCProvider.RegisterType<IResourcesManager, ResourcesManager>();

            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IImagesDownloadHelper, ImagesDownloadHelper>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IVideosDownloadHelper, VideosDownloadHelper>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IUserSettingsProvider, UserSettingsProvider>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IDeepLinkService, DeepLinkService>();
        }
    }

    /// <summary>
    /// Owns the one-time setup of the static AutoMapper configuration used for DTO-to-model
    /// conversion.
    /// </summary>
    public class AutoMapperConfiguration
    {
        public static void Configure()
        {
            // Mapper.Initialize sets up the static mapper. All maps must be declared in the
            // profile given here, because calling Initialize again replaces the earlier
            // configuration. AutoMapper 8 refuses a second Initialize, so the earlier one is reset.
            AutoMapper.Mapper.Reset();
            AutoMapper.Mapper.Initialize(cfg => {
                // DtoMappingProfile is the only profile added, so a map declared outside it is not
                // part of the static configuration.
                cfg.AddProfile<DtoMappingProfile>();
            });
        }
    }
}
