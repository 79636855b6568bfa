/*
 * Wraps one native PDF engine session and at most one open document. Each new instance runs the
 * engine's startup sequence; startup failures appear only as message boxes. Both openPDFFile
 * overloads close any earlier document, get a native file handle into m_file, load it into
 * m_document and load all its pages. SavePDFFile, FDFFileToDocument and DocumentToFDFFile then
 * work on m_document, so one of the open methods must succeed before they are called. When those
 * calls fail, SetLastError turns the engine's return code into text that callers read through
 * GetLastErrorMessage.
 */
using PDFReader_Demo_CSharp.BLLayer;
using System;
using System.IO;
using DocDrive_Windows.Operation;
using System.Windows.Forms;
using PDFReader_Demo_CSharp.Interface.GSDK.PDF;
using PDFReader_Demo_CSharp.Interface.GSDK;
namespace DocDrive_Windows.Model
{
    /// <summary>
    /// Holds the loaded document together with the file handle it came from, so both can be
    /// released together in CloseDocumentAndFile.
    /// </summary>
    public class FSDKobject : IDisposable
    {
        /// <summary>
        /// Current document, or null when none is open; replaced by the open methods and cleared by
        /// CloseDocumentAndFile.
        /// </summary>
        private PDFReader_Demo_CSharp.BLLayer.PDF.Document m_document;
        private String m_fileName = String.Empty;
        /// <summary>
        /// Native handle the current document was loaded from; IntPtr.Zero means no handle is held.
        /// </summary>
        private IntPtr m_file = IntPtr.Zero;
        /// <summary>
        /// Filled only by SetLastError after a failed save or FDF step; starts empty and becomes
        /// empty again for codes that have no case.
        /// </summary>
        private String m_lastErrorMessage = "";
        public String GetLastErrorMessage
        {
            get { return m_lastErrorMessage; }
        }

        /// <summary>
        /// Clears the error text, then runs the static startup. The return value of initLibrary is
        /// dropped, so the constructor always completes and failures are seen only in message
        /// boxes.
        /// </summary>
        public FSDKobject()
        {
            m_lastErrorMessage = "";
            initLibrary();
        }

        /// <summary>
        /// Startup runs in this order: create the manager, unlock with the license, check the
        /// license type, initialise the PDF module, then set the app handler. Each failure shows a
        /// message and finalizes what had already started.
        /// </summary>
        private static int initLibrary()
        {
            int nRet = PDFReader_Demo_CSharp.BLLayer.Base.createMgr(true);
            // A result of 2 ends startup at once and returns that value, skipping unlock and
            // module setup; -1 shows a message first.
            if (nRet == 2)
            {
                return nRet;
            }
            else if (nRet == -1)
            {
                MessageBox.Show("Creating GSDK Manager Failed");
                return nRet;
            }

            // The license ID and unlock code are constants on EvviriaManager; a nonzero result
            // finalizes the library.
            nRet = PDFReader_Demo_CSharp.BLLayer.Base.unlockLibrary(EvviriaManager.LICENSE_ID, EvviriaManager.UNLOCK_CODE);
            if (nRet != 0)
            {
                MessageBox.Show("Unlock Library Failed!");
                PDFReader_Demo_CSharp.BLLayer.Base.finalizeLibrary();
                return nRet;
            }
            Int32 licenseType = 0;
            nRet = PDFReader_Demo_CSharp.BLLayer.Base.getLicenseType(ref licenseType);
            // The error branch runs only when nRet is nonzero and licenseType is neither 0 nor 1.
            // For example, nRet nonzero with licenseType 2 shows "Expired license", but with
            // licenseType 0 startup continues.
            if (nRet != 0 && licenseType != 1 && licenseType != 0)// error return
            {
                switch (licenseType)
                {
                    case -10:
                        {
                            MessageBox.Show("Invalid license");
                            break;
                        }
                    case 2:
                        {
                            MessageBox.Show("Expired license");
                            break;
                        }
                    default:
                        {
                            MessageBox.Show("Fail to initialize the GSDK library.");
                            break;
                        }
                }
                // Runs for every license message, so a bad license leaves the library finalized.
                PDFReader_Demo_CSharp.BLLayer.Base.finalizeLibrary();
                return nRet;
            }

            // Init PDF module.
            nRet = PDFReader_Demo_CSharp.BLLayer.Base.initPDFModule();
            if (nRet != 0)
            {
                MessageBox.Show("Initialize the PDF Module failed!");
                PDFReader_Demo_CSharp.BLLayer.Base.finalizeLibrary();
                return nRet;
            }

            // The app handler is set after the module. If it fails, the module is finalized before
            // the library, the reverse of setup order.
            nRet = PDFReader_Demo_CSharp.BLLayer.Base.setAppHander();
            if (nRet != 0)
            {
                MessageBox.Show("Initialize the PDF Module failed!");
                PDFReader_Demo_CSharp.BLLayer.Base.finalizePDFModule();
                PDFReader_Demo_CSharp.BLLayer.Base.finalizeLibrary();
            }

            return 0;
        }
        /// <summary>
        /// Returns true only when the stream yields a handle, the document pointer is nonzero and
        /// loadDocument reports success. Any open document is closed first, so the old one is gone
        /// even if this open fails.
        /// </summary>
        public Boolean openPDFFile(Stream memoryStream)
        {
            if (m_document != null)
            {
                CloseDocumentAndFile();
            }
            // The stream open is an instance method of Base, while the file-name overload calls a
            // static one.
            Base baseClass = new Base();

            // Open the PDF file to get a 'file' handle
            IntPtr file = baseClass.openFileBySteam(memoryStream);
            if (file != IntPtr.Zero)
            {
                m_file = file;
            }
            else
            {
                MessageBox.Show("Open PDF file error!");
                return false;
            }

            m_document = new PDFReader_Demo_CSharp.BLLayer.PDF.Document();
            // Loads with an empty password and 0 as the last argument.
            int error_code = m_document.loadDocument(m_file, "", 0);

            // A password error shows this prompt and then falls into the failure branch below, so
            // the user sees two messages.
            if (error_code == ((int)ErrorType.e_errPassword))
            {
                MessageBox.Show("Invalid password, please enter password again!");
            }

            // On failure the native file handle is closed, but m_document still holds the Document
            // object, which a later open or CloseDocumentAndFile will close.
            if (m_document.m_document == IntPtr.Zero || error_code != (int)ErrorType.e_errSuccess)
            {
                closePDFFile();
                MessageBox.Show("Load PDF document error!");
            }
            else
            {
                m_document.loadAllPages();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes the document before the file handle it was loaded from, then resets both fields;
        /// always returns true.
        /// </summary>
        public Boolean CloseDocumentAndFile()
        {
            if (m_document != null)
            {
                m_document.closeDocument();
                m_document = null;
            }

            if (m_file != IntPtr.Zero)
            {
                closePDFFile();
                // m_file is cleared whatever closePDFFile returns, so a failed close still leaves
                // the object marked as holding no file.
                m_file = IntPtr.Zero;
            }

            return true;
        }

        /// <summary>
        /// May return null, or the Document object from a stream open whose load failed.
        /// </summary>
        public PDFReader_Demo_CSharp.BLLayer.PDF.Document getDocument()
        {
            return m_document;
        }

        /// <summary>
        /// Returns true when there is no handle or the engine closes it with 0; on any other result
        /// the handle stays in m_file and false is returned.
        /// </summary>
        public Boolean closePDFFile()
        {
            if (m_file == IntPtr.Zero)
            {
                return true;
            }
            if (Base.closeFile(m_file) == 0)
            {
                m_file = IntPtr.Zero;
                return true;
            }
            return false;
        }



        //Finalize
        ~FSDKobject()
        {
            // The finalizer passes false, so Dispose(bool) does nothing on this path and native
            // resources are not touched.
            Dispose(false);
        }

        //IDisposable interface
        public void Dispose()
        {
            // Dispose only disposes m_document; the file handle is released only by
            // CloseDocumentAndFile or closePDFFile.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_document != null)
                {
                    m_document.Dispose();
                }
            }
        }

        /// <summary>
        /// Only the empty string is rejected before the engine is called. Once a handle is obtained
        /// the method returns true only when loadDocument succeeds, as in the stream overload.
        /// </summary>
        public bool openPDFFile(String pdfFileName)
        {
            //If file name is empty, return false
            if (pdfFileName == string.Empty)
            {
                return false;
            }

            //If file has been opened, close it
            if (m_document != null)
            {
                CloseDocumentAndFile();
            }

            //Open the PDF file to get a 'file' handle
            IntPtr file = Base.openFileW_win(pdfFileName);
            if (file == IntPtr.Zero)
            {
                return false;
            }

            m_file = file;
            m_document = new PDFReader_Demo_CSharp.BLLayer.PDF.Document();
            int error_code = m_document.loadDocument(file, "", 0);
            if (m_document.m_document == IntPtr.Zero || error_code != (int)ErrorType.e_errSuccess)
            {
                closePDFFile();
                return false;
            }
            m_document.loadAllPages();

            return true;
        }


        /// <summary>
        /// An empty name returns true and writes nothing; with no document it returns false. Steps:
        /// create a file object, start the save to get a progress handle, continue once, release
        /// the progress handle, close the file. Any step that fails records its code and returns
        /// false.
        /// </summary>
        public bool SavePDFFile(String pdfFileName)
        {
            //If file name is empty, return true
            if (pdfFileName == string.Empty)
            {
                return true;
            }

            if (m_document == null)
            {
                return false;
            }

            //Create file object.
            IntPtr file = IntPtr.Zero;
            IntPtr progress = IntPtr.Zero;

            int nRet = 0;
            // The mode value 2 is passed as given; the same value is used for the FDF output file.
            nRet = DocInterface.VALLARO_File_CreateFromFileName(pdfFileName, 2, ref file);
            if (nRet != 0)
            {
                SetLastError(nRet);
                return false;
            }
            nRet = DocInterface.VALLARO_SavePDFDocument(m_document.m_document, file, 4, ref progress);
            if (nRet != 0)
            {
                SetLastError(nRet);
                Base.closeFile(file);
                return false;
            }
            nRet = CRTInterface.VALLARO_ProgressContinue(progress);
            // A single continue call must return 2; any other value is passed to SetLastError, and
            // codes with no case there leave the message empty.
            if (nRet != 2)
            {
                SetLastError(nRet);
                DocInterface.VALLARO_ProgressRelease(progress);
                Base.closeFile(file);
                return false;
            }
            nRet = DocInterface.VALLARO_ProgressRelease(progress);
            if (nRet != 0)
            {
                SetLastError(nRet);
                Base.closeFile(file);
                return false;
            }
            // The file object is closed on every path once it has been created.
            Base.closeFile(file);
            return true;
        }

        /// <summary>
        /// Brings the annotations in an FDF file into the open PDF. An empty name returns true
        /// without changes. The document argument is checked only for null; the engine calls below
        /// all use m_document.
        /// </summary>
        public bool FDFFileToDocument(String fdfFileName, PDFReader_Demo_CSharp.BLLayer.PDF.Document document)
        {
            //If file name is empty, return true
            if (fdfFileName == string.Empty)
            {
                return true;
            }

            //check document
            if (document == null)
            {
                return false;
            }

            IntPtr formControl = IntPtr.Zero;
            IntPtr fdfDoc = IntPtr.Zero;
            IntPtr file = IntPtr.Zero;

            int nRet = 0;
            nRet = DocInterface.VALLARO_File_CreateFromFileName(fdfFileName, 1, ref file);
            if (nRet != 0)
            {
                SetLastError(nRet);
                return false;
            }
            // The form is loaded on the PDF before the FDF is read and its annotations are
            // exported into the PDF.
            nRet = DocInterface.VALLARO_LoadForm(m_document.m_document, ref formControl);
            if (nRet != 0)
            {
                SetLastError(nRet);
                Base.closeFile(file);
                return false;
            }
            nRet = DocInterface.VALLARO_LoadFDFDocument(file, ref fdfDoc);
            if (nRet != 0)
            {
                SetLastError(nRet);
                Base.closeFile(file);
                return false;
            }
            // Copies the FDF's annotations into m_document.m_document.
            nRet = DocInterface.VALLARO_FDFDoc_ExportAnnotsToPDFDoc(fdfDoc, m_document.m_document);
            if (nRet != 0)
            {
                SetLastError(nRet);
                DocInterface.VALLARO_CloseFDFDocument(fdfDoc);
                Base.closeFile(file);
                return false;
            }
            nRet = DocInterface.VALLARO_CloseFDFDocument(fdfDoc);
            if (nRet != 0)
            {
                SetLastError(nRet);
                Base.closeFile(file);
                return false;
            }
            Base.closeFile(file);
            return true;
        }

        /// <summary>
        /// Writes the open PDF's annotations to a new FDF file: load the form, create an FDF
        /// document, export the annotations into it, create the output file, save, then close the
        /// FDF and the file.
        /// </summary>
        public bool DocumentToFDFFile(PDFReader_Demo_CSharp.BLLayer.PDF.Document document, String fdfFileName)
        {
            //If file name is empty, return true
            if (fdfFileName == string.Empty)
            {
                return true;
            }

            //check document
            if (document == null)
            {
                return false;
            }

            IntPtr formControl = IntPtr.Zero;
            IntPtr fdfDoc = IntPtr.Zero;
            IntPtr file = IntPtr.Zero;

            int nRet = 0;
            nRet = DocInterface.VALLARO_LoadForm(m_document.m_document, ref formControl);
            if (nRet != 0)
            {
                SetLastError(nRet);
                return false;
            }
            nRet = DocInterface.VALLARO_CreateFDFDocument(2, ref fdfDoc);
            if (nRet != 0)
            {
                SetLastError(nRet);
                return false;
            }
            nRet = DocInterface.VALLARO_PDFDoc_ExportAnnotsToFDFDoc(m_document.m_document, fdfDoc);
            if (nRet != 0)
            {
                SetLastError(nRet);
                DocInterface.VALLARO_CloseFDFDocument(fdfDoc);
                return false;
            }
            // The output file object is created only after the export has succeeded, so an export
            // failure returns before this call.
            nRet = DocInterface.VALLARO_File_CreateFromFileName(fdfFileName, 2, ref file);
            if (nRet != 0)
            {
                SetLastError(nRet);
                DocInterface.VALLARO_CloseFDFDocument(fdfDoc);
                return false;
            }
            nRet = DocInterface.VALLARO_SaveFDFDocument(fdfDoc, file);
            if (nRet != 0)
            {
                SetLastError(nRet);
                DocInterface.VALLARO_CloseFDFDocument(fdfDoc);
                Base.closeFile(file);
                return false;
            }
            nRet = DocInterface.VALLARO_CloseFDFDocument(fdfDoc);
            if (nRet != 0)
            {
                SetLastError(nRet);
                Base.closeFile(file);
                return false;
            }
            Base.closeFile(file);
            return true;
        }

        /// <summary>
        /// Turns an engine return code into readable text. It includes the progress states because
        /// SavePDFFile passes on the result of a continue call.
        /// </summary>
        private void SetLastError(int errorNo)
        {
            switch (errorNo)
            {
                case (int)ErrorType.e_errSuccess:
                    m_lastErrorMessage = "Success.";
                    break;
                case (int)ErrorType.e_errUnknownErrors:
                    m_lastErrorMessage = "Common error for any kind.";
                    break;
                case (int)ErrorType.e_errHandle:
                    m_lastErrorMessage = "Invalid Evviria PDF SDK manager.";
                    break;
                case (int)ErrorType.e_errModule:
                    m_lastErrorMessage = "Invalid module or module uninitialized.";
                    break;
                case (int)ErrorType.e_errRecover:
                    m_lastErrorMessage = "The function cannot be recovered.";
                    break;
                case (int)ErrorType.e_errOOM:
                    m_lastErrorMessage = "Out of memory.";
                    break;
                case (int)ErrorType.e_errPassword:
                    m_lastErrorMessage = "Incorrect password.";
                    break;
                case (int)ErrorType.e_errFormat:
                    m_lastErrorMessage = "Data format error.";
                    break;
                case (int)ErrorType.e_errIO:
                    m_lastErrorMessage = "File access error, cannot read or write file data.";
                    break;
                case (int)ErrorType.e_errParam:
                    m_lastErrorMessage = "Parameter error.";
                    break;
                case (int)ErrorType.e_errLicense:
                    m_lastErrorMessage = "License authorization error.";
                    break;
                case (int)ErrorType.e_errCallBack:
                    m_lastErrorMessage = "Callback functions in handler are error.";
                    break;
                case (int)ErrorType.e_errUnknownSH:
                    m_lastErrorMessage = "Unknown security handler or cannot find availably one.";
                    break;
                case (int)ErrorType.e_errWrongCert:
                    m_lastErrorMessage = "Incorrect certificate or its data error.";
                    break;
                case (int)ErrorType.e_errNotFound:
                    m_lastErrorMessage = "Data cannot be found.";
                    break;
                case (int)ErrorType.e_errWrongObject:
                    m_lastErrorMessage = "Invalid object type.";
                    break;
                case (int)ErrorType.e_errNotSupported:
                    m_lastErrorMessage = "Some features are not implemented, cannot be used, usually for user-side callback functions.";
                    break;
                case (int)ErrorType.e_errNotParsed:
                    m_lastErrorMessage = "Contents are not parsed.";
                    break;
                case (int)ErrorType.e_errWrongState:
                    m_lastErrorMessage = "State is error or unknown.";
                    break;
                case (int)ErrorType.e_errOverflow:
                    m_lastErrorMessage = "Buffer is overflow, need more space.";
                    break;
                case (int)ErrorType.e_errConflict:
                    m_lastErrorMessage = "Data or values conflict.";
                    break;
                case (int)ErrorType.e_errMissingContents:
                    m_lastErrorMessage = "Data not ready.";
                    break;
                case (int)ErrorType.e_errMemReBuilt:
                    m_lastErrorMessage = "Memory is rebuilt.";
                    break;
                case (int)ErrorType.e_errRecordNotFound:
                    m_lastErrorMessage = "Unknown handler or cannot find availably one.";
                    break;
                case (int)ErrorType.e_itContinue:
                    m_lastErrorMessage = "To be continued. More...";
                    break;
                case (int)ErrorType.e_itFinished:
                    m_lastErrorMessage = "Current process has finished, need not do again.";
                    break;
                case (int)ErrorType.e_itRollback:
                    m_lastErrorMessage = "To rollback the application process.";
                    break;
                // Codes with no case give an empty message, so callers cannot tell them apart from
                // no error at all.
                default:
                    m_lastErrorMessage = "";
                    break;
            }
        }
    }
}
