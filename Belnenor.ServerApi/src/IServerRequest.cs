/*
 * Contract for the HTTP helper the services share: JSON GET and POST, multipart POST, and storing
 * the bearer token.
 */
using System.Threading.Tasks;

namespace Belnenor.DataApi.Services
{
    public interface IServerRequest
    {
        void SetAccessToken(string accessToken, int expiresIn);
        Task<TR> RequestGET<TR>(string url);
        Task<TR> RequestPOST<T, TR>(string url, T requestObject);
        Task<TR> RequestMultipartPOST<T, TR>(string url, byte[] data, byte[] extraData, T requestObject);
    }
}
