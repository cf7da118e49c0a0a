/*
 * Holds the current user and peer list in memory; a non-null user counts as logged in, and
 * ClearUser logs out by dropping the reference.
 */
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Core.Data
{
    public class UserData : IUserData
    {
        private User user;
        private List<UserBasicData> peers;

        public User GetUser()
        {
            return user;
        }

        public bool IsUserLoggedIn { get { return user != null; } }

        public void ClearUser()
        {
            user = null;
        }

        public void SaveUser(User user)
        {
            this.user = user;
        }

        public List<UserBasicData> GetUserPeers()
        {
            return peers;
        }

        public void SaveUserPeers(List<UserBasicData> peers)
        {
            this.peers = peers;
        }

        /// <summary>
        /// Copies the new peer's fields into the existing entry rather than swapping the object, so
        /// anyone holding that entry sees the update; an unknown peer id changes nothing.
        /// </summary>
        public void ReplacePeer(string peerId, UserBasicData peer)
        {
            var index = peers.FindIndex(p => p.Id == peerId);
            if (index >= 0)
            {
                peers[index].Id = peer.Id;
                peers[index].Name = peer.Name;
                peers[index].Image = peer.Image;
                peers[index].UserType = peer.UserType;
            }
        }

        public void AddPurchasedCourse(string courseId)
        {
            // Creates the list on first purchase; a course id already present is added again.
            if(user.PurchasedCourses == null)
            {
                user.PurchasedCourses = new List<string>();
            }
            user.PurchasedCourses.Add(courseId);
        }
    }

}
