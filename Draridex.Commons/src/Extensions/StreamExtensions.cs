using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;

namespace Draridex.Commons.Extensions
{
	/// <summary>
	/// Represents the extension operations for Stream related classes.
	/// </summary>
	public static class StreamExtensions
	{
		/// <summary>
		/// Read specific count bytes from a stream and then close the stream.
		/// </summary>
		/// <param name="stream">The source stream to read.</param>
		/// <param name="count">The count of bytes to read.</param>
		/// <returns>The bytes read.</returns>
		public static byte[] ReadBytes(this Stream stream, Int64 count)
		{
			// The stream is always closed, even when reading fails, so callers must not reuse it.
			try
			{
				// The count must fit an Int32 offset and array size.
				Byte[] buffer = new Byte[count];
				Int64 total = 0;

				while (total != count)
				{
					Int32 subTotal = stream.Read(buffer, (Int32)total, buffer.Length - (Int32)total);

					if (subTotal <= 0)
					{
						// On early end of stream the buffer keeps trailing zeros, so the caller
						// cannot tell how many bytes were real.
						return buffer;
					}

					total += subTotal;
				}

				return buffer;
			}
			finally
			{
				stream.Close();
				stream.Dispose();
			}
		}

		/// <summary>
		/// Read every bytes from specific stream.
		/// </summary>
		/// <param name="stream">The source stream to read.</param>
		/// <returns>The bytes read from the stream.</returns>
		public static byte[] ReadBytesToEnd(this Stream stream)
		{
			try
			{
				List<Byte[]> buffers = new List<Byte[]>();
				Int64 total = 0;

				while (true)
				{
					Byte[] buffer = new Byte[1024];
					Int32 count = stream.Read(buffer, 0, buffer.Length);

					if (count <= 0)
					{
						break;
					}

					total += count;
					// Only the filled part of each 1024-byte chunk is kept, so a short read leaves
					// no padding.
					buffers.Add(buffer.Take(count).ToArray());
				}

				return buffers.SelectMany(x => x).ToArray();
			}
			finally
			{
				stream.Close();
				stream.Dispose();
			}
		}

		/// <summary>
		/// Copy this stream to a destination stream which could notify the the number of bytes 
		/// transfered. 
		/// </summary>
		/// <param name="source">The source stream to copy from.</param>
		/// <param name="destination">The destination stream to copy to.</param>
		/// <param name="totalNotifier">To notify the count of all bytes transfered.</param>
		/// <param name="partNotifier">To notify the count of bytes transfered.</param>
		public static void CopyTo(this Stream source, Stream destination, Action<Int64> totalNotifier, Action<Int32> partNotifier)
		{
			// Both streams are closed at the end, whether the copy succeeds or not.
			Byte[] buffer = new Byte[65536];
			Int64 total = 0;

			try
			{
				while (true)
				{
					Int32 count = source.Read(buffer, 0, buffer.Length);

					if (count <= 0)
					{
						break;
					}

					total += count;
					destination.Write(buffer, 0, count);
					// The part notifier gets this chunk's size and the total notifier the running
					// sum, e.g. 65536 then 65536 for the first full chunk.
					partNotifier(count);
					totalNotifier(total);
				}
			}
			finally
			{
				source.Close();
				source.Dispose();
				destination.Flush();
				destination.Close();
				destination.Dispose();
			}
		}

		/// <summary>
		/// Read a string value to the end for specific stream.
		/// </summary>
		/// <param name="stream">The source stream to read from.</param>
		/// <returns>The string content of the specific stream.</returns>
		public static string ReadStringToEnd(this Stream stream)
		{
			try
			{
				// The reader closes the stream as it is disposed; closing again in finally is
				// harmless.
				using (StreamReader reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
			finally
			{
				stream.Close();
				stream.Dispose();
			}
		}
	}
}
