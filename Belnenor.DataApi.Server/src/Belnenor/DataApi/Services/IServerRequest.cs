/*
 * Contract for the server calls the services make: typed GET, POST and multipart POST, plus a
 * setter for the access token and its lifetime.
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
