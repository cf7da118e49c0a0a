/*
 * Menu cell for one peer, exposing the peer's id and image and a command that asks the owning
 * projects view model to filter its projects by that peer.
 */
using Belnenor.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Windows.Input;

namespace Belnenor.Core.ViewModels.Menu
{
    public class PeerCellViewModel : MvxViewModel
    {
        private string id;
        private string image;
        private PeerProjectsViewModel peerProjectsViewModel;

        /// <summary>
        /// Id and image are copied once here; reassigning them on the passed data later does not
        /// change this cell.
        /// </summary>
        public PeerCellViewModel(UserBasicData userBasicData, PeerProjectsViewModel peerProjectsViewModel)
        {
            this.id = userBasicData.Id;
            this.image = userBasicData.Image;
            this.peerProjectsViewModel = peerProjectsViewModel;
        }

        public string Id
        {
            get
            {
                return this.id;
            }
        }

        public string Image
        {
            get
            {
                return this.image;
            }
        }

        /// <summary>
        /// Each read builds a new command; executing it passes this cell's id to
        /// FilterProjectsByPeerId.
        /// </summary>
        public ICommand Filter
        {
            get
            {
                return new MvxCommand(() => { peerProjectsViewModel.FilterProjectsByPeerId(this.id); });
            }
        }
    }
}
