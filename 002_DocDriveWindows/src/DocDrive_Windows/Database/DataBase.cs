/*
 * Declares the nine entity classes that DBEntities exposes as sets: markers, documents, shelves
 * and the document-to-shelf links, session state, sync stamps, expiry checks, offline send records
 * and offline cache rows. Each class is a property bag with an integer ID, which Entity Framework
 * takes as the key by convention. The only logic sits in DBSession, which derives an organisation
 * code and a decrypted login key from the single KeepKey string. DbDoc keeps its documented
 * timestamps as yyyyMMddHHmmss strings.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Security.Cryptography;
using System.Text;

namespace DocDrive_Windows.Database
{
    /// <summary>
    /// One marker row tied to a shelf and a file; the many nullable columns let a single table hold
    /// text, line, free-hand and point markers, each kind filling only its own fields.
    /// </summary>
    public class DbAllMarker : BaseEntity
    {
        public int ID { get; set; }
        public string Shelf_id { get; set; }
        public string File_key { get; set; }
        public string File_name { get; set; }
        public string Mark_type { get; set; }
        /// <summary>
        /// ページ番号
        /// </summary>
        public int? Page_number { get; set; }
        /// <summary>
        /// ページ名
        /// </summary>
        public string Page_lable { get; set; }
        public int? Deleted { get; set; }
        public int? Synced { get; set; }
        public string Marker_id { get; set; }
        /// <summary>
        /// 開始位置
        /// </summary>
        public int? Start { get; set; }
        /// <summary>
        /// Text標記之長度
        /// </summary>
        public int? Length { get; set; }
        /// <summary>
        /// Text標記之類型
        /// </summary>
        public int? Color_type { get; set; }
        /// <summary>
        /// Text標記之文字列
        /// </summary>
        public string Text { get; set; }
        public string Key_path { get; set; }
        /// <summary>
        /// 矩形
        /// </summary>
        public string rect { get; set; }
        public int? text_base64 { get; set; }
        /// <summary>
        /// Line開始位置
        /// </summary>
        public string pnt1 { get; set; }
        /// <summary>
        /// Line終了位置
        /// </summary>
        public string pnt2 { get; set; }
        /// <summary>
        /// Freeハンドレンジ
        /// </summary>
        public string range { get; set; }
        /// <summary>
        /// ST位置
        /// </summary>
        public string point { get; set; }
        /// <summary>
        /// 文字列
        /// </summary>
        public string atstring { get; set; }
        public int? pattern { get; set; }
        /// <summary>
        /// app versionが1.0.0マーカーデータ
        /// </summary>
        public string points { get; set; }
        /// <summary>
        /// Font size
        /// </summary>
        public int? font_size { get; set; }
        /// <summary>
        /// Font bold
        /// </summary>
        public bool? font_bold { get; set; }
        /// <summary>
        /// Font italic
        /// </summary>
        public bool? font_italic { get; set; }
    }
    
    /// <summary>
    /// Local record of one document; because the date strings are fixed-width yyyyMMddHHmmss
    /// digits, comparing them as text gives chronological order.
    /// </summary>
    public class DbDoc : BaseEntity
    {
        public int ID { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string Ext { get; set; }
        public string File { get; set; }
        public string Md5 { get; set; }
        public string Size { get; set; }
        /// <summary>
        /// 作成日(yyyyMMddHHmmss)
        /// </summary>
        public string Created_at { get; set; }
        /// <summary>
        /// 掲載開始日時(yyyyMMddHHmmss)
        /// </summary>
        public string Publish_at { get; set; }
        /// <summary>
        /// 掲載終了日時(yyyyMMddHHmmss)
        /// </summary>
        public string Expire_at { get; set; }
        public string Summary { get; set; }
        public int? DownloadingQueueOrder { get; set; }
        /// <summary>
        /// 最後的開啟日(yyyyMMddHHmmss)
        /// </summary>
        public int Last_opened { get; set; }
        /// <summary>
        /// 最後的開啟页数
        /// </summary>
        public int Last_page_opened { get; set; }
        public string LocalFilePath { get; set; }
        public string Param { get; set; }
        public int New_doc { get; set; }
    }
    /// <summary>
    /// Link row putting the document DOC_KEY on the shelf SHELVE_KEY at position DOC_ORDER; no
    /// uniqueness is declared, so one document can sit on several shelves through several rows.
    /// </summary>
    public class DbDocShelf : BaseEntity
    {
        public int ID { get; set; }
        public string SHELVE_KEY { get; set; }
        public string DOC_KEY { get; set; }
        public int DOC_ORDER { get; set; }
    }
    /// <summary>
    /// Stores an expiry check result for one doc_key, together with the shelf id and the srvat
    /// string it was checked against.
    /// </summary>
    public class DBExpireDoc : BaseEntity
    {
        public int ID { get; set; }
        public string doc_key { get; set; }
        public string current_shelf_id { get; set; }
        public string checkResult { get; set; }
        public string srvat { get; set; }
    }
    /// <summary>
    /// Session and UI state kept between runs: auth keys, filter and display settings, and cached
    /// result strings for sync, expiry and bookshelf calls.
    /// </summary>
    public class DBSession : BaseEntity
    {
        public DBSession()
        {
            // New sessions start with "0" rather than null, so readers of UserExpiredTime get a
            // parseable string.
            UserExpiredTime = "0";
        }
        public int ID { get; set; }
        public string AuthKey { get; set; }
        public bool IsQuest { get; set; }
        public bool SplashShowed { get; set; }
        public string KeepKey { get; set; }
        public string LoginID { get; set; }
        public bool? IsKeepKey { get; set; }
        public string syncResult { get; set; }
        public string expireDocResult { get; set; }
        public string bookShelfResult { get; set; }
        public bool? FilterOnlyDownloaded { get; set; }
        public int? FilterContentType { get; set; }
        public string CurrentShelf { get; set; }
        public int? FilterDisplayMode { get; set; }
        public bool? IsDownloadAll { get; set; }
        public string Org_Code
        {
            get
            {
                if (KeepKey != null)
                {
                    // Splitting on the character array separates at every ':' or '|' and not at
                    // the three-character sequence; empty pieces are dropped. Example:
                    // "abc:|:ORG1" gives "abc", "", "", "ORG1", which becomes ["abc","ORG1"] and
                    // returns "ORG1".
                    var result = KeepKey.Split(":|:".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (result.Length < 2)
                    {
                        return "";
                    }
                    else
                    {
                        return result[1];
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// The login key, kept in KeepKey protected for this Windows user; "" where it can't be read back.
        /// </summary>
        public string Login_Key
        {
            get
            {
                // Takes the text before the first ':' or '|'. With "abc:|:ORG1" the key is "abc".
                // A null KeepKey gives a null key, and a KeepKey starting with a separator gives
                // "", and both return "".
                string key = KeepKey?.Split(":|:".ToCharArray())[0];
                try
                {
                    // The key is read as Base64, decrypted with DPAPI for the current Windows user
                    // with no extra entropy, then decoded as UTF-8. Data protected under another
                    // user or another machine fails here.
                    return string.IsNullOrEmpty(key) ? "" : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(key), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception e) when (e is FormatException || e is CryptographicException)
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// オフライン開始 timestamp
        /// </summary>
        public long? OfflineTime { get; set; }
        public string UserExpiredTime { get; set; }
    }
    /// <summary>
    /// A shelf as stored through Entity Framework; Shelf_order is a string, so a hidden shelf holds
    /// "-1".
    /// </summary>
    public class DbShelf : BaseEntity
    {
        public int ID { get; set; }
        public string Shelf_id { get; set; }
        public string Shelf_title { get; set; }
        /// <summary>
        /// -1 = 非表示，1〜 = 順番
        /// </summary>
        public string Shelf_order { get; set; }
    }
    /// <summary>
    /// Stores a srvat string against a Shelf_id.
    /// </summary>
    public class DbSyncAt : BaseEntity
    {
        public int ID { get; set; }
        public string Shelf_id { get; set; }
        public string Srvat { get; set; }
    }

    /// <summary>
    /// オフライン送信情報
    /// </summary>
    public class DBOfflineSendByte : BaseEntity
    {
        public int ID { get; set; }
        public string FileName { get; set; }
        public long Size { get; set; }
        /// <summary>
        /// リトライ回数
        /// </summary>
        public int RetryCount { get; set; }
        /// <summary>
        /// 0->net.ShelfManage
        /// 1:Mark
        /// 2:Doc
        /// </summary>
        public short Type { get; set; }
    }
    /// <summary>
    /// ID is declared last, but Entity Framework still picks it as the key by its name.
    /// </summary>
    public class DbCacheOffline: BaseEntity
    {
        public int CacheType { get; set; }
        public string CacheData { get; set; }
        public int CacheStatus { get; set; }
        public int ID { get; set; }
    }
}
