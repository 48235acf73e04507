/// <summary>
/// Delegate type that maps one argument of type T1 to a TResult.
/// </summary>
internal delegate TResult Mapper<T1, TResult>(T1 p0);
