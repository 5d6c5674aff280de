/*
 * A helper that exposes one editor-prefixed call, which loads the current data.
 */
using UnityEngine;

namespace GALDETRO.Core.Architecture.WritableData
{
    public interface IWritableScriptableObjectHelper
    {
        void Editor_LoadCurrentData();
    }

}
