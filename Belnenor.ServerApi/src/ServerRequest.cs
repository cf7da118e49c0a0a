/*
 * Performs the HTTP calls for the service classes: JSON POST, GET and multipart POST, each
 * deserializing the reply body with Json.NET into the caller's response type. Every call builds a
 * fresh HttpClient and disposes it when the call completes. The client carries this instance's
 * token as a bearer header, so a token set through SetAccessToken applies to every later request
 * made through the same instance. All three methods turn a 401 reply into NotAuthorizedException
 * and any other non-success status into the HttpRequestException from EnsureSuccessStatusCode.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Belnenor.Common;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using System.Text;
using System.Net.Http.Headers;

namespace Belnenor.DataApi.Services
{
    public class ServerRequest : IServerRequest
    {
        /// <summary>
        /// Sent as the bearer value until SetAccessToken replaces it, and read again each time a
        /// client is created.
        /// </summary>
        string appAccessToken = "authorization";
        public void SetAccessToken(string accessToken, int expiresIn)
        {
            appAccessToken = accessToken;
        }

        public async Task<TR> RequestPOST<T, TR>(string url, T requestObject)
        {
            using (HttpClient httpClient = CreateClient())
            {
                using (var stringContent = new StringContent(
                        JsonConvert.SerializeObject(requestObject),
                        Encoding.UTF8,
                        "application/json"))
                {
                    // Send a request asynchronously continue when complete
                    using (HttpResponseMessage response = await httpClient.PostAsync(url, stringContent))
                    {
                        // Checked before EnsureSuccessStatusCode so that a 401 raises
                        // NotAuthorizedException rather than the generic HttpRequestException.
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new NotAuthorizedException();
                        }
                        // Here the body is read before the status check, unlike in RequestGET, so
                        // on a failing status it is read and then dropped when
                        // EnsureSuccessStatusCode throws.
                        string json = await response.Content.ReadAsStringAsync();
                        response.EnsureSuccessStatusCode();
                        return JsonConvert.DeserializeObject<TR>(json);
                    }
                }
            }
        }

        public async Task<TR> RequestGET<TR>(string url)
        {
            using (HttpClient httpClient = CreateClient())
            {
                using (HttpResponseMessage response = await httpClient.GetAsync(url))
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new NotAuthorizedException();
                    }
                    response.EnsureSuccessStatusCode();
                    var json = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<TR>(json);
                }
            }
        }


        /// <summary>
        /// Parts are added in a fixed order: the request object serialized as UTF-8 JSON, then
        /// data, then extraData only when it is non-null. A video upload with a thumbnail therefore
        /// gives three parts and an image upload two. The parts are added without names, so they
        /// are told apart only by position.
        /// </summary>
        public async Task<TR> RequestMultipartPOST<T, TR>(string url, byte[] data, byte[] extraData, T request)
        {
            HttpRequestMessage message = new HttpRequestMessage();

            try
            {
                using (MultipartFormDataContent content = new MultipartFormDataContent())
                {
                    // A null data goes as an empty part, so the parts keep their order.
                    var dataStream = new MemoryStream(data ?? new byte[0]);
                    var requestStream = new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request)));
                    var dataContent = new StreamContent(dataStream);
                    var requestContent = new StreamContent(requestStream);
                    MemoryStream extraDataStream = null;
                    StreamContent extraDataContent = null;
                    try
                    {
                        content.Add(requestContent);
                        content.Add(dataContent);
                        if (extraData != null)
                        {
                            extraDataStream = new MemoryStream(extraData);
                            extraDataContent = new StreamContent(extraDataStream);
                            content.Add(extraDataContent);
                        }
                        message.Method = HttpMethod.Post;
                        message.Content = content;
                        message.RequestUri = new Uri(url);
                        // The multipart client allows 60 seconds, twice the timeout of the JSON
                        // calls.
                        using (HttpClient httpClient = CreateClientMultipart())
                        {
                            using (HttpResponseMessage response = await httpClient .SendAsync(message))
                            {
                                if (response.StatusCode == HttpStatusCode.Unauthorized)
                                {
                                    throw new NotAuthorizedException();
                                }
                                response.EnsureSuccessStatusCode();
                                string json = await response.Content.ReadAsStringAsync();
                                return JsonConvert.DeserializeObject<TR>(json);
                            }
                        }
                    }
                    finally
                    {
                        // The streams and stream parts are disposed here whether the send returns
                        // or throws. The extra pair exists only when extraData was given, hence
                        // the null checks.
                        dataStream.Dispose();
                        requestStream.Dispose();
                        dataContent.Dispose();
                        requestContent.Dispose();
                        if (extraDataStream != null)
                        {
                            extraDataStream.Dispose();
                        }
                        if (extraDataContent != null)
                        {
                            extraDataContent.Dispose();
                        }
                    }
                }
            }
            finally
            {
                // Detaching the content first means that disposing the message does not dispose
                // the multipart content again, since its using block has already done so.
                message.Content = null;
                message.Dispose();
                message = null;
            }
        }

        /// <summary>
        /// Builds a client with a 30 second timeout and the current token as a bearer Authorization
        /// header. Each caller disposes it after one request.
        /// </summary>
        HttpClient CreateClient()
        {
            var client = new HttpClient()
            {
                Timeout = new TimeSpan(0, 0, 30),
                DefaultRequestHeaders =
                {
                    Authorization = new AuthenticationHeaderValue("Bearer", appAccessToken)
                }
            };
            return client;
        }

        /// <summary>
        /// Same as CreateClient except for the 60 second timeout used for multipart uploads.
        /// </summary>
        HttpClient CreateClientMultipart()
        {
            var client = new HttpClient()
            {
                Timeout = new TimeSpan(0, 0, 60),
                DefaultRequestHeaders =
                {
                    Authorization = new AuthenticationHeaderValue("Bearer", appAccessToken)
                }
            };
            return client;
        }
    }
}
