/*
 * Declares a response type that adds no members to ResponseBasic.
 */
namespace Belnenor.Models
{
    public class ResponseDeleteUserProfile : ResponseBasic
    {
        /// <summary>
        /// Only forwards to the parameterless ResponseBasic constructor.
        /// </summary>
        public ResponseDeleteUserProfile() : base()
        {
        }
    }
}
