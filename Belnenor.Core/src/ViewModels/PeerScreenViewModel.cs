using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels.Lesson;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Belnenor.Core.ViewModels { 
    /// <summary>
    /// Lists up to five peers, followed by an "invite friend" cell.
    /// </summary>
    public class PeerScreenViewModel : TranslatableViewModel
    {
        private readonly ILogger logger;
        private readonly IUserProjectsData userProjectsData;
        private readonly IPeersService peersService;
        private readonly IUserData userData;

        List<PeerCellViewModel> peers;
        /// <summary>
        /// The count is kept across calls and sent with each replace request. It is reset to 0 only
        /// on a repeated-replace error.
        /// </summary>
        int replaceNumber;

        public PeerScreenViewModel(ILogger logger, IUserData userData, IPeersService peersService, IUserProjectsData userProjectsData)
        {
            this.logger = logger;
            this.userData = userData;
            this.userProjectsData = userProjectsData;
            this.peersService = peersService;

            peers = new List<PeerCellViewModel>();

            LoadPeers();
        }

        public List<PeerCellViewModel> Peers => peers;

        void LoadPeers()
        {
            peers.Clear();

            // Reverse then Take(5) keeps the last five peers, in reverse order.
            var peersData = userData.GetUserPeers().ToList().Reverse<UserBasicData>().Take(5).ToList<UserBasicData>();
            foreach (var peer in peersData)
            {
                var peerModel = new PeerCellViewModel();                
                peerModel.SetPeerData(peer);
                peers.Add(peerModel);
            }

            // This cell has no Id, so ReplacePeer never finds it.
            var addMorePeers = new PeerCellViewModel();
            addMorePeers.Name = GetText("inviteFriend");
            peers.Add(addMorePeers);
        }        

		public async Task<EPeersError> ReplacePeer(string peerId, bool replaceWasRepeated = false)
		{
            var peerCellModel = Peers.FirstOrDefault(p => p.Id == peerId);
            if (peerCellModel != null)
            {
                peerCellModel.IsLoading = true;
             }

            replaceNumber++;

            var result = await peersService.ReplacePeer(peerId, replaceNumber);
            if (result.Peer != null && result.Error == EPeersError.NoError)
			{
                var userBasicData = Mapper.Map<Models.DTO.UserBasicDataDto, Models.UserBasicData>(result.Peer);
                userData.ReplacePeer(peerId, userBasicData);
                userProjectsData.RemovePeerProjects(peerId);

                if (peerCellModel != null)
                {
                    peerCellModel.SetPeerData(userBasicData);
                    peerCellModel.IsLoading = false;
                }

                return EPeersError.NoError;
			} 
            else if (result.Error == EPeersError.ReplaceWasRepeatedException)
            {
                // Retries once with the counter reset to 0. The flag stops the retry from
                // recursing a second time.
                if (!replaceWasRepeated)
                {
                    replaceWasRepeated = true;
                    replaceNumber = 0;
                    return await ReplacePeer(peerId, replaceWasRepeated);
                }
                if (peerCellModel != null)
                {
				    peerCellModel.IsLoading = false;
                }
			}
            else
            {
                if (peerCellModel != null)
                {
                    peerCellModel.IsLoading = false;
                }
				logger.Error($"Replace Peer error - peerid: {peerId}, replace number: {replaceNumber}, code: {result.Error}");
            }

			return result.Error;
		}
	}
}
