/*
 * A state machine keyed by a state value U constrained to IConvertible, such as an enum, with a
 * controller type T.
 */
using System;

namespace GALDETRO.Core.Architecture.StateMachine
{
    public interface IFiniteStateMachine<T, U> where T: IFiniteStateController<T, U> where U: IConvertible
    {
        U CurrentState { get; }
        void SetState(U state);
    } 
}
