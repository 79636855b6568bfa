/*
 * Popup annotations are wrapped through IAnnot by forwarding the long handle in pointer to Module1
 * helpers. The shared annotation members are present, plus an open-status flag read and written
 * through its own pair of helpers. IsMarkup and GetType answer from constants and reset the error
 * code to 0 rather than querying the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Evviria.PDF.Annotations
{
	public sealed class Popup : IAnnot
	{
		public Popup()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMarkup()
		{
			Module1.Util_SetErrorCodeFromGSDK(0);
			return false;
		}

		/// <summary>
		/// Fixed AnnotType.Popup without reading the handle. This method hides object.GetType for
		/// callers typed as Popup.
		/// </summary>
		public AnnotType GetType()
		{
			Module1.Util_SetErrorCodeFromGSDK(0);
			return AnnotType.Popup;
		}

		public string GetContents()
		{
			return Module1.Util_GetStringfromGSDK(pointer, 1);
		}

		public void SetContents(string content)
		{
			Module1.Util_SetString2GSDK(pointer, 1, content);
		}

		public DateTime GetModifiedTime()
		{
			return Module1.FSPDF_AnnotUtil_GetModifiedTime(pointer);
		}

		public void SetModifiedTime(DateTime modifiedTime)
		{
			Module1.FSPDF_AnnotUtil_SetModifiedTime(pointer, modifiedTime);
		}

		public uint GetFlags()
		{
			return Module1.FSPDF_AnnotUtil_GetFlags(pointer);
		}

		public void SetFlags(uint flags)
		{
			Module1.FSPDF_AnnotUtil_SetFlags(pointer, flags);
		}

		public string GetName()
		{
			return Module1.Util_GetStringfromGSDK(pointer, 2);
		}

		public void SetName(string name)
		{
			Module1.Util_SetString2GSDK(pointer, 2, name);
		}

		public RectF GetRect()
		{
			return Module1.FSPDF_AnnotUtil_GetRect(pointer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Move(RectF rect)
		{
			return Module1.FSPDF_AnnotUtil_Move(pointer, rect);
		}

		public BorderInfo GetBorderInfo()
		{
			return Module1.FSPDF_AnnotUtil_GetBorderInfo(pointer);
		}

		public void SetBorderInfo(BorderInfo border)
		{
			Module1.FSPDF_AnnotUtil_SetBorderInfo(pointer, border);
		}

		/// <summary>
		/// Raw native handle as a long. It is 0 until set, and every forwarded call passes it
		/// unchecked.
		/// </summary>
		public long pointer
		{
			get { return _pointer; }
			set { _pointer = value; }
		}

		/// <summary>
		/// The open state is a bool in both directions. MarshalAs U1 gives it a one-byte form for
		/// interop callers only.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetOpenStatus()
		{
			return Module1.FSPDF_AnnotUtil_GetOpenStatus(pointer);
		}

		public void SetOpenStatus([MarshalAs(UnmanagedType.U1)] bool status)
		{
			Module1.FSPDF_AnnotUtil_SetOpenStatus(pointer, status);
		}

		/// <summary>
		/// Backing field for pointer.
		/// </summary>
		private long _pointer;
	}
}
