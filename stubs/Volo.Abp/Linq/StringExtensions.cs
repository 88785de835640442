// Stand-in for ABP's string extensions.
namespace System;

public static class StringExtensions
{
    public static bool IsNullOrWhiteSpace(this string str) => string.IsNullOrWhiteSpace(str);
}
