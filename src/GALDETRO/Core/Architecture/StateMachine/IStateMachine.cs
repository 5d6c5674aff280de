/*
 * A state machine that swaps whole controller objects of type T instead of state values.
 */
namespace GALDETRO.Core.Architecture.StateMachine
{
    public interface IStateMachine<T> where T: IStateController<T>
    {
        T currentStateController { get; }
        void SetStateController(T stateController);
    }
}
