/*
 * A user project shape extended with a flag for whether it was reviewed.
 */
namespace Belnenor.Models.DTO
{
    public class PeerUserProjectDto : UserProjectDto
    {
        public bool IsReviewed { get; set; }
    }
}
