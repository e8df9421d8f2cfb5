/// <summary>
/// Offers logging entry points in the usual formats, but every method body is empty, so calls
/// through it produce no output.
/// </summary>
public static class Log
{
    public static void Format(string format, params object[] args)
    {
    }
    public static void FormatWarning(string format, params object[] args)
    {
    }
    public static void FormatError(string format, params object[] args)
    {
    }
    public static void Message(string message)
    {
    }

    public static void Warning(string message)
    {
    }

    public static void Error(string message)
    {
    }
}
