using System;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Common;

namespace Belnenor.DataApi.Local
{
    public class LocalUserQuestionsService : Belnenor.DataApi.Local.ILocalUserQuestionsService, Belnenor.DataApi.Services.IUserQuestionsService

    {
        public Task<ResponseBasic> PostUserQuestion(String userGroupId, String lessonDefinitionId, String lessonVersionId, int lessonStepId, String email, String text, byte[] imageData)
        {
            // The image and text are discarded, and the answer is a failed response.
            return Task.FromResult(new ResponseBasic() { Error = (int)EGeneralError.UnknownError });
        }

    }
}
