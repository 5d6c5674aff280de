/*
 * The controller type of an IFiniteStateMachine<T, U>, whose states are values of U.
 */
namespace GALDETRO.Core.Architecture.StateMachine
{
    public interface IFiniteStateController<T, U>
    {
    }
}
