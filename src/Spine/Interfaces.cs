/*
 * Core Spine contracts: updatable objects, timelines applied to a skeleton between two times with
 * an alpha and an event list, and texture loaders for atlas pages.
 */
using System;

namespace Spine
{
    public interface IUpdatable
    {
        void Update();
    }

    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, String path);
        /// <summary>
        /// With only System imported, Object here is System.Object.
        /// </summary>
        void Unload(Object texture);
    }
}
