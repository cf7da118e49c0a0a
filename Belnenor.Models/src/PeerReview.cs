/*
 * Peer review with a photo URL, a peer icon URL and text.
 */
namespace Belnenor.Models
{
    public class PeerReview
    {
        public string PhotoURL { get; set; }
        public string IconPeerURL { get; set; }
        public string Text { get; set; }
    }
}
