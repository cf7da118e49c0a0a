/*
 * Forwards a purchase receipt string to the server for verification. The receipt is wrapped in a
 * request object and POSTed as JSON to the purchase endpoint. The result is the server's basic
 * response, and a 401 or another HTTP failure surfaces as an exception from the request helper.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class PurchaseService : IPurchaseService
    {
        string baseHost;
        IServerRequest serverRequest;

        public PurchaseService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseBasic> VerifyAppleReceipt(string receipt)
        {
            var request = new RequestVerifyAppleReceipt()
            {
                Receipt = receipt,
            };

            return await serverRequest.RequestPOST<RequestVerifyAppleReceipt, ResponseBasic>(
                baseHost + "Purchase/VerifyAppleReceipt", request);
        }
    }
}
