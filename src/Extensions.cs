/*
 * Joins arrays and lists into delimited strings, and converts strings and arrays element by
 * element with Convert.ChangeType. Both join methods write the first element and then put a
 * delimiter before each later one, so no delimiter trails. They return null for null input and an
 * empty string for empty input.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class Extensions
{
    public static string ToString<T>(this T[] array, string delimiter)
    {
        if (array != null)
        {
            var builder = new StringBuilder();
            if (array.Length > 0)
            {
                // E.g. {1, 2, 3} with "," gives "1,2,3", and a single element gives just that
                // element.
                builder.Append(array[0]);
            }
            
            for (int i = 1; i < array.Length; i++)
            {
                builder.Append(delimiter);
                builder.Append(array[i]);
            }
            
            return builder.ToString();
        }

        return null;
    }

    public static string ToString<T>(this List<T> list, string delimiter)
    {
        if (list != null)
        {
            var builder = new StringBuilder();
            if (list.Count > 0)
            {
                builder.Append(list[0]);
            }

            for (int i = 1; i < list.Count; i++)
            {
                builder.Append(delimiter);
                builder.Append(list[i]);
            }

            return builder.ToString();
        }

        return null;
    }

    /// <summary>
    /// Splits on the delimiter and converts each piece to T; null or empty input gives null, and a
    /// piece that cannot be converted throws.
    /// </summary>
    public static T[] ToString<T>(string delimString, string delimiter)
    {
        if (!String.IsNullOrEmpty(delimString))
        {
            // StringSplitOptions.None keeps empty pieces, so "1,,2" yields an empty middle piece,
            // and that piece fails to convert to a numeric T.
            var splitOn = delimString.Split(new string[] { delimiter }, StringSplitOptions.None);
            var array = new T[splitOn.Length];

            for (int i = 0; i < splitOn.Length; i++)
            {
                array[i] = (T)Convert.ChangeType(splitOn[i], typeof(T));
            }

            return array;
        }
        return null;
    }
    
    public static T[] ConvertArray<F, T>(F[] fromArray)
    {
        // A null fromArray throws on Length; each element goes through Convert.ChangeType, which
        // throws when no conversion exists.
        var toArray = new T[fromArray.Length];

        for (int i = 0; i < fromArray.Length; i++)
        {
            toArray[i] = (T)Convert.ChangeType(fromArray[i], typeof(T));
        }
        return toArray;
    }

    public static List<T> ConvertList<F, T>(F[] fromArray)
    {
        var list = new List<T>();

        for (int i = 0; i < fromArray.Length; i++)
        {
            list.Add((T)Convert.ChangeType(fromArray[i], typeof(T)));
        }
        return list;
    }
}
