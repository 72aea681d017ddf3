using System;
using System.Text;

public static class TextReadAndWrite
{
    public static string ConvertBytesToString(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// The encrypted packs file hides a resource of the game: no decoder is written here. The
    /// start clears "GiftEncrypt" unless the host asks for it, and the shipped packs.xml is plain.
    /// </summary>
    public static byte[] Decode(byte[] bytes)
    {
        throw new NotSupportedException("encrypted resources are not decoded");
    }
}
