/*
 * Forwards a user's question about a lesson step, with an email, text and image bytes, to the
 * IUserQuestionsService implementation chosen by IDataServicesProxy when this object is built, and
 * returns its basic response unchanged.
 */
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.Models;
using System.Threading.Tasks;

namespace Belnenor.DataApi.Services
{
    public class UserQuestionsService : IUserQuestionsService
    {
        private IUserQuestionsService proxy;

        public UserQuestionsService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<IUserQuestionsService>();
        }

        public async Task<ResponseBasic> PostUserQuestion(string userGroupId, string lessonDefinitionId, 
            string lessonVersionId, int lessonStepId, string email, string text, byte[] imageData)
        {
            return await proxy.PostUserQuestion(userGroupId, lessonDefinitionId, lessonVersionId, 
                lessonStepId, email, text, imageData);
        }
    }
}
