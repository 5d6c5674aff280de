/*
 * A controller object that an IStateMachine<T> swaps in as its current state.
 */
namespace GALDETRO.Core.Architecture.StateMachine
{
    public interface IStateController<T>
    {
    }
}
