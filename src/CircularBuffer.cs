/// <summary>
/// Fixed ring of slots made up front. MoveNext steps to the next slot and hands it out for reuse;
/// this[0] is the newest slot, this[1] the one before, and so on around the ring.
/// </summary>
public class CircularBuffer<T> where T : new()
{
    private readonly T[] slots;
    private int newest = -1;

    public int Count { get; private set; }

    public CircularBuffer(int capacity)
    {
        slots = new T[capacity];
        for (int i = 0; i < capacity; i++)
        {
            slots[i] = new T();
        }
    }

    public T MoveNext()
    {
        newest = (newest + 1) % slots.Length;
        if (Count < slots.Length)
        {
            Count++;
        }

        return slots[newest];
    }

    public T this[int index]
    {
        get
        {
            int slot = (newest - index) % slots.Length;
            return slots[slot < 0 ? slot + slots.Length : slot];
        }
    }
}
