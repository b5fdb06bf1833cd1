/*
 * Ties unmanaged memory to disposable objects. context_node_wchar copies a string into unmanaged
 * UTF-16 memory and hands the pointer back through its first argument, while context_node_char
 * frees its pointer through Module1.free. marshal_context disposes every IDisposable entry in its
 * list when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	internal class context_node_base
	{
		public static bool _Needs_Context = true;

		public context_node_base()
		{
		}
	}

	internal class context_node_char : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		private unsafe void ReleasePointer()
		{
			Module1.free(_ptr);
		}

		protected virtual void Dispose(bool disposing)
		{
			ReleasePointer();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	internal class context_node_wchar : context_node_base, IDisposable
	{
		private IntPtr _ip;

		/// <summary>
		/// The pointer written to *_to_object is valid only until Dispose frees the memory.
		/// </summary>
		public unsafe context_node_wchar(char** _to_object, string _from_object)
		{
			IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
			_ip = ip;
			*_to_object = (char*)_ip.ToPointer();
		}

		private void ReleaseString()
		{
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(_ip);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			ReleaseString();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	internal class marshal_context : IDisposable
	{
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		public marshal_context()
		{
		}

		private void CleanUp()
		{
			foreach (object node in _clean_up_list)
			{
				// Entries that are not IDisposable are skipped.
				IDisposable disposable = node as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// Cleanup runs only on explicit disposal; the class declares no finalizer.
			if (disposing)
			{
				CleanUp();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
