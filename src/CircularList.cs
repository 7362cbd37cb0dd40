/// <summary>
/// List of at most Capacity items; when full, Add replaces the oldest. this[0] is the oldest item.
/// </summary>
public class CircularList<T>
{
    private readonly T[] items;
    private int oldest;

    public int Capacity => items.Length;
    public int Count { get; private set; }

    public CircularList(int capacity)
    {
        items = new T[capacity];
    }

    public T this[int index] => items[(oldest + index) % items.Length];

    public void Add(T item)
    {
        if (Count < items.Length)
        {
            items[(oldest + Count) % items.Length] = item;
            Count++;
        }
        else
        {
            items[oldest] = item;
            oldest = (oldest + 1) % items.Length;
        }
    }

    public void Clear()
    {
        oldest = 0;
        Count = 0;
    }
}
