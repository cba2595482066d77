/// <summary>
/// Puts a struct value inside a class so that holders share and change one copy; Get and Set mirror
/// Value.
/// </summary>
public class ValueWrapper<T> where T : struct
{
    public ValueWrapper()
    {

    }
    public ValueWrapper(T value)
    {
        this.Value = value;
    }
    public T Value { get; set; }
    public void Set(T value)
    {
        this.Value = value;
    }
    public T Get()
    {
        return this.Value;
    }
}
