/*
 * Byte-buffer helper for the user record: copies count bytes from src at srcOffset into dst at
 * dstOffset (destination first, as memcpy).
 */
using System;

public class BufferTool
{
	public static void CopyMemory (byte[] dst, int dstOffset, byte[] src, int srcOffset, int count)
	{
		Buffer.BlockCopy (src, srcOffset, dst, dstOffset, count);
	}
}
