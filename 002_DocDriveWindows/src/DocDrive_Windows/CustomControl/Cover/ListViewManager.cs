/*
 * Keeps, for each tab and display mode, one CustomFlowLayoutPanel holding the controls of at most
 * maxPages consecutive pages, plus a list of Page records. Each record gives a block's page index,
 * height and number of controls. addTail moves a page's controls onto the end of the panel and
 * addHead onto the front. When the window grows past maxPages, the page at the opposite end is
 * dropped and exactly its recorded number of controls is removed from that end. getContainer
 * creates a panel and its record list together on first use, so it must run before any lookup in
 * Caching, while the height total and the saved size are single fields shared by every key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using Timer = System.Windows.Forms.Timer;

namespace DocDrive_Windows.CustomControl.Cover
{
    public class ListViewManager
    {
        public delegate void RemovedHead(Size size);
        /// <summary>
        /// Keyed by tab name plus mode text; each list runs from the lowest page (front of the
        /// panel) to the highest (end of the panel).
        /// </summary>
        private Dictionary<string, List<Page>> Caching = new Dictionary<string, List<Page>>();
        /// <summary>
        /// Largest number of pages a panel holds before the page at the far end is dropped.
        /// </summary>
        public static int maxPages { get { return 2; } }
        private Size size;
        private Dictionary<string,CustomFlowLayoutPanel> lstContainer = new Dictionary<string, CustomFlowLayoutPanel>();
        /// <summary>
        /// Running sum of the heights of added pages minus dropped ones; it is one total across all
        /// keys and is reset only by Clear.
        /// </summary>
        private int height = 0;
        public ListViewManager()
        { }
        /// <summary>
        /// Counts cached pages, not controls; the key must already have been created by
        /// getContainer or backupSize, since the dictionary indexer throws KeyNotFoundException
        /// otherwise.
        /// </summary>
        public int VisibleCount(TabPage tab, ModeDisplay mode)
        {
            if (Caching != null)
            {
                return Caching[tab.Name + mode.ToString()].Count;
            }
            return 0;
        }
        public void removeUIWithoutDispose(System.Windows.Forms.Control c)
        {
            foreach (var entry in lstContainer.Values)
            {
                entry.RemoveWithoutDispose(c);
            }
        }
        /// <summary>
        /// Accepts the page when the list is empty or index is not below the last page, so the same
        /// index may be appended again; e.g. pages [3, 4] plus 5 give [3, 4, 5], then page 3 is
        /// dropped and height becomes h4 + h5. Any other case returns the panel's size unchanged.
        /// </summary>
        public Size addTail(TabPage tab, ModeDisplay mode, Panel page, int index)
        {
            CustomFlowLayoutPanel container = getContainer(tab, mode);
            if (page.Controls.Count <= 0)
            {
                return container.ClientSize;
            }
            List<Page> list = Caching[tab.Name + mode.ToString()];
            Page head = list.LastOrDefault();
            if (list.Count == 0 || head.page <= index)
            {
                Page p = new Page();
                p.page = index;
                p.size = page.ClientSize;
                p.count = page.Controls.Count;
                list.Add(p);
                height += p.size.Height;
                container.SuspendLayoutSafe();
                if (page.HasChildren)
                {
                    if (list.Count > maxPages)
                    {
                        Page p1 = list.FirstOrDefault();
                        height -= p1.size.Height;
                        Dictionary<TabPage, ModeDisplay> para = new Dictionary<TabPage, ModeDisplay>();
                        para.Add(tab, mode);
                        removeHead(para);

                    }
                    // The controls are copied to an array first because adding a control to
                    // another parent removes it from page.Controls, which would change the
                    // collection while it is being iterated.
                    Control[] controls = new Control[page.Controls.Count];
                    page.Controls.CopyTo(controls, 0);
                    int count = 0;
                    foreach (Control item in controls)
                    {
                        // addSafe is called before i is tested, so a control gets at most four
                        // attempts (i = 3, 2, 1, 0).
                        for (int i = 3; !container.addSafe(item) && i > 0; i--)
                        {
                        }

                        count++;
                    }

                    
                }
                
                // The width comes from the page just added; the height is the running total.
                Size s = new Size(page.ClientSize.Width, height);
                container.updateSize(s);
                size = s;

                container.ResumeLayoutSafe();
                return s;
            }
            return container.ClientSize;

        }

        /// <summary>
        /// Accepts the page only when the list is empty or 0 ≤ index &lt; first page; e.g. [4, 5]
        /// plus 3 gives [3, 4, 5], then page 5 is dropped from the end.
        /// </summary>
        public Size addHead(TabPage tab, ModeDisplay mode, Panel page, int index)
        {
            CustomFlowLayoutPanel container = getContainer(tab, mode);
            if (page.Controls.Count <= 0)
            {
                return container.ClientSize;
            }
            List<Page> list = Caching[tab.Name + mode.ToString()];
            Page head = list.FirstOrDefault();
            if (list.Count == 0 || head.page > index && index >= 0)
            {
                Page p = new Page();
                p.page = index;
                p.size = page.ClientSize;
                p.count = page.Controls.Count;
                list.Insert(0, p);
                height += p.size.Height;
                container.SuspendLayout();
                if (page.HasChildren)
                {

                    if (list.Count > maxPages)
                    {
                        Page p1 = list.LastOrDefault();
                        height -= p1.size.Height;

                        Dictionary<TabPage, ModeDisplay> para = new Dictionary<TabPage, ModeDisplay>();
                        para.Add(tab, mode);
                        removeTail(para);

                    }
                    Control[] controls = new Control[page.Controls.Count];
                    page.Controls.CopyTo(controls, 0);
                    // Adding in reverse and moving each control to index 0 keeps page order: for
                    // [a, b, c], c goes in first, then b before it, then a, giving a, b, c at the
                    // front.
                    for (int i = controls.Length - 1; i >= 0; i--)
                    {
                        container.addSafe(controls[i]);
                        container.setChildIndexSafe(controls[i], 0);
                    }

                    
                }
                Size s = new Size(page.ClientSize.Width, height);
                container.updateSize(s);
                size = s;

                container.ResumeLayoutSafe();
                return s;
            }
            return container.ClientSize;
        }
        /// <summary>
        /// Drops the first Page record and removes its count of controls from the front of the
        /// panel, relying on panel order matching record order.
        /// </summary>
        private void removeHead(object param)
        {
            Dictionary<TabPage, ModeDisplay> container = param as Dictionary<TabPage, ModeDisplay>;
            TabPage tab = container.Keys.First();
            ModeDisplay mode = container[tab];
            List<Page> list = Caching[tab.Name + mode.ToString()];
            if (list != null && list.Count > 0)
            {
                Page head = list.FirstOrDefault();
                list.Remove(head);
                CustomFlowLayoutPanel layout = getContainer(tab, mode);
                for (int i = 0; i < head.count; i++)
                {
                    layout.RemoveAt(0);
                }
            }

        }

        private void removeTail(object param)
        {
            Dictionary<TabPage, ModeDisplay> container = param as Dictionary<TabPage, ModeDisplay>;
            TabPage tab = container.Keys.First();
            ModeDisplay mode = container[tab];
            List<Page> list = Caching[tab.Name + mode.ToString()];
            if (list != null && list.Count > 0)
            {
                Page tail = list.LastOrDefault();
                list.Remove(tail);
                CustomFlowLayoutPanel layout = getContainer(tab, mode);
                int count = 0;
                // The last index is taken once and removal runs from the end downward, which keeps
                // lower indices valid; e.g. 10 controls and count 3 remove indices 9, 8 and 7.
                int length = layout.Controls.Count - 1;
                for (; count < tail.count; count++)
                {
                    layout.RemoveAt(length - count);
                }

            }

        }
        /// <summary>
        /// A null tab maps to the key made of the mode text alone. The panel and its record list
        /// are created together, and size is set to the panel's current client size on every call.
        /// </summary>
        public CustomFlowLayoutPanel getContainer(TabPage tab, ModeDisplay mode)
        {
            string tabName = "";
            if (tab != null)
            {
                tabName = tab.Name;
            }

            if (Caching != null && !Caching.Keys.Contains(tabName + mode.ToString()))
            {
                Caching.Add(tabName + mode.ToString(), new List<Page>());
                var lstControl = new CustomFlowLayoutPanel();
                lstControl.BackColor = Color.Transparent;
                lstContainer.Add(tabName + mode.ToString(), lstControl);
            }

            CustomFlowLayoutPanel container = lstContainer[tabName + mode.ToString()];
            size = container.ClientSize;
            return container;
        }
        /// <summary>
        /// Same lazy creation as getContainer, but a null tab does nothing; the panel's client size
        /// is saved for restoreSize.
        /// </summary>
        public void backupSize(TabPage tab, ModeDisplay mode)
        {
            if (tab == null)
            {
                return;
            }

            if (Caching != null && !Caching.Keys.Contains(tab.Name + mode.ToString()))
            {
                Caching.Add(tab.Name + mode.ToString(), new List<Page>());
                var lstControl = new CustomFlowLayoutPanel();
                lstControl.BackColor = Color.Transparent;
                lstContainer.Add(tab.Name + mode.ToString(), lstControl);
            }

            CustomFlowLayoutPanel container = lstContainer[tab.Name + mode.ToString()];
            size = container.ClientSize;
        }
        /// <summary>
        /// Returns the last saved size, which getContainer, addTail and addHead also overwrite.
        /// </summary>
        public Size restoreSize()
        {
            return size;
        }
        /// <summary>
        /// Returns 0 both when the key is missing and when the list is empty, since a default Page
        /// has page 0.
        /// </summary>
        public int getPageTail(TabPage tab, ModeDisplay mode)
        {
            if (Caching != null && Caching.Keys.Contains(tab.Name + mode.ToString()))
            {
                return Caching[tab.Name + mode.ToString()].LastOrDefault().page;
            }
            return 0;
        }
        public int getPageHead(TabPage tab, ModeDisplay mode)
        {
            if (Caching != null && Caching.Keys.Contains(tab.Name + mode.ToString()))
            {
                return Caching[tab.Name + mode.ToString()].FirstOrDefault().page;
            }
            return 0;
        }
        /// <summary>
        /// Disposes every panel and resets height; the saved size is left as it is.
        /// </summary>
        public void Clear()
        {
            Caching.Clear();
            if (lstContainer.Count > 0)
            {
                
                foreach (var entry in lstContainer.Values)
                {
                    entry.Dispose();
                }
            }
            lstContainer.Clear();
            height = 0;

        }
    }


    /// <summary>
    /// A value type, so list.Remove matches a record by equal field values rather than by
    /// reference.
    /// </summary>
    struct Page
    {
        public int page { get; set; }
        public Size size { get; set; }
        public int count { get; set; }
    }

    /// <summary>
    /// String-keyed store: addItem ignores a key already present, so the first value stays, and
    /// getItem returns default(T) for a missing key.
    /// </summary>
    public class ListAdapter<T>
    {
        public void addItem(string key, T val)
        {
            if (!ListContent.ContainsKey(key))
            {
                ListContent.Add(key, val);
            }

        }
        public T getItem(string key)
        {
            if (ListContent.ContainsKey(key))
            {
                return ListContent[key];
            }
            return default(T);

        }

        public int Count
        {
            get
            {
                return ListContent.Count;
            }
        }

        public bool Contains(string key)
        {
            return ListContent.ContainsKey(key);
        }

        public void Clear()
        {
            ListContent.Clear();
        }

        private Dictionary<string, T> ListContent = new Dictionary<string, T>();
    }

}
