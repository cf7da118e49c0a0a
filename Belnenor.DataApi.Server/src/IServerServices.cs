using Belnenor.DataApi.Services;

namespace Belnenor.DataApi.Server
{
    /// <summary>
    /// The online side of each service. DataServicesProxy resolves these by name
    /// ("Belnenor.DataApi.Server.IServer" + the service name) while the app is online.
    /// </summary>
    public interface IServerUserService : IUserService { }
    public interface IServerCommentsService : ICommentsService { }
    public interface IServerLessonsService : ILessonsService { }
    public interface IServerPeersService : IPeersService { }
    public interface IServerUserProjectsService : IUserProjectsService { }
    public interface IServerRemindersService : IRemindersService { }
    public interface IServerStatisticsService : IStatisticsService { }
    public interface IServerUserQuestionsService : IUserQuestionsService { }
    public interface IServerPurchaseService : IPurchaseService { }
}
