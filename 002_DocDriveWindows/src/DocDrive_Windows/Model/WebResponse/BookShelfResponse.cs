/*
 * Declares the data shapes for a bookshelf response: layout parameters, tenant settings, shelves,
 * documents and notifications. Most property names are lowercase to match the field names of the
 * parsed payload. DocumentResponse also tracks a live download. It keeps a set of Controls
 * registered against it, and it raises events when its State or Percent actually changes. Its
 * equality is based on key, so hashed collections treat documents with the same key as one entry.
 */
using Parser;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;

namespace DocDrive_Windows.Model.WebResponse
{
    public class AccessRespone
    {
        public string message { get; set; }
        public int code { get; set; }
    }

    /// <summary>
    /// Groups the shelf display settings with the default document parameters.
    /// </summary>
    public class BookShelfLayoutParam
    {
        public Shelf shelf { get; set; }
        public DefaultDoc defaultdoc { get; set; }
    }

    public class BookShelfResponse
    {
        public BookShelfLayoutParam param { get; set; }
        public TenantSetting tenant_setting { get; set; }
        public List<ShelfInfo> shelves { get; set; }
        public List<DocumentResponse> docs { get; set; }
        public List<string> notify { get; set; }
        public List<string> info { get; set; }
        public bool user_expired { get; set; }
        public int usage_start_at { get; set; }
        public int usage_end_at { get; set; }
        public int migrate_status { get; set; }
        public string srvat { get; set; }
        public int guest { get; set; }
    }

    /// <summary>
    /// Identical to BookShelfResponse except that info is a single InfoResponse object rather than
    /// a list of strings.
    /// </summary>
    public class BookShelfResponseGuest
    {
        public BookShelfLayoutParam param { get; set; }
        public TenantSetting tenant_setting { get; set; }
        public List<ShelfInfo> shelves { get; set; }
        public List<DocumentResponse> docs { get; set; }
        public List<string> notify { get; set; }
        public InfoResponse info { get; set; }
        public bool user_expired { get; set; }
        public int usage_start_at { get; set; }
        public int usage_end_at { get; set; }
        public int migrate_status { get; set; }
        public string srvat { get; set; }
        public int guest { get; set; }
    }

    /// <summary>
    /// Holds the default document parameters together with a list of disabled entries.
    /// </summary>
    public class DefaultDoc
    {
        public DefaultDocParam param { get; set; }
        public List<string> disabled { get; set; }
    }

    public class DefaultDocParam
    {
        public int cover { get; set; }
        public int r2l { get; set; }
        public int view_landscape { get; set; }
        public int view_portrait { get; set; }
        public int view_nocurl { get; set; }
        public int notopcover { get; set; }
        public int _notopcover { get; set; }
        public int _r2l { get; set; }
        public string pdf_engine { get; set; }
    }

    public class DocumentResponse
    {
        /// <summary>
        /// All four events share the (object sender, EventArgs) signature. The sender is the new
        /// state value for willChange and StateChanged, but the document itself for openIfNeeded
        /// and Progressing.
        /// </summary>
        public delegate void WillChange(object sender, EventArgs e);
        public event WillChange willChange;
        public delegate void OpenIfNeeded(object sender, EventArgs e);
        public event OpenIfNeeded openIfNeeded;
        public delegate void OnStateChanged(object sender, EventArgs e);
        public event OnStateChanged StateChanged;
        public delegate void OnProgressing(object sender, EventArgs e);
        public event OnProgressing Progressing;

        /// <summary>
        /// Returns the internal set itself, not a copy, so adding to or removing from the result
        /// changes the registrations directly.
        /// </summary>
        public HashSet<Control> UIs(){
            return constrols;
        }

        /// <summary>
        /// Because this is a HashSet, adding the same Control twice keeps one entry, and removing a
        /// Control that is not registered does nothing.
        /// </summary>
        private HashSet<Control> constrols = new HashSet<Control> ();
        public DocumentResponse(){
        }

        public void addUI(Control c){
            constrols.Add (c);
        }

        public void removeUI(Control c){
            constrols.Remove (c);
        }
        
        public string name { get; set; }
        /// <summary>
        /// Strips the extension and doubles each "&amp;" so a WinForms label shows a literal
        /// ampersand instead of treating it as a mnemonic marker. For example, "A&amp;B.pdf"
        /// becomes "A&amp;&amp;B". The name must be set, since Contains is called on it.
        /// </summary>
        public string displayName {
            get { 
                if (name.Contains("&"))
                {
                    return RemoveFileExtension(name).Replace("&", "&&");
                }
                return RemoveFileExtension(name);
            }
        }
        /// <summary>
        /// Path.GetExtension returns the last dot segment including the dot, so only that segment
        /// is cut: "report.v2.pdf" becomes "report.v2". A name without an extension, or a null
        /// name, is returned unchanged.
        /// </summary>
        public static string RemoveFileExtension(string fileName)
        {
            var extension = System.IO.Path.GetExtension(fileName);
            if (!string.IsNullOrEmpty(extension))
            {
                return fileName.Substring(0, fileName.Length - extension.Length);
            }
            return fileName;
        }
        public string key { get; set; }
        public string created_at { get; set; }
        public object param { get; set; }
        public int size { get; set; }
        public double NumberOfByteDownloaded { get; set; }

        public string ext { get; set; }
        public string md5 { get; set; }
        public string file { get; set; }
        public string ShelfId { get; set; }
        public int? source_shelf_id { get; set; }
        /// <summary>
        /// Holds another DocumentResponse, set through setSQLFile and read through SQLite();
        /// nothing else in this class uses it.
        /// </summary>
        private DocumentResponse sqlile_data { get; set; }
        public DocumentResponse SQLite(){
            return sqlile_data;
        }

        public void setSQLFile(DocumentResponse sql){
            sqlile_data = sql;
        }

        public string publish_at { get; set; }
        public string expire_at { get; set; }

        public string DownLoadURL{ get; set; }

        private DocConfig.DownloaderState _state;
        /// <summary>
        /// Assigning the current value does nothing. On a real change, willChange fires before the
        /// field is updated, so its handlers still see the old State. After the update,
        /// StateChanged fires if it has handlers. Only when it has none, and the new value is
        /// DownloaderState.Ended, does openIfNeeded fire.
        /// </summary>
        public DownloaderState State 
        { 
            get 
            {
                return _state;
            } 
            set 
            { 
                if (_state != value) 
                { 
                    willChange?.Invoke(value, null);
                    _state = value;
                    if (StateChanged != null){
                        openIfNeeded -= null;
                        StateChanged(value, null);
                    } else if (value == DownloaderState.Ended){
                        openIfNeeded?.Invoke(this, null);
                    }
                } 
            } 
        }

        int percent;
        /// <summary>
        /// Progressing fires only after a real change has been stored. Any int is accepted, with no
        /// 0 to 100 clamp.
        /// </summary>
        public int Percent { 
            get {
                return percent;
            }
            set
            {
                if (percent != value){
                    percent = value;
                    Progressing?.Invoke (this, new EventArgs ());
                }
            }
        }

        /// <summary>
        /// Two objects are equal only if their runtime types match exactly and their keys match, so
        /// a subclass instance never equals a base instance with the same key.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }
            else
            {
                DocumentResponse o = (DocumentResponse)obj;
                return key == o.key;
            }
        }

        /// <summary>
        /// The key must be non-null before the object is hashed. It must also not change while the
        /// object is in a HashSet or Dictionary, or lookups will miss it.
        /// </summary>
        public override int GetHashCode()
        {
            return key.GetHashCode();
        }
    }

    public class DocumentExpire
    {
        public string expired { get; set; }
        public string publish_at { get; set; }
        public string expire_at { get; set; }

        public string is_show_dialog { get; set; }
    }

    public class GuestAccessResponse
    {
        public string zipurl { get; set; }
    }

    public class InfoResponse
    {
        public string Mode { get; set; }
    }

    public class ListNotification
    {
        public List<Notification> messages { get; set; }
    }

    public class Notification
    {
        public string body { get; set; }
        public string created_at { get; set; }
        public string title { get; set; }
    }

    public class Shelf
    {
        public string title { get; set; }
        public List<float> barcolor { get; set; }
        public int barcolor_index { get; set; }
        public int shelfmode { get; set; }
        public List<string> enabled { get; set; }
        public List<string> disabled { get; set; }
    }

    public class ShelfInfo
    {
        public const int USER_SHELF_TYPE = 4;

        public int shelf_id { get; set; }
        public string client_shelf_id { get; set; }
        public int id { get; set; }
        public string title { get; set; }
        /// <summary>
        /// Kept as raw objects; getCustomDocument passes this list to JParser to get typed
        /// DocumentInfo items.
        /// </summary>
        public List<object> docs { get; set; }
        public bool editable { get; set; }
        public int shelf_type { get; set; }
        public int disabled { get; set; }
        public int shelf_order { get; set; }

        public List<DocumentInfo> getCustomDocument(){
            return JParser.ConvertJObjectToObject<DocumentInfo> (docs);
        }
    }

    public class TenantDefaultDoc
    {
        List<string> disabled { get; set; }
    }

    /// <summary>
    /// Holds the tenant's identifying names and its device limit and concurrency counts, kept
    /// separately for mobile and PC.
    /// </summary>
    public class TenantSetting
    {
        public string tenant_name { get; set; }
        public string owner_tenant_code { get; set; }
        public string itex_tenant { get; set; }
        public TenantDefaultDoc defaultdoc { get; set; }
        public int limit_mobile_device { get; set; }
        public int concurrent_mobile_device { get; set; }
        public int limit_pc_device { get; set; }
        public int concurrent_pc_device { get; set; }
    }
}
