// Stand-in for the MiniJSON plug-in: JSON text to and from Hashtable, ArrayList, string, double, bool and null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public class MiniJSON
{
    // Objects become Hashtables, arrays ArrayLists, numbers doubles. Bad input gives null.
    public static object jsonDecode(string json)
    {
        if (json == null) return null;
        int index = 0;
        try
        {
            object value = ParseValue(json, ref index);
            SkipSpace(json, ref index);
            return index == json.Length ? value : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    public static string jsonEncode(object json)
    {
        var builder = new StringBuilder();
        Write(json, builder);
        return builder.ToString();
    }

    static void SkipSpace(string s, ref int i)
    {
        while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
    }

    static FormatException Bad(int i) { return new FormatException("bad JSON at " + i); }

    static object ParseValue(string s, ref int i)
    {
        SkipSpace(s, ref i);
        if (i >= s.Length) throw Bad(i);
        char c = s[i];
        if (c == '{')
        {
            var table = new Hashtable();
            i++;
            SkipSpace(s, ref i);
            if (i < s.Length && s[i] == '}') { i++; return table; }
            while (true)
            {
                SkipSpace(s, ref i);
                if (i >= s.Length || s[i] != '"') throw Bad(i);
                string key = ParseString(s, ref i);
                SkipSpace(s, ref i);
                if (i >= s.Length || s[i] != ':') throw Bad(i);
                i++;
                table[key] = ParseValue(s, ref i);
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == ',') { i++; continue; }
                if (i < s.Length && s[i] == '}') { i++; return table; }
                throw Bad(i);
            }
        }
        if (c == '[')
        {
            var list = new ArrayList();
            i++;
            SkipSpace(s, ref i);
            if (i < s.Length && s[i] == ']') { i++; return list; }
            while (true)
            {
                list.Add(ParseValue(s, ref i));
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == ',') { i++; continue; }
                if (i < s.Length && s[i] == ']') { i++; return list; }
                throw Bad(i);
            }
        }
        if (c == '"') return ParseString(s, ref i);
        foreach (string word in new[] { "true", "false", "null" })
        {
            if (string.CompareOrdinal(s, i, word, 0, word.Length) == 0)
            {
                i += word.Length;
                return word == "null" ? null : (object)(word == "true");
            }
        }
        int start = i;
        while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
        double number;
        if (i == start || !double.TryParse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            throw Bad(start);
        return number;
    }

    static string ParseString(string s, ref int i)
    {
        var builder = new StringBuilder();
        i++;
        while (i < s.Length)
        {
            char c = s[i++];
            if (c == '"') return builder.ToString();
            if (c != '\\') { builder.Append(c); continue; }
            if (i >= s.Length) break;
            c = s[i++];
            switch (c)
            {
                case 'b': builder.Append('\b'); break;
                case 'f': builder.Append('\f'); break;
                case 'n': builder.Append('\n'); break;
                case 'r': builder.Append('\r'); break;
                case 't': builder.Append('\t'); break;
                case 'u':
                    int code;
                    if (i + 4 > s.Length || !int.TryParse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        throw Bad(i);
                    builder.Append((char)code);
                    i += 4;
                    break;
                default: builder.Append(c); break;
            }
        }
        throw Bad(i);
    }

    static void Write(object value, StringBuilder b)
    {
        if (value == null) { b.Append("null"); return; }
        if (value is string || value is char) { WriteString(value.ToString(), b); return; }
        if (value is bool) { b.Append((bool)value ? "true" : "false"); return; }
        if (value is IDictionary)
        {
            var table = (IDictionary)value;
            b.Append('{');
            bool first = true;
            foreach (DictionaryEntry e in table)
            {
                if (!first) b.Append(',');
                first = false;
                WriteString(e.Key.ToString(), b);
                b.Append(':');
                Write(e.Value, b);
            }
            b.Append('}');
            return;
        }
        if (value is IList)
        {
            b.Append('[');
            bool first = true;
            foreach (object item in (IList)value)
            {
                if (!first) b.Append(',');
                first = false;
                Write(item, b);
            }
            b.Append(']');
            return;
        }
        if (value is IConvertible)
        {
            b.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            return;
        }
        WriteString(value.ToString(), b);
    }

    static void WriteString(string s, StringBuilder b)
    {
        b.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': b.Append("\\\""); break;
                case '\\': b.Append("\\\\"); break;
                case '\n': b.Append("\\n"); break;
                case '\r': b.Append("\\r"); break;
                case '\t': b.Append("\\t"); break;
                default:
                    if (c < ' ') b.Append("\\u").Append(((int)c).ToString("x4"));
                    else b.Append(c);
                    break;
            }
        }
        b.Append('"');
    }
}

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj)
    {
        return MiniJSON.jsonEncode(obj);
    }
}
