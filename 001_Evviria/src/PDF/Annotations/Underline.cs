using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Evviria;
using ErrorCode = Evviria.Common.Constants.e_ErrCodeNo;
using System.Security;

namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// The underline annotation can be used to underline the specified text. Actually, this kind of annotation provides similar functionality with highlight annotation.
    /// </summary>
    /// <remarks>
    /// <para>Why you need this annotation: In the early days, without the highlight annotation, people can only highlight the PDF content through underline annotation. Nowadays highlight annotation is available in the market. But for a few consideration some people still prefer to use the underline annotation. For example: in some countries highlight annotation cannot provide satisfied color quality when printing out. So they decide to stay with the underline annotation.</para>
    /// <para>How to show it in Evviria PDF SDK Mobile list view: With the help of the flattening setting effect in Evviria MobilePDF SDK, the underline annotation will be flattened into page contents as underline tag if required.</para>
    /// </remarks>
    public sealed class Underline : ITextMarkup
    {
        private Int64 g_hValue = 0;

        /// <summary>
        /// Constructor, used to create an instance.
        /// </summary>
        public Underline()
        {
        }

        /// <summary>
        /// Consider whether the annotation is markup annotation.
        /// </summary>
        /// <returns>
        /// <para>
        /// true means the annotation is a markup annotation;
        /// </para>
        /// <para>
        /// false means the annotation is not a markup annotation. On this situation you can get the annot type through GetType() function and change the type to other derived type of Annot.
        /// </para>
        /// </returns>
        [SecuritySafeCritical]
        public bool IsMarkup()
        {
            Globals.Util_SetErrorCodeFromGSDK((int)ErrorCode.e_ErrSuccess);
            return true;
        }
        /// <summary>
        /// Get the type of the annotation using this function directly. It is preferred to use this function rather than determine the annotation type using the combination of runtimeType and IsType.
        /// </summary>
        /// <returns>Return the type of the annotation.</returns>
        [SecuritySafeCritical]
        public new AnnotType GetType()
        {
            Globals.Util_SetErrorCodeFromGSDK((int)ErrorCode.e_ErrSuccess);
            return AnnotType.Underline;
        }
        /// <summary>
        /// Get the contents of the annotation.
        /// </summary>
        /// <returns>Return the contents of the annotation.</returns>
        [SecuritySafeCritical]
		public new string GetContents()
		{
			return Globals.Util_GetStringfromGSDK(pointer, 1);
		}
        /// <summary>
        /// Set the contents of the annotation.
        /// </summary>
        /// <param name="content">[in] The content string.</param>
        [SecuritySafeCritical]
		public new void SetContents(string content)
		{
            Globals.Util_SetString2GSDK(pointer, 1, content);
		}
        /// <summary>
        /// Get the last modified time of the annotation.
        /// </summary>
        /// <returns>Return the last modified time of the annotation.</returns>
        [SecuritySafeCritical]
        public new DateTime GetModifiedTime()
        {
            return Globals.FSPDF_AnnotUtil_GetModifiedTime(pointer);
        }
        /// <summary>
        /// Set the modified time of the annotation.
        /// </summary>
        /// <param name="modifiedTime">[in] The modified time.</param>
        [SecuritySafeCritical]
        public new void SetModifiedTime(DateTime modifiedTime)
        {
            Globals.FSPDF_AnnotUtil_SetModifiedTime(pointer, modifiedTime);
        }
        /// <summary>
        /// Get the flags of the annotation.
        /// </summary>
        /// <returns>Return the flags of the annotation. Please refer to VALLARO_Annot_Flags enumeration for details.</returns>
        [SecuritySafeCritical]
        public new uint GetFlags()
        {
            return Globals.FSPDF_AnnotUtil_GetFlags(pointer);
        }
        /// <summary>
        /// Set the flags of the annotation.
        /// </summary>
        /// <param name="flags">[in] The flags.</param>
        [SecuritySafeCritical]
        public new void SetFlags(uint flags)
        {
            Globals.FSPDF_AnnotUtil_SetFlags(pointer, flags);
        }
        /// <summary>
        /// Get the name of the annotation.
        /// </summary>
        /// <return>Return the name of the annotation.</return>
        [SecuritySafeCritical]
		public new string GetName()
		{
			return Globals.Util_GetStringfromGSDK(pointer, 2);
		}
        /// <summary>
        /// Set the name of the annotation.
        /// </summary>
        /// <param name="name">[in] The name string.</param>
        [SecuritySafeCritical]
		public new void SetName(string name)
		{
            Globals.Util_SetString2GSDK(pointer, 2, name);
		}
        /// <summary>
        /// Get the annotation's rectangle in PDF page space.
        /// </summary>
        /// <return>Return the annotation's rectangle.</return>
        [SecuritySafeCritical]
        public new RectF GetRect()
        {
            return Globals.FSPDF_AnnotUtil_GetRect(pointer);
        }
        /// <summary>
        /// Move annotation to the specified rectangle in PDF page space.
        /// </summary>
        /// <param name="rect">the specified rectangle.</param>
        /// <return>True means move successfully, false means move failed.</return>
        [SecuritySafeCritical]
        public new bool Move(RectF rect)
        {
            return Globals.FSPDF_AnnotUtil_Move(pointer, rect);
        }
        /// <summary>
        /// Get the border information of the annotation.
        /// </summary>
        /// <return>Return the border information.</return>
        [SecuritySafeCritical]
        public new BorderInfo GetBorderInfo()
        {
            return Globals.FSPDF_AnnotUtil_GetBorderInfo(pointer);
        }
        /// <summary>
        /// Set the border of the specified annotation.
        /// </summary>
        /// <param name="border">[in] A reference to the the border information.</param>
        [SecuritySafeCritical]
        public new void SetBorderInfo(BorderInfo border)
        {
            Globals.FSPDF_AnnotUtil_SetBorderInfo(pointer, border);
        }

        /// <summary>
        /// pointer to annot object.
        /// </summary>
		public new Int64 pointer 
        {
            set
            {
                g_hValue = value;
            }
            get
            {
                return g_hValue;
            }
        }

        /// <summary>
        /// Get the title string of the annotation.
        /// </summary>
        /// <return>Return the annotation's title string.</return>
        [SecuritySafeCritical]
        public new string GetTitle()
        {
            return Globals.Util_GetStringfromGSDK(pointer, 3);
        }
        /// <summary>
        /// Set the title string of the annotation.
        /// </summary>
        /// <param name="title">[in] The title string.</param>
        [SecuritySafeCritical]
        public new void SetTitle(string title)
        {
            Globals.Util_SetString2GSDK(pointer, 3, title);
        }
        /// <summary>
        /// Get the subject string of the annotation.
        /// </summary>
        /// <return>Return the annotation's subject string.</return>
        [SecuritySafeCritical]
        public new string GetSubject()
        {
            return Globals.Util_GetStringfromGSDK(pointer, 4);
        }
        /// <summary>
        /// Set the subject string of the annotation.
        /// </summary>
        /// <param name="subject">[in] The subject string.</param>
        [SecuritySafeCritical]
        public new void SetSubject(string subject)
        {
            Globals.Util_SetString2GSDK(pointer, 4, subject);
        }
        /// <summary>
        /// Get the opacity of the annotation.
        /// </summary>
        /// <return>Return the opacity value. It will be in the range of 0.0 to 1.0(inclusive).</return>
        [SecuritySafeCritical]
        public new float GetOpacity()
        {
            return Globals.FSPDF_AnnotUtil_GetOpacity(pointer);
        }
        /// <summary>
        /// Set the opacity of the annotation.
        /// </summary>
        /// <param name="opacity">[in] The opacity used for the annotation. It will be in the range of 0.0 to 1.0(inclusive) and must be specified.</param>
        [SecuritySafeCritical]
        public new void SetOpacity(float opacity)
        {
            Globals.FSPDF_AnnotUtil_SetOpacity(pointer, opacity);
        }
        /// <summary>
        /// Get the intent of the annotation.
        /// </summary>
        /// <return>Return the annotation's intent string.</return>
        [SecuritySafeCritical]
        public new string GetIntent()
        {
            return Globals.Util_GetStringfromGSDK(pointer, 5);
        }
        /// <summary>
        /// Set the intent of the annotation.
        /// </summary>
        /// <param name="intent">[in] The intent string.</param>
        [SecuritySafeCritical]
        public new void SetIntent(string intent)
        {
            Globals.Util_SetString2GSDK(pointer, 5, intent);
        }
        /// <summary>
        /// Get the creation time of the annotation.
        /// </summary>
        /// <return>Return the annotation's creation time.</return>
        [SecuritySafeCritical]
        public new DateTime GetCreationTime()
        {
            return Globals.FSPDF_AnnotUtil_GetCreationTime(pointer);
        }
        /// <summary>
        /// Set the creation time of the annotation.
        /// </summary>
        /// <param name="creationTime">[in] The creation date.</param>
        [SecuritySafeCritical]
        public new void SetCreationTime(DateTime creationTime)
        {
            Globals.FSPDF_AnnotUtil_SetCreationTime(pointer, creationTime);
        }
        /// <summary>
        /// Get the associated pop up annotation.
        /// </summary>
        /// <return>Return the associated pop up annotation.</return>
        [SecuritySafeCritical]
        public new Popup GetPopup()
        {
            return Globals.FSPDF_AnnotUtil_GetPopup(this.pointer);
        }

        /// <summary>
        /// Count the state objects.
        /// </summary>
        /// <param name="stateModel">[in] The specified state model.</param>
        /// <return>Return the number of state objects.</return>
        [SecuritySafeCritical]
        public new int CountStates(int stateModel)
        {
            return Globals.FSPDF_AnnotUtil_CountStateAnnots(pointer, stateModel);
        }
        /// <summary>
        /// Get the state object at the specified index position.
        /// </summary>
        /// <param name="stateModel">[in] The specified state model.</param>
        /// <param name="index">[in] The index of the state object in the state array.</param>
        /// <return>Return the state object at the specified index position. Please refer to VALLARO_Annot_State enumeration for well known states. Developers can specify custom text strings that are meaningful in their workflows as well.</return>
        [SecuritySafeCritical]
        public new Note GetState(int stateModel, int index)
        {
            return Globals.FSPDF_AnnotUtil_GetStateAnnot(pointer, stateModel, index);
        }
        /// <summary>
        /// Add a state annotation.
        /// </summary>
        /// <param name="state">[in] The state to add.</param>
        /// <return>Return the state annot.</return>
        [SecuritySafeCritical]
        public new Note AddState(State state)
        {
            return Globals.FSPDF_AnnotUtil_AddState(pointer, state);
        }
        /// <summary>
        /// Remove all state annots.
        /// </summary>
        /// <returns>
        /// <para>True means the state has been successfully removed.</para>
        /// <para>False means the state is not found, or the state annot doesn't have the specified state.</para>
        /// </returns>
        [SecuritySafeCritical]
        public new bool RemoveAllStates()
        {
            return Globals.FSPDF_AnnotUtil_RemoveAllStates(pointer);
        }
        
        /// <summary>
        /// Count the number of replies.
        /// </summary>
        /// <return>Return the number of replies</return>
        [SecuritySafeCritical]
        public new int CountReplies()
        {
            return Globals.FSPDF_AnnotUtil_CountReplies(pointer);
        }
        /// <summary>
        /// Get the reply object at the specified index position.
        /// </summary>
        /// <param name="index">[in] The index of a reply object.</param>
        /// <return>Return the reply object.</return>
        [SecuritySafeCritical]
        public new Note GetReply(int index)
        {
            return Globals.FSPDF_AnnotUtil_GetReply(pointer, index);
        }
        /// <summary>
        /// Add a reply object.
        /// </summary>
        /// <return>Return the reply object.</return>
        [SecuritySafeCritical]
        public new Note AddReply()
        {
            return Globals.FSPDF_AnnotUtil_AddReply(pointer);
        }
        /// <summary>
        /// Remove the specified reply object.
        /// </summary>
        /// <param name="index">[in] The index of a reply object.</param>
        /// <returns>
        /// <para>True means the reply has been successfully removed.</para>
        /// <para>False means failed. Please refer to Constants.e_ErrParam for most likely cause.</para>
        /// </returns>
        [SecuritySafeCritical]
        public new bool RemoveReply(int index)
        {
            return Globals.FSPDF_AnnotUtil_RemoveReply(pointer, index);
        }
        /// <summary>
        /// Remove all replies.
        /// </summary>
        /// <returns>
        /// <para>True means the replies have been successfully removed.</para>
        /// <para>False means failed. Please refer to Constants.e_ErrParam for most likely cause.</para>
        /// </returns>
        [SecuritySafeCritical]
        public new bool RemoveAllReplies()
        {
            return Globals.FSPDF_AnnotUtil_RemoveAllReplies(pointer);
        }

        /// <summary>
        /// Consider whether the markup annotation is grouped. Please refer to Evviria PDF SDK document for such grouped markup annotation. In a nutshell, SDK users should link all related markup annotation with specific order items in IRT array. After that, these annotations can be treated as a group. Here are the detail rules.
        /// <list type="bullet">
        /// <item>
        /// <description>When deal with markup annotation group, the group header is the first element of the whole group. So you need to use GetGroupHeader() function to get the group header without looking through all annotations with the same page.</description>
        /// </item>
        /// <item>
        /// <description>Other annotations in the group must have the same annotation type with the group header.</description>
        /// </item>
        /// <item>
        /// <description>Other annotations in the group must have valid IRT entry that refer to the group header.</description>
        /// </item>
        /// <item>
        /// <description>Even if the group contains just one annotation (header annotation only), IsGrouped() still returns true. For all other situations, IsGrouped() would return false. For example: a markup annotation with an invalid IRT entry. You can use Ungroup() to ungroup a markup annotation from its group.</description>
        /// </item>
        /// </list>
        /// </summary>
        /// <return>True means the markup annotation is grouped, false means not grouped.</return>
        [SecuritySafeCritical]
        public new bool IsGrouped()
        {
            return Globals.FSPDF_AnnotUtil_IsGrouped(pointer);
        }
        /// <summary>
        /// Get the group header of the markup annotation.
        /// </summary>
        /// <return>Return the group header of the markup annotation.</return>
        [SecuritySafeCritical]
        public new IMarkup GetGroupHeader()
        {
            return Globals.FSPDF_AnnotUtil_GetGroupHeader(pointer);
        }
        /// <summary>
        /// Get the group of the markup annotation.
        /// </summary>
        /// <return>Return the group of the markup annotation.</return>
        [SecuritySafeCritical]
        public new List<IMarkup> GetGroupElements()
        {
            return Globals.FSPDF_AnnotUtil_GetGroupElements(pointer);
        }
        /// <summary>
        /// Ungroup a markup annotation from its group. It is only required when your application is going to break the relation among group elements.
        /// </summary>
        /// <returns>
        /// <para>True means this markup annotation has been ungrouped from its original group.</para>
        /// <para>False means failed. Please refer to Constants.e_ErrParam for most likely cause.</para>
        /// </returns>
        [SecuritySafeCritical]
        public new bool Ungroup()
        {
            return Globals.FSPDF_AnnotUtil_Ungroup(pointer);
        }

        /// <summary>
        /// Get quadrilateral points of the annotation.
        /// </summary>
        /// <return>Return the quadrilateral points.</return>
        [SecuritySafeCritical]
        public new List<PointF> GetQuadPoints()
        {
            return Globals.FSPDF_AnnotUtil_GetQuadPoints(pointer);
        }
        /// <summary>
        /// Set quadrilateral points to the annotation.
        /// </summary>
        /// <param name="quadPoints">[in] The quadrilateral points data.</param>
        [SecuritySafeCritical]
        public new void SetQuadPoints(List<PointF> quadPoints)
        {
            Globals.FSPDF_AnnotUtil_SetQuadPoints(pointer, quadPoints);
        }

        /// <summary>
        /// Reset the markup annotation appearance stream. Sometimes it is required after changing the following annotation properties through related functions: subject, border, opacity, color, rect, quad points.
        /// </summary>
        /// <return>True means reset successfully, false means reset failed.</return>
        [SecuritySafeCritical]
        public new bool ResetApppearanceStream()
        {
            return Globals.FSPDF_AnnotUtil_ResetApppearance(pointer);
        }
    }
}
