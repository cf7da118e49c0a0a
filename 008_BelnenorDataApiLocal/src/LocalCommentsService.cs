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
            // The Task itself is null, so a caller that awaits this gets a NullReferenceException
            // instead of a failed response.
            return null;
        }

    }
}
