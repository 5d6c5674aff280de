/*
 * Bundles a cursor over a sequence: the item count, the current index and the item at that index,
 * all freely settable.
 */
namespace Gameplay
{
    public struct EnumeratorHandle<T>
    {
        public EnumeratorHandle(int count, int index, T value)
            : this()
        {
            this.Count = count;
            this.Index = index;
            this.Value = value;
        }

        public int Count { get; set; }

        public int Index { get; set; }

        public T Value { get; set; }
    }
}
