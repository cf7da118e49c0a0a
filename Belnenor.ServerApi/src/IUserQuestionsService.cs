/*
 * Contract for posting a user's question about a lesson step, with email, text and an optional
 * image.
 */
using Belnenor.Models;
using System.Threading.Tasks;

namespace Belnenor.DataApi.Services
{
    public interface IUserQuestionsService
    {
        Task<ResponseBasic> PostUserQuestion(string userGroupId, string lessonDefinitionId,
                        string lessonVersionId, int lessonStepId, string email, string text, byte[] imageData);
    }
}
