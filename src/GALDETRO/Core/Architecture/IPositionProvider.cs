/*
 * Exposes a single read-only Vector3 position.
 */
using UnityEngine;

namespace GALDETRO.Core.Architecture
{
    public interface IPositionProvider
    {
        Vector3 Position { get; }
    }
}
