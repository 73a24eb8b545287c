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
				if (dir == 0 || dir == -1 || base.BaseStream.Position != pos)
				{
					if (base.BaseStream.CanSeek)
					{
						if (dir == 1)
						{
							base.BaseStream.Seek(pos, SeekOrigin.Begin);
						}
						else if (dir == -1)
						{
							base.BaseStream.Seek(pos, SeekOrigin.End);
						}
						else if (dir == 0)
						{
							base.BaseStream.Seek(pos, SeekOrigin.Current);
						}
					}
					else
					{
						throw new InvalidOperationException();
					}
				}
				IntPtr destination = new IntPtr(buffer);
				// len must not exceed the bytes left; a shorter array from ReadBytes makes
				// Marshal.Copy throw.
				Marshal.Copy(base.ReadBytes(len), 0, destination, len);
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
			bool flag = false;
			try
			{
				if (_readFromStream != null)
				{
					flag = true;
				}
				else
				{
					_readFromStream = _ReadFromStreamFunc;
					// The handle keeps the delegate alive so the pointer from GetReadPointer stays
					// callable until it is freed.
					GCHandle value = GCHandle.Alloc(_readFromStream);
					_gchReadFromStream = value;
					IntPtr functionPointerForDelegate = Marshal.GetFunctionPointerForDelegate(_readFromStream);
					_ptrReadFromStream = functionPointerForDelegate.ToPointer();
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		private void FreeReadHandle()
		{
			GC.Collect();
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
