/*
 * Link annotations are wrapped through IAnnot rather than IMarkup, so there are no title, subject,
 * popup, state, reply or grouping members. Each call forwards the long handle in pointer to a
 * Module1 helper: the common annotation fields, quad points, highlighting mode, and a list of
 * actions kept per ActionTrigger and addressed by index. The only logic beyond forwarding is in
 * SetHighlightingMode, which refuses one mode before the native helper is reached.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evviria.PDF.Annotations
{
	public sealed class Link : IAnnot
	{
		public Link()
		{
		}

		/// <summary>
		/// Answers false from a constant, matching the IAnnot-only surface, and passes 0 to
		/// Util_SetErrorCodeFromGSDK without reading the handle.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMarkup()
		{
			Module1.Util_SetErrorCodeFromGSDK(0);
			return false;
		}

		public AnnotType GetType()
		{
			Module1.Util_SetErrorCodeFromGSDK(0);
			return AnnotType.Link;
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
		/// Raw handle stored as a long. It is zero after construction and is forwarded unchecked by
		/// every member.
		/// </summary>
		public long pointer
		{
			get { return _pointer; }
			set { _pointer = value; }
		}

		public List<PointF> GetQuadPoints()
		{
			return Module1.FSPDF_AnnotUtil_GetQuadPoints(pointer);
		}

		public void SetQuadPoints(List<PointF> quadPoints)
		{
			Module1.FSPDF_AnnotUtil_SetQuadPoints(pointer, quadPoints);
		}

		public HighlightingMode GetHighlightingMode()
		{
			return Module1.FSPDF_AnnotUtil_GetHighlightingMode(pointer);
		}

		/// <summary>
		/// HighlightingMode.Toggle is stopped here: instead of calling the setter, -16 is passed to
		/// Util_SetErrorCodeFromGSDK, and no exception is thrown. Any other value reaches the
		/// native helper. Callers must check the error state afterwards to notice the refusal.
		/// </summary>
		public void SetHighlightingMode(HighlightingMode highlightingMode)
		{
			if (HighlightingMode.Toggle == highlightingMode)
			{
				Module1.Util_SetErrorCodeFromGSDK(-16);
			}
			else
			{
				Module1.FSPDF_AnnotUtil_SetHighlightingMode(pointer, highlightingMode);
			}
		}

		public int CountActions(ActionTrigger trigger)
		{
			return Module1.FSPDF_AnnotUtil_CountActions(pointer, trigger);
		}

		/// <summary>
		/// The trigger selects which action list is used, and index is a position within that list.
		/// Use CountActions with the same trigger to find how many entries there are.
		/// </summary>
		public Action GetAction(ActionTrigger trigger, int index)
		{
			return Module1.FSPDF_AnnotUtil_GetAction(pointer, trigger, index);
		}

		/// <summary>
		/// SetAction returns nothing, so its outcome is not reported here. InsertAction and
		/// RemoveAction report theirs through the returned bool.
		/// </summary>
		public void SetAction(ActionTrigger trigger, int index, Action action)
		{
			Module1.FSPDF_AnnotUtil_SetAction(pointer, trigger, index, action);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool InsertAction(ActionTrigger trigger, int index, Action action)
		{
			return Module1.FSPDF_AnnotUtil_InsertAction(pointer, trigger, index, action);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveAction(ActionTrigger trigger, int index)
		{
			return Module1.FSPDF_AnnotUtil_RemoveAction(pointer, trigger, index);
		}

		/// <summary>
		/// Clears only the list for the given trigger. Lists for other triggers are left alone.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveAllActions(ActionTrigger trigger)
		{
			return Module1.FSPDF_AnnotUtil_RemoveAllActions(pointer, trigger);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool ResetApppearanceStream()
		{
			return Module1.FSPDF_AnnotUtil_ResetApppearance(pointer);
		}

		private long _pointer;
	}
}
