/*
 * What ISharing is asked to share.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public class ShareContent
    {
    }
}
