/*
 * Marks a string field as a buff key and says whether the buff goes to towers or to enemies.
 */
using System;

namespace Gameplay
{
    [AttributeUsage(AttributeTargets.Field)]
    public class BuffKeyAttribute : Attribute
    {
        public enum KeyType
        {
            ToTower,
            ToEnemy
        }

        public KeyType Type { get; private set; }

        public BuffKeyAttribute(KeyType type)
        {
            Type = type;
        }
    }
}
