/*
 * Declares the signed-in user store: the current user, whether one is held, the user's peers,
 * replacing a peer, and recording a purchased course.
 */
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Core.Data
{

    public interface IUserData
    {
        User GetUser();
        bool IsUserLoggedIn { get; }
        void ClearUser();      
        void SaveUser(User user);
        List<UserBasicData> GetUserPeers();
        void SaveUserPeers(List<UserBasicData> userPeers);
        void ReplacePeer(string peerId, UserBasicData peer);
        void AddPurchasedCourse(string courseId);
    }
}
