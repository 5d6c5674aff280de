/*
 * The registration side of a hub: a Finish event, an IsOpening flag and Register for members.
 */
using System;

namespace GALDETRO.Core.Architecture
{
    public interface ICollabHubRegister
    {
        event Action Finish;
        bool IsOpening { get; }
        void Register(ICollabMember member);
    }
}
