/*
 * Maps a service interface to the server or local variant of that interface by name, based on the
 * current data mode, and resolves that variant from the IoC container.
 */
using Belnenor.Common;
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using System;

namespace Belnenor.DataApi.Services
{
    public interface IDataServicesProxy
    {
        T GetService<T>() where T : class;
    }

    public class DataServicesProxy : IDataServicesProxy
    {
        private readonly IDataModeManager dataModeManager;

        private string serverServicesNamespace;
        private string localServicesNamespace;

        public DataServicesProxy(IDataModeManager dataModeManager)
        {
            this.dataModeManager = dataModeManager;
            this.serverServicesNamespace = typeof(IServerUserService).Namespace;
            this.localServicesNamespace = typeof(ILocalUserService).Namespace;
        }

        public T GetService<T>() where T : class
        {
            // Drops the leading character, so ICommentsService gives CommentsService.
            string ifaceName = typeof(T).Name.Substring(1);

            if (dataModeManager.Mode == EDataMode.Online)
            {
                // With server namespace N this yields the assembly-qualified name
                // "N.IServerCommentsService, N", which takes the assembly to be named like the
                // namespace.
                ifaceName = this.serverServicesNamespace + ".IServer" + ifaceName + ", " + this.serverServicesNamespace;
            }
            else if (dataModeManager.Mode == EDataMode.Offline)
            {
                ifaceName = this.localServicesNamespace + ".ILocal" + ifaceName + ", " + this.localServicesNamespace;
            }

            // The mode is read on every call, so each resolution follows the mode set at that
            // moment.
            return DefaultIoCWrapper.Resolve<T>(Type.GetType(ifaceName));
        }
    }
}
