/*
 * Passes an Apple receipt string to the server for verification by POSTing it in a request object
 * to the Purchase endpoint. The server's basic response is returned without being inspected.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;

namespace Belnenor.DataApi.Server
{
    public class ServerPurchaseService : IServerPurchaseService, IPurchaseService
    {
        /// <summary>
        /// Base API URL from configuration, prefixed to the endpoint path exactly as stored.
        /// </summary>
        string baseHost;

        IServerRequest serverRequest;

        public ServerPurchaseService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }
        
        public async Task<ResponseBasic> VerifyAppleReceipt(
            string receipt)
        {
            RequestVerifyAppleReceipt requestVerifyAppleReceipt = new RequestVerifyAppleReceipt();
            requestVerifyAppleReceipt.Receipt = receipt;

            return await serverRequest.RequestPOST<RequestVerifyAppleReceipt, ResponseBasic>(baseHost + "Purchase/VerifyAppleReceipt", requestVerifyAppleReceipt);
        }
    }
}
