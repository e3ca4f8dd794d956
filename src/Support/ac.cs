/// <summary>
///  The code's hidden strings: <see cref="ji"/> gives an opaque token made from the string's number, nothing more.
/// </summary>
internal static class ac
{
    internal static string ji(int id) => "ji" + id;
}
