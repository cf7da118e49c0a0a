/*
 * Hands an Apple receipt string to the IPurchaseService implementation chosen by
 * IDataServicesProxy at construction, and returns its basic response without inspecting it.
 */
using System.Threading.Tasks;
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public class PurchaseService : IPurchaseService
    {
        private IPurchaseService proxy;

        public PurchaseService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<IPurchaseService>();
        }
        
        public async Task<ResponseBasic> VerifyAppleReceipt(string receipt)
        {
            return await proxy.VerifyAppleReceipt(receipt);
        }
    }
}
