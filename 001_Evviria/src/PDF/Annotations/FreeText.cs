/*
 * Free-text annotations are exposed through the same forwarding pattern as the other annotation
 * wrappers: every member except IsMarkup and GetType passes the long handle in pointer to a
 * Module1 helper and returns its result unchanged. Beyond the shared markup members (contents,
 * times, flags, rectangle, border, title, subject, opacity, intent, popup, states, replies,
 * grouping), this class adds text alignment, a default appearance, line-ending styles and callout
 * line points. No value is cached: each getter asks the native side again, and each setter writes
 * straight through. The handle has to be assigned through pointer before use, because the
 * constructor leaves it at 0.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evviria.PDF.Annotations
{
	public sealed class FreeText : IMarkup
	{
		public FreeText()
		{
		}

		/// <summary>
		/// Answers true from a constant after passing 0 to Util_SetErrorCodeFromGSDK. Only the
		/// error-reporting step runs; the handle is never read.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMarkup()
		{
			Module1.Util_SetErrorCodeFromGSDK(0);
			return true;
		}

		/// <summary>
		/// The type is fixed to AnnotType.FreeText here instead of being queried. Callers typed as
		/// FreeText reach this method, not object.GetType.
		/// </summary>
		public AnnotType GetType()
		{
			Module1.Util_SetErrorCodeFromGSDK(0);
			return AnnotType.FreeText;
		}

		/// <summary>
		/// String fields go through one pair of helpers keyed by an integer: 1 for contents, 2 for
		/// name, 3 for title, 4 for subject, 5 for intent. Each getter uses the same key as its
		/// setter.
		/// </summary>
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
		/// Plain long handle with no validation. Every method below forwards it as-is, so a wrapper
		/// whose pointer has not been set forwards 0.
		/// </summary>
		public long pointer
		{
			get { return _pointer; }
			set { _pointer = value; }
		}

		public string GetTitle()
		{
			return Module1.Util_GetStringfromGSDK(pointer, 3);
		}

		public void SetTitle(string title)
		{
			Module1.Util_SetString2GSDK(pointer, 3, title);
		}

		public string GetSubject()
		{
			return Module1.Util_GetStringfromGSDK(pointer, 4);
		}

		public void SetSubject(string subject)
		{
			Module1.Util_SetString2GSDK(pointer, 4, subject);
		}

		public float GetOpacity()
		{
			return Module1.FSPDF_AnnotUtil_GetOpacity(pointer);
		}

		public void SetOpacity(float opacity)
		{
			Module1.FSPDF_AnnotUtil_SetOpacity(pointer, opacity);
		}

		public string GetIntent()
		{
			return Module1.Util_GetStringfromGSDK(pointer, 5);
		}

		public void SetIntent(string intent)
		{
			Module1.Util_SetString2GSDK(pointer, 5, intent);
		}

		public DateTime GetCreationTime()
		{
			return Module1.FSPDF_AnnotUtil_GetCreationTime(pointer);
		}

		public void SetCreationTime(DateTime creationTime)
		{
			Module1.FSPDF_AnnotUtil_SetCreationTime(pointer, creationTime);
		}

		public Popup GetPopup()
		{
			return Module1.FSPDF_AnnotUtil_GetPopup(pointer);
		}

		public int CountStates(int stateModel)
		{
			return Module1.FSPDF_AnnotUtil_CountStateAnnots(pointer, stateModel);
		}

		public Note GetState(int stateModel, int index)
		{
			return Module1.FSPDF_AnnotUtil_GetStateAnnot(pointer, stateModel, index);
		}

		/// <summary>
		/// The new state is returned as a Note wrapper produced by Module1. RemoveAllStates reports
		/// its outcome only through the returned bool.
		/// </summary>
		public Note AddState(State state)
		{
			return Module1.FSPDF_AnnotUtil_AddState(pointer, state);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveAllStates()
		{
			return Module1.FSPDF_AnnotUtil_RemoveAllStates(pointer);
		}

		public int CountReplies()
		{
			return Module1.FSPDF_AnnotUtil_CountReplies(pointer);
		}

		public Note GetReply(int index)
		{
			return Module1.FSPDF_AnnotUtil_GetReply(pointer, index);
		}

		public Note AddReply()
		{
			return Module1.FSPDF_AnnotUtil_AddReply(pointer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveReply(int index)
		{
			return Module1.FSPDF_AnnotUtil_RemoveReply(pointer, index);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveAllReplies()
		{
			return Module1.FSPDF_AnnotUtil_RemoveAllReplies(pointer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsGrouped()
		{
			return Module1.FSPDF_AnnotUtil_IsGrouped(pointer);
		}

		public IMarkup GetGroupHeader()
		{
			return Module1.FSPDF_AnnotUtil_GetGroupHeader(pointer);
		}

		public List<IMarkup> GetGroupElements()
		{
			return Module1.FSPDF_AnnotUtil_GetGroupElements(pointer);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Ungroup()
		{
			return Module1.FSPDF_AnnotUtil_Ungroup(pointer);
		}

		/// <summary>
		/// Alignment is a bare int passed through unchecked in both directions. Whatever range the
		/// native side accepts is enforced only there.
		/// </summary>
		public int GetAlignment()
		{
			return Module1.FSPDF_AnnotUtil_GetAlignment(pointer);
		}

		public void SetAlignment(int alignment)
		{
			Module1.FSPDF_AnnotUtil_SetAlignment(pointer, alignment);
		}

		/// <summary>
		/// The DefaultAppearance value is returned from, and handed to, Module1 directly. This
		/// class does not copy or adjust it.
		/// </summary>
		public DefaultAppearance GetDefaultAppearance()
		{
			return Module1.FSPDF_AnnotUtil_GetDefaultAppearance(pointer);
		}

		public void SetDefaultAppearance(DefaultAppearance defaultAP)
		{
			Module1.FSPDF_AnnotUtil_SetDefaultAppearance(pointer, defaultAP);
		}

		/// <summary>
		/// The trailing true is also passed by SetLineEndingStyles. Keep the flag the same in both
		/// so reads and writes address the same setting.
		/// </summary>
		public List<string> GetLineEndingStyles()
		{
			return Module1.FSPDF_AnnotUtil_GetLineEndingStyles(pointer, true);
		}

		/// <summary>
		/// Both styles are written in one call, so changing only one means reading the current list
		/// with GetLineEndingStyles first and passing the other value back.
		/// </summary>
		public void SetLineEndingStyles(string startingStyle, string endingStyle)
		{
			Module1.FSPDF_AnnotUtil_SetLineEndingStyles(pointer, startingStyle, endingStyle, true);
		}

		/// <summary>
		/// Returns the list Module1 builds. SetCalloutLinePoints always writes exactly three
		/// points.
		/// </summary>
		public List<PointF> GetCalloutLinePoints()
		{
			return Module1.FSPDF_AnnotUtil_GetCalloutLinePoints(pointer);
		}

		/// <summary>
		/// The three points are passed in argument order with no checks here.
		/// </summary>
		public void SetCalloutLinePoints(PointF point1, PointF point2, PointF point3)
		{
			Module1.FSPDF_AnnotUtil_SetCalloutLinePoints(pointer, point1, point2, point3);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool ResetApppearanceStream()
		{
			return Module1.FSPDF_AnnotUtil_ResetApppearance(pointer);
		}

		/// <summary>
		/// Backing field for pointer. It is zero until assigned.
		/// </summary>
		private long _pointer;
	}
}
