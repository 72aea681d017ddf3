/*
 * Splits a separated string into an array, turning each part into a value with the given parse
 * function.
 */
using System;

public static class SerializeTool
{
    /// <summary>
    /// "1,2,3," gives {1, 2, 3}: empty parts (the trailing separator) are skipped.
    /// </summary>
    public static T[] ParseToArr<T>(Func<string, T> parse, string data, string sep)
    {
        // Null or empty data returns null rather than an empty array.
        if (string.IsNullOrEmpty(data))
            return null;
        string[] parts = data.Split(new string[] { sep }, StringSplitOptions.RemoveEmptyEntries);
        T[] ret = new T[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            ret[i] = parse(parts[i]);
        }
        return ret;
    }
}
