using System;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl
{
    /// <summary>
    /// Flow panel holding the shelf items of one tab and display mode. ListViewManager adds and
    /// removes whole pages of items through the *Safe methods, which run on the UI thread whatever
    /// thread calls them.
    /// </summary>
    public class CustomFlowLayoutPanel : FlowLayoutPanel
    {
        public CustomFlowLayoutPanel()
        {
            this.DoubleBuffered = true;
            this.FlowDirection = FlowDirection.LeftToRight;
            this.WrapContents = true;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
        }

        private void RunOnUIThread(Action action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Adds the item; false when it could not be added (the caller retries).
        /// </summary>
        public bool addSafe(Control item)
        {
            try
            {
                RunOnUIThread(() => this.Controls.Add(item));
                return this.Controls.Contains(item);
            }
            catch (Exception ex)
            {
                DLog.Writer.Error(ex, typeof(CustomFlowLayoutPanel).Name);
                return false;
            }
        }

        /// <summary>
        /// Removes the item at index and disposes it.
        /// </summary>
        public void RemoveAt(int index)
        {
            RunOnUIThread(() =>
            {
                if (index < 0 || index >= this.Controls.Count)
                {
                    return;
                }
                Control item = this.Controls[index];
                this.Controls.RemoveAt(index);
                item.Dispose();
            });
        }

        /// <summary>
        /// Takes the item out of the panel and keeps it alive.
        /// </summary>
        public void RemoveWithoutDispose(Control item)
        {
            RunOnUIThread(() =>
            {
                if (this.Controls.Contains(item))
                {
                    this.Controls.Remove(item);
                }
            });
        }

        public void setChildIndexSafe(Control item, int index)
        {
            RunOnUIThread(() =>
            {
                if (this.Controls.Contains(item))
                {
                    this.Controls.SetChildIndex(item, index);
                }
            });
        }

        public void SuspendLayoutSafe()
        {
            RunOnUIThread(() => this.SuspendLayout());
        }

        public void ResumeLayoutSafe()
        {
            RunOnUIThread(() => this.ResumeLayout(true));
        }

        /// <summary>
        /// Sizes the panel to the loaded pages; the panel that holds it grows with it so the
        /// scrolling panel around both can scroll over all loaded items.
        /// </summary>
        public void updateSize(Size size)
        {
            RunOnUIThread(() =>
            {
                this.MinimumSize = size;
                this.Size = size;
                if (this.Parent != null && this.Parent.Height < size.Height)
                {
                    this.Parent.Height = size.Height;
                }
            });
        }
    }
}
