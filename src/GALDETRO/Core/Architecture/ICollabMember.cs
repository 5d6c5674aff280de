/*
 * A member a collab hub can register, with a start callback and a finished flag.
 */
namespace GALDETRO.Core.Architecture
{
    public interface ICollabMember
    {
        void OnStartWorking();
        bool IsFinished { get; }
    }
}
