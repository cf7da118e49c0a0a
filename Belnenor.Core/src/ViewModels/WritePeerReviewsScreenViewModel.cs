/*
 * Holds the list of peer reviews for a write-reviews screen; assigning a new list raises Peers,
 * but changes inside the list are not reported.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Belnenor.Models;

namespace Belnenor.Core.ViewModels
{
    public class WritePeerReviewsScreenViewModel : MvxViewModel
    {
        private List<PeerReview> peers;
        public List<PeerReview> Peers
        {
            get
            {
                return peers;
            }

            set
            {
                this.peers = value;
                RaisePropertyChanged(() => Peers);
            }
        }
    }
}
