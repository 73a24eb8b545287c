/*
 * Lets native code read from a Stream through a callback that fills a native buffer. The
 * constructor wraps _ReadFromStreamFunc in a ReadFromStreamHandler delegate, keeps that delegate
 * alive with a GCHandle, and takes a function pointer that GetReadPointer hands out. Each callback
 * seeks and reads while holding _readLock, so concurrent callbacks cannot interleave a seek with
 * another read. Both dispose paths free the handle before disposing the base reader.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace SelreNia
{
	public class xPDFBinaryReader : BinaryReader, IDisposable
	{
		private object _readLock;

		private GCHandle _gchReadFromStream;

		private unsafe void* _ptrReadFromStream;

		private ReadFromStreamHandler _readFromStream;

		/// <summary>
		/// dir picks the seek origin: 1 start, -1 end, 0 current; other values skip seeking. A seek
		/// from the start is skipped when Position already equals pos; otherwise a non-seekable
		/// stream throws.
		/// </summary>
		private unsafe void _ReadFromStreamFunc(byte* buffer, int dir, int pos, int len)
		{
			try
			{
				Monitor.Enter(_readLock);
				// For example, with dir 1 and Position already 100, a read at pos 100 skips Seek;
				// dir 0 with pos 0 still calls Seek, which leaves Position unchanged.
				if (dir == 0 || dir == -1 || BaseStream.Position != pos)
				{
					if (BaseStream.CanSeek)
					{
						if (dir == 1)
						{
							BaseStream.Seek(pos, SeekOrigin.Begin);
						}
						else if (dir == -1)
						{
							BaseStream.Seek(pos, SeekOrigin.End);
						}
						else if (dir == 0)
						{
							BaseStream.Seek(pos, SeekOrigin.Current);
						}
					}
					else
					{
						throw new InvalidOperationException();
					}
				}
				// Near the end of the stream ReadBytes can return fewer than len bytes, and
				// Marshal.Copy then throws; the finally block still releases the lock.
				Marshal.Copy(ReadBytes(len), 0, new IntPtr(buffer), len);
			}
			finally
			{
				Monitor.Exit(_readLock);
			}
		}

		internal unsafe void* GetReadPointer()
		{
			return _ptrReadFromStream;
		}

		public unsafe xPDFBinaryReader(Stream stream)
			: base(stream)
		{
			_readLock = new object();
			_readFromStream = null;
			bool constructed = false;
			try
			{
				if (_readFromStream != null)
				{
					constructed = true;
				}
				else
				{
					_readFromStream = _ReadFromStreamFunc;
					// The handle keeps the delegate reachable while native code may call the
					// pointer taken from it; without it the delegate could be collected and the
					// pointer would dangle.
					_gchReadFromStream = GCHandle.Alloc(_readFromStream);
					_ptrReadFromStream = Marshal.GetFunctionPointerForDelegate(_readFromStream).ToPointer();
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		private void FreeReadHandle()
		{
			GC.Collect();
			// The IsAllocated check keeps a repeated Dispose from freeing the handle twice.
			if (_gchReadFromStream.IsAllocated)
			{
				_gchReadFromStream.Free();
			}
		}

		private void ReleaseManaged()
		{
			FreeReadHandle();
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManaged();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					FreeReadHandle();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
