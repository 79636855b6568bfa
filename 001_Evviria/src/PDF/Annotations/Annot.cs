using System;

namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// an common interface to all the annotation objects
    /// </summary>
    public sealed class Annot:IAnnot
    {
        private Int64 m_pAnnotData;
        public Annot()
        { }
        /// <summary>
        /// Checks whether an annotation is markup type.
        /// </summary>
        /// <returns> True means annotation is markup type, false means not.</returns>
        public bool IsMarkup()
        {
            return Module1.FSPDF_AnnotUtil_IsMarkup(this.pointer);
        }
        /// <summary>
        /// Get the type of current annotation.
        /// </summary>
        /// <returns>The type. the details <see cref="Evviria.PDF.Annotations.AnnotType"/></returns>
        public AnnotType GetType()
        {
            return Module1.FSPDF_AnnotUtil_GetType(this.pointer, 1);
        }
        /// <summary>
        /// Get the contents of given PDF annotation. Notice: The Way to determine the empty string : String.IsNullOrEmpty
        /// </summary>
        /// <returns>The contents of the particular PDF annotation.</returns>
        public string GetContents()
        {
            return Module1.Util_GetStringfromGSDK(this.pointer, 1);
        }
        /// <summary>
        /// Set the contents ofthe given annotation.
        /// </summary>
        /// <param name="content">The contents which you want to set</param>
        public void SetContents(string content)
        {
            Module1.Util_SetString2GSDK(this.pointer, 1, content);
        }
        /// <summary>
        /// Get the annotation modified time
        /// </summary>
        public DateTime GetModifiedTime()
        {
            return Module1.FSPDF_AnnotUtil_GetModifiedTime(this.pointer);
        }
        /// <summary>
        /// Set the annotation modified time.
        /// </summary>
        /// <param name="modifiedTime">The modified time of annotation.</param>
        public void SetModifiedTime(DateTime modifiedTime)
        {
            Module1.FSPDF_AnnotUtil_SetModifiedTime(this.pointer, modifiedTime);


        }
        /// <summary>
        /// Get annotation flags. An annotation flags is a bitwise directly combination of different annotation properties, which can represent one single property or multiple properties.
        /// </summary>
        public UInt32 GetFlags()
        {
            return Module1.FSPDF_AnnotUtil_GetFlags(this.pointer);
        }
        /// <summary>
        /// Set annotation flags. The flags to be set. An PDF annotation flags is a bitwise directly combination of PDF annotation properties defined in class Annotations.AnnotFlags, which can represent one single property or multiple properties. 
        /// </summary>
        /// <para><see cref="Evviria.PDF.Annotations.AnnotFlags"/></para>
        /// <param name="flags">The flags to be set.</param>
        public void SetFlags(UInt32 flags)
        {
            Module1.FSPDF_AnnotUtil_SetFlags(this.pointer, flags);
        }
        /// <summary>
        /// Get the PDF name (or unique ID) of an PDF annotation. Notice: The Way to determine the empty string : String.IsNullOrEmpty
        /// </summary>
        /// <returns>The name of the particular PDF annotation.</returns>
        public string GetName()
        {
            return Module1.Util_GetStringfromGSDK(this.pointer, 2);
        }
        /// <summary>
        /// Set the unique ID or name of the annotation.
        /// </summary>
        /// <param name="name">The annotation name you want to set.</param>
        public void SetName(string name)
        {
            Module1.Util_SetString2GSDK(this.pointer, 2, name);
        }
        /// <summary>
        /// Get the annotation rectangle (also known as bounding-box).
        /// </summary>
        /// <returns>The <see cref="Evviria.RectF">Evviria.RectF</see> object of current setting.</returns>
        public RectF GetRect()
        {
            return Module1.FSPDF_AnnotUtil_GetRect(this.pointer);
        }
        /// <summary>
        /// Set bounding rectangle of the given annotation.
        /// </summary>
        /// <param name="rect"> A <see cref="Evviria.RectF">RectF</see> object which represents the new annotation rectangle (also called bounding-box).</param>
        /// <returns>True means success, false means fail.</returns>
        public bool Move(RectF rect)
        {
            return Module1.FSPDF_AnnotUtil_Move(this.pointer, rect);
        }
        /// <summary>
        /// Get the border info of the given annotation.
        /// </summary>
        /// <returns>A <see cref="Evviria.PDF.Annotations.BorderInfo"/> object, which describes the border information of a specified annotation.</returns>
        public BorderInfo GetBorderInfo()
        {
            return Module1.FSPDF_AnnotUtil_GetBorderInfo(this.pointer);
        }
        /// <summary>
        /// Set the border info for the given annotation. 
        /// </summary>
        /// <param name="border">A <see cref="Evviria.PDF.Annotations.BorderInfo">BorderInfo</see> object, which describes the border information to be set.</param>
        public void SetBorderInfo(BorderInfo border)
        {
            Module1.FSPDF_AnnotUtil_SetBorderInfo(this.pointer, border);
        }
        /// <summary>
        /// Get/Set the custom data pointer
        /// </summary>
        public Int64 pointer
        {
            get { return m_pAnnotData; }
            set { m_pAnnotData = value; }
        }
 
    }

}
