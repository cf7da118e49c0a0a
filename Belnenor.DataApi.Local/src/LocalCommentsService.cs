using System;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Common;

namespace Belnenor.DataApi.Local
{
    public class LocalCommentsService : Belnenor.DataApi.Local.ILocalCommentsService, Belnenor.DataApi.Services.ICommentsService

    {
        public Task<ResponseBasic> AddUserProjectComment(String projectId, String commentText)
        {
            // Comments need the server: offline the answer is a failed response.
            return Task.FromResult(new ResponseBasic() { Error = (int)EGeneralError.UnknownError });
        }

    }
}
