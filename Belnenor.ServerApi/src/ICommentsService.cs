/*
 * Contract for posting a comment on a user project, returning a basic response.
 */
using System.Threading.Tasks;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public interface ICommentsService
    {
        Task<ResponseBasic> AddUserProjectComment(string projectId, string commentText);
    }
}
