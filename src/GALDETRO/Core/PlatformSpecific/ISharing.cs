/*
 * A sharing contract that takes a ShareContent, plus an enum of share targets that starts with
 * Unkown.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public enum ShareTarget
    {
        Unkown, 
        Facebook,
        Twitter,
        GooglePlus
    }

    public interface ISharing
    {
        void Share(ShareContent shareContent);
    }
}
