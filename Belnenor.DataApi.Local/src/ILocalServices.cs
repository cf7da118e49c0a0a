using Belnenor.DataApi.Services;

namespace Belnenor.DataApi.Local
{
    /// <summary>
    /// The offline side of each service. DataServicesProxy resolves these by name
    /// ("Belnenor.DataApi.Local.ILocal" + the service name) while the app is offline.
    /// </summary>
    public interface ILocalUserService : IUserService { }
    public interface ILocalCommentsService : ICommentsService { }
    public interface ILocalLessonsService : ILessonsService { }
    public interface ILocalPeersService : IPeersService { }
    public interface ILocalUserProjectsService : IUserProjectsService { }
    public interface ILocalRemindersService : IRemindersService { }
    public interface ILocalStatisticsService : IStatisticsService { }
    public interface ILocalUserQuestionsService : IUserQuestionsService { }
    public interface ILocalPurchaseService : IPurchaseService { }
}
