/*
 * Offline purchase service whose receipt check ignores the receipt and returns null in place of a
 * task object.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Common;

namespace Belnenor.DataApi.Local
{
    public class LocalPurchaseService : Belnenor.DataApi.Local.ILocalPurchaseService, Belnenor.DataApi.Services.IPurchaseService

    {
        public Task<ResponseBasic> VerifyAppleReceipt(String receipt)
        {
            return null;
        }

    }
}
