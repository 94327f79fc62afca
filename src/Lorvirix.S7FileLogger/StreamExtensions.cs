using System;
using Lorvirix;
using System.IO;

public static class StreamExtensions
{
    public static void WriteRemainingTo(this MemoryStream me, Stream stream)
    {
        Guard.DenyNull(me, "me", false);
        Guard.DenyNull(stream, "stream", false);

        // Writes from the current position without moving it; uses the whole internal buffer, so a
        // non-exposable buffer throws.
        stream.Write(me.GetBuffer(), (Int32)me.Position, (Int32)(me.Length - me.Position));
    }

    public static void ReadRemainingInto(this Stream me, MemoryStream stream)
    {
        Guard.DenyNull(me, "me", false);
        Guard.DenyNull(stream, "stream", false);

        if (me.CanSeek)
        {
            Int32 position = (Int32)stream.Position;
            // Grows the target to hold the rest of the source after its own position.
            Int32 length = (Int32)(me.Length - me.Position) + position;

            stream.SetLength(length);

            Byte[] buffer = stream.GetBuffer();

            // A read returning 0 before length is reached would loop forever.
            while (position < length)
                position += me.Read(buffer, position, length - position);
        }
        else
            me.CopyTo(stream);
    }

    public static void CopyStreamTo(this Stream me, Stream stream)
    {
        Guard.DenyNull(me, "me", false);
        Guard.DenyNull(stream, "stream", false);

        // Ensure that only 8 KB of the required memory are allocated.
        Int32 maxBufferLength = 8192;

        if (me.CanSeek)
        {
            // Do not allocate more than the bytes remaining in the source stream.
            maxBufferLength = Math.Min((Int32)(me.Length - me.Position), maxBufferLength);
        }

        Int32 readBytes = 0;
        Byte[] buffer = new Byte[maxBufferLength];

        // Read until we have transferred all the bytes from the source stream.
        while ((readBytes = me.Read(buffer, 0, buffer.Length)) > 0)
        {
            stream.Write(buffer, 0, readBytes);
        }
    }
}
