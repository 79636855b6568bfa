/*
 * Wraps one text annotation, or note, held on the native side and addressed only through the long
 * handle in pointer. Each method hands that handle to Util, for text properties chosen by an
 * integer selector, or to FSPDF.AnnotUtil for everything else, and returns the result without
 * caching. Beyond the markup members it shares with the other annotation classes, it adds an open
 * status and a state value. State, reply and state-model lookups also return Note objects, so a
 * Note can stand for one of those entries on another annotation. The constructor leaves the handle
 * at 0, so pointer must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// This class represents the text annotation.
    /// Text annotations, which are known as notes, represent comments placed on a page of a PDF document.
    /// And they are rendered with an icon on the page.
    /// </summary>
    public sealed class Note : IMarkup
    {
        /// <summary>
        /// Native handle used by every method. It defaults to 0 and is written only through the
        /// pointer property.
        /// </summary>
        private long pointerValue;

        /// <summary>
        /// Performs no setup; the instance is only a holder until pointer is assigned.
        /// </summary>
        public Note()
        {
        }

        /// <summary>
        /// Whether it is a markup annotation. 
        /// </summary>
        /// <returns>True means it is a markup annotation, otherwise it is not.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsMarkup()
        {
            // Clears the shared error code to 0 before returning the constant, so an earlier
            // failure is not reported against this call.
            Util.SetErrorCodeFromGSDK(0);
            return true;
        }

        /// <summary>
        /// Get annotation type
        /// </summary>
        /// <returns>Note type</returns>
        public AnnotType GetType()
        {
            // Hides object.GetType. A call through a Note reference yields AnnotType.Note, but a
            // call through an object reference yields the System.Type.
            Util.SetErrorCodeFromGSDK(0);
            return AnnotType.Note;
        }

        public string GetContents()
        {
            // Selector 1 pairs this getter with SetContents. Both sides must use the same selector
            // or a written value is not read back.
            return Util.GetStringfromGSDK(pointer, 1);
        }

        public void SetContents(string content)
        {
            Util.SetString2GSDK(pointer, 1, content);
        }

        public DateTime GetModifiedTime()
        {
            return FSPDF.AnnotUtil.GetModifiedTime(pointer);
        }

        public void SetModifiedTime(DateTime modifiedTime)
        {
            FSPDF.AnnotUtil.SetModifiedTime(pointer, modifiedTime);
        }

        public uint GetFlags()
        {
            return FSPDF.AnnotUtil.GetFlags(pointer);
        }

        public void SetFlags(uint flags)
        {
            FSPDF.AnnotUtil.SetFlags(pointer, flags);
        }

        public string GetName()
        {
            return Util.GetStringfromGSDK(pointer, 2);
        }

        public void SetName(string name)
        {
            Util.SetString2GSDK(pointer, 2, name);
        }

        public RectF GetRect()
        {
            return FSPDF.AnnotUtil.GetRect(pointer);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Move(RectF rect)
        {
            return FSPDF.AnnotUtil.Move(pointer, rect);
        }

        public BorderInfo GetBorderInfo()
        {
            return FSPDF.AnnotUtil.GetBorderInfo(pointer);
        }

        public void SetBorderInfo(BorderInfo border)
        {
            FSPDF.AnnotUtil.SetBorderInfo(pointer, border);
        }

        /// <summary>
        /// Assigning a different value redirects every later call to another native annotation;
        /// nothing checks the value.
        /// </summary>
        public long pointer
        {
            get
            {
                return pointerValue;
            }
            set
            {
                pointerValue = value;
            }
        }

        public string GetTitle()
        {
            return Util.GetStringfromGSDK(pointer, 3);
        }

        public void SetTitle(string title)
        {
            Util.SetString2GSDK(pointer, 3, title);
        }

        public string GetSubject()
        {
            return Util.GetStringfromGSDK(pointer, 4);
        }

        public void SetSubject(string subject)
        {
            Util.SetString2GSDK(pointer, 4, subject);
        }

        public float GetOpacity()
        {
            return FSPDF.AnnotUtil.GetOpacity(pointer);
        }

        public void SetOpacity(float opacity)
        {
            FSPDF.AnnotUtil.SetOpacity(pointer, opacity);
        }

        public string GetIntent()
        {
            return Util.GetStringfromGSDK(pointer, 5);
        }

        public void SetIntent(string intent)
        {
            Util.SetString2GSDK(pointer, 5, intent);
        }

        public DateTime GetCreationTime()
        {
            return FSPDF.AnnotUtil.GetCreationTime(pointer);
        }

        public void SetCreationTime(DateTime creationTime)
        {
            FSPDF.AnnotUtil.SetCreationTime(pointer, creationTime);
        }

        public Popup GetPopup()
        {
            return FSPDF.AnnotUtil.GetPopup(pointer);
        }

        public int CountStates(int stateModel)
        {
            return FSPDF.AnnotUtil.CountStateAnnots(pointer, stateModel);
        }

        public Note GetState(int stateModel, int index)
        {
            // The returned Note is another annotation wrapper, not this instance. stateModel
            // should match the value given to CountStates when iterating.
            return FSPDF.AnnotUtil.GetStateAnnot(pointer, stateModel, index);
        }

        public Note AddState(State state)
        {
            return FSPDF.AnnotUtil.AddState(pointer, state);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RemoveAllStates()
        {
            return FSPDF.AnnotUtil.RemoveAllStates(pointer);
        }

        public int CountReplies()
        {
            return FSPDF.AnnotUtil.CountReplies(pointer);
        }

        public Note GetReply(int index)
        {
            // index is forwarded without a bounds check against CountReplies.
            return FSPDF.AnnotUtil.GetReply(pointer, index);
        }

        public Note AddReply()
        {
            return FSPDF.AnnotUtil.AddReply(pointer);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RemoveReply(int index)
        {
            return FSPDF.AnnotUtil.RemoveReply(pointer, index);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RemoveAllReplies()
        {
            return FSPDF.AnnotUtil.RemoveAllReplies(pointer);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsGrouped()
        {
            return FSPDF.AnnotUtil.IsGrouped(pointer);
        }

        public IMarkup GetGroupHeader()
        {
            return FSPDF.AnnotUtil.GetGroupHeader(pointer);
        }

        public List<IMarkup> GetGroupElements()
        {
            return FSPDF.AnnotUtil.GetGroupElements(pointer);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Ungroup()
        {
            return FSPDF.AnnotUtil.Ungroup(pointer);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetOpenStatus()
        {
            // Returns the native open status as a one-byte bool; it is read fresh from AnnotUtil
            // on each call.
            return FSPDF.AnnotUtil.GetOpenStatus(pointer);
        }

        public void SetOpenStatus([MarshalAs(UnmanagedType.U1)] bool status)
        {
            // The parameter attribute marshals status as one byte. The value is stored only on the
            // native side, so the next GetOpenStatus call reflects it.
            FSPDF.AnnotUtil.SetOpenStatus(pointer, status);
        }

        public string GetIconName()
        {
            // Selector 6 is shared with SetIconName, matching the selector scheme used for the
            // other text properties.
            return Util.GetStringfromGSDK(pointer, 6);
        }

        public void SetIconName(string iconName)
        {
            Util.SetString2GSDK(pointer, 6, iconName);
        }

        public State GetStateValue()
        {
            // Reads this note's own state through AnnotUtil.GetState, which is separate from the
            // state entries reached through CountStates and GetState.
            return FSPDF.AnnotUtil.GetState(pointer);
        }

        public void SetStateValue(State state)
        {
            // Writes the state onto this note itself rather than adding a state entry as AddState
            // does.
            FSPDF.AnnotUtil.SetState(pointer, state);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ResetApppearanceStream()
        {
            // The AnnotUtil result is returned unchanged.
            return FSPDF.AnnotUtil.ResetApppearance(pointer);
        }
    }
}
