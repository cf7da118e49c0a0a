/*
 * Declares receipt verification, which PurchaseService posts to Purchase/VerifyAppleReceipt,
 * returning the server's basic response.
 */
using System.Threading.Tasks;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    /// <summary>
    /// Store receipt verification.
    /// </summary>
    public interface IPurchaseService
    {
        Task<ResponseBasic> VerifyAppleReceipt(string receipt);
    }
}
