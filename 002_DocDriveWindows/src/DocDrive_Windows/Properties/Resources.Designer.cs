// Strongly typed access to Properties/Resources.resx (placeholder images and the licence text).
namespace DocDrive_Windows.Properties {
    using System.Globalization;
    using System.Resources;

    internal class Resources {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("DocDrive_Windows.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string license {
            get { return ResourceManager.GetString("license", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Loading {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Loading", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bm_black {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bm_black", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bm_blue {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bm_blue", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bm_green {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bm_green", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bm_red {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bm_red", resourceCulture); }
        }

        internal static System.Drawing.Bitmap error {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("error", resourceCulture); }
        }

        internal static System.Drawing.Bitmap expired {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("expired", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_all {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_all", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_annotation {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_annotation", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_back {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_back", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_bookmark_book {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_bookmark_book", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_bookmark_flag {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_bookmark_flag", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_cover {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_cover", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_document {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_document", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_list {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_list", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_message {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_message", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_movie {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_movie", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_pause {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_pause", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_refresh {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_refresh", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_search {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_search", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_setting_boder {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_setting_boder", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_table_content {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_table_content", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_thumbnail {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_thumbnail", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_tile {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_tile", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_zoom_100 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_zoom_100", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_zoom_in {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_zoom_in", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ic_zoom_out {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ic_zoom_out", resourceCulture); }
        }

        internal static System.Drawing.Bitmap login_logo {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("login_logo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap loginlogo_etextservice {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loginlogo_etextservice", resourceCulture); }
        }

        internal static System.Drawing.Bitmap loginlogo_taltavik {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loginlogo_taltavik", resourceCulture); }
        }

        internal static System.Drawing.Bitmap loginlogo_torsaro {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loginlogo_torsaro", resourceCulture); }
        }

        internal static System.Drawing.Bitmap marked_left {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("marked_left", resourceCulture); }
        }

        internal static System.Drawing.Bitmap marked_right {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("marked_right", resourceCulture); }
        }

        internal static System.Drawing.Bitmap shelf_bg {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("shelf_bg", resourceCulture); }
        }

        internal static System.Drawing.Bitmap shelf_cover_bg {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("shelf_cover_bg", resourceCulture); }
        }
    }
}
