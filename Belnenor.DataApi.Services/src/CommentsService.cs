/*
 * Forwards adding a comment to a user project to the ICommentsService implementation that
 * IDataServicesProxy picks for the data mode current at construction, and returns its response
 * unchanged.
 */
using System;
using System.Threading.Tasks;
using Belnenor.DataApi.Server;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public class CommentsService : ICommentsService
    {
        private ICommentsService proxy;

        public CommentsService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<ICommentsService>();
        }

        public async Task<ResponseBasic> AddUserProjectComment(string projectId, string commentText)
        {
            return await proxy.AddUserProjectComment(projectId, commentText);
        }
    }
}
