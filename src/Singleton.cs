/// <summary>
/// Lazily creates one T with its parameterless constructor on the first Instance read and returns
/// that same object afterward; each closed type T has its own static instance.
/// </summary>
public abstract class Singleton<T> where T : new()
{
    static T instance = default(T);

    protected Singleton() { }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
