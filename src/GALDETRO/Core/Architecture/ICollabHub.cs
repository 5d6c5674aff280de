/*
 * A hub that adds open and close registration, start-working and finished steps to the
 * registration contract.
 */
namespace GALDETRO.Core.Architecture
{
    public interface ICollabHub:ICollabHubRegister
    {
        bool IsFinished { get; }
        void OpenRegistration();
        void CloseRegistration();
        void StartWorking();
    }
}
