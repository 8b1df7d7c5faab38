/// <summary>
/// Generic contract exposing a single read-only Value of type T.
/// </summary>
public interface IGenericEventArgs<T>
{
    T Value { get; }
}
