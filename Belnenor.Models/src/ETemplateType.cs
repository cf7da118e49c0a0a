/*
 * Template layouts: one image is 1, two images 2.
 */
namespace Belnenor.Models
{
    public enum ETemplateType
    {
        OneImage = 1,
        TwoImages
    }
}
