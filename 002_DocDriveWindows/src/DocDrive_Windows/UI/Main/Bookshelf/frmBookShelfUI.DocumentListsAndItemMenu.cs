/*
 * Builds the bookshelf screen's document lists and the context menus for single items.
 * GetLstDocOfShelf reads the shared catalog in DownloadAll.Instance.bookShelf and the ShelfInfo
 * held in each tab's Tag to decide which documents appear and in what order. For custom shelves,
 * addDocByKey rebuilds the result in the custom shelf's own order. CreateMenu builds a fresh menu
 * for one document, and its send entry opens a submenu from ShowSendUserBookshelfMenu. Each
 * submenu item carries the document in Tag and the target shelf id in Name, which
 * AddDocToUserShelf_Click reads back.
 */
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.Model.WebResponse;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Utils.Download;
using System.Collections.Generic;
using DocDrive_Windows.Utils;
using System;
using System.Drawing;
using DocDrive_Windows.Model;
using Newtonsoft.Json.Linq;
using Parser;

using RestSharp;
using Newtonsoft.Json;
using RestSharp.Deserializers;
using DocDrive_Windows.DocConfig;


namespace DocDrive_Windows.UI.Main.Bookshelf
{
	public partial class frmBookShelfUI : DocDrive_Windows.CustomControl.CustomMetroForm
	{
		#region private methods

		/// <summary>
		/// Returns the documents for the selected tab's shelf after filtering by type, download
		/// state and guest mode. Every path that finds nothing returns an empty list rather than
		/// null.
		/// </summary>
		private List<DocumentResponse> GetLstDocOfShelf(string shelfId, FilterDoc type, bool isGuest, bool isDisplayDownloaded)
		{
			// When a type filter is chosen, ignore holds the extensions to keep: Document picks
			// DOCUMENT and Movie picks MOVIES. Any other value leaves it null, so the
			// IGNORE_DOCUMENT exclusion is used instead.
			string[] ignore = null;
			switch (type) {
				case FilterDoc.Document:
					ignore = DOCUMENT;
					break;
					
				case FilterDoc.Movie:
					ignore = MOVIES;
					break;
			}

			// Guest mode lists the whole catalog with no shelf membership or download check. With
			// a type filter, each entry is mapped through SQLite before matching; without one,
			// catalog entries are returned as they are, minus IGNORE_DOCUMENT extensions.
			if (isGuest) {
				if (ignore != null) {
					return
						(from d in DownloadAll.Instance.bookShelf.docs
						 select SQLite(d)).Where(d => ignore.Contains(d.ext)).ToList();
				}
				return
					(from d in DownloadAll.Instance.bookShelf.docs
					 where !IGNORE_DOCUMENT.Contains(d.ext)
					 select d).ToList();
			}
			// Every tab's Tag must be a ShelfInfo, or the next line dereferences null.
			ShelfInfo shelf = this.tabControl.SelectedTab.Tag as ShelfInfo;


			// A missing or empty key list falls through to the empty list at the end, even for a
			// custom shelf.
			if (shelf.docs != null && shelf.docs.Count > 0) {
				if (shelf.shelf_type != (int)ShelfType.NormalShelfCustom) {
				
					// Downloaded-only mode adds FileUtils.CheckExists to each filter, so entries
					// without a local file drop out.
					if (isDisplayDownloaded) {
						if (ignore != null) {
							// OrderBy keeps the shelf's own order. With shelf.docs ["b","a"], b
							// gets index 0 and sorts before a, whatever the catalog order.
							return
								(from d in DownloadAll.Instance.bookShelf.docs
									where shelf.docs.Contains(d.key) && ignore.Contains(d.ext) && FileUtils.CheckExists(d)
									select SQLite(d)).OrderBy(d => shelf.docs.IndexOf(d.key)).ToList();
						}
						return
							(from d in DownloadAll.Instance.bookShelf.docs
								where shelf.docs.Contains(d.key) && !IGNORE_DOCUMENT.Contains(d.ext) && FileUtils.CheckExists(d)
								select SQLite(d)).OrderBy(d => shelf.docs.IndexOf(d.key)).ToList();
					}
					if (ignore != null) {
						return
							(from d in DownloadAll.Instance.bookShelf.docs
								where shelf.docs.Contains(d.key) && ignore.Contains(d.ext)
								select SQLite(d)).OrderBy(d => shelf.docs.IndexOf(d.key)).ToList();
					}
					return
						(from d in DownloadAll.Instance.bookShelf.docs
							where shelf.docs.Contains(d.key) && !IGNORE_DOCUMENT.Contains(d.ext)
							select SQLite(d)).OrderBy(d => shelf.docs.IndexOf(d.key)).ToList();
					
					
				} else {
				
					// Custom shelves list DocumentInfo entries, each with a key and a source shelf
					// id. A null list gives an empty result.
					var docObjects = shelf.getCustomDocument();
				
					if (docObjects == null) {
						return new List<DocumentResponse>();
					}

					if (isDisplayDownloaded) {
						if (ignore != null) {
							// Keeps catalog entries whose key appears anywhere in docObjects. The
							// loop below then rebuilds the list in docObjects order, so
							// custom-shelf order always comes from docObjects.
							var lstDocument = (from d in DownloadAll.Instance.bookShelf.docs
							                   where docObjects.Where(o => o.key.Equals(d.key)).ToList().Count > 0 && ignore.Contains(d.ext)
							                   && FileUtils.CheckExists(d)
							                   select SQLite(d)).ToList();

							var listDoc = new List<DocumentResponse>();
							foreach (var key in docObjects) {
								addDocByKey(lstDocument, listDoc, key);
							}
							return listDoc;
							
						}
						var lstDocumentDownloaded = (from d in DownloadAll.Instance.bookShelf.docs
						                    where docObjects.Where(o => o.key.Equals(d.key)).ToList().Count > 0 && !IGNORE_DOCUMENT.Contains(d.ext)
						                    && FileUtils.CheckExists(d)
						                    select SQLite(d)).ToList();

						var listDocDownloaded = new List<DocumentResponse>();
						foreach (var key in docObjects) {
							addDocByKey(lstDocumentDownloaded, listDocDownloaded, key);
						}
						return listDocDownloaded;
					}
					if (ignore != null) {
						var lstDocument = (from d in DownloadAll.Instance.bookShelf.docs
							where docObjects.Where(o => o.key.Equals(d.key)).ToList().Count > 0 && ignore.Contains(d.ext)
							select SQLite(d)).OrderBy(d => shelf.docs.IndexOf(d.key)).ToList();
						var listDoc = new List<DocumentResponse>();
						foreach (var key in docObjects) {
							addDocByKey(lstDocument, listDoc, key);
						}
						return listDoc;
					}
				
					var lstDocument2 = (from d in DownloadAll.Instance.bookShelf.docs
						where docObjects.Where(o => o.key.Equals(d.key)).ToList().Count > 0 && !IGNORE_DOCUMENT.Contains(d.ext)
						select SQLite(d)).OrderBy(d => shelf.docs.IndexOf(d.key)).ToList();

					var listDoc2 = new List<DocumentResponse>();
					foreach (var key in docObjects) {
						addDocByKey(lstDocument2, listDoc2, key);
					}
					return listDoc2;
					
				}
			}
			return new List<DocumentResponse>();
		}

		/// <summary>
		/// Appends the first source entry whose key matches and stamps it with the entry's source
		/// shelf. This mutates the object held in source. A key with no match adds nothing. If the
		/// same key comes twice, the same object is appended twice and keeps the later entry's
		/// shelf values.
		/// </summary>
		private void addDocByKey(List<DocumentResponse> source, List<DocumentResponse>lst, DocumentInfo key)
		{

			var doc = source.Where(d => d.key == key.key).FirstOrDefault();
				if (doc != null) {
						doc.source_shelf_id = key.source_shelf_id;
						// Only a positive id replaces ShelfId. For example, source_shelf_id 12
						// sets ShelfId to "12", while 0 leaves ShelfId as it was.
						if (key.source_shelf_id > 0) {
							doc.ShelfId = key.source_shelf_id.ToString();
						}
						lst.Add(doc);
				}
		}
		/// <summary>
		/// Refreshes the state button display.
		/// </summary>
		private void RefreshStateButtonDisplay()
		{
			ControlsUtils.ChangeStateButtonToActive(btnCover, this._listStateImage);
			ControlsUtils.ChangeStateButtonToActive(btnTiles, this._listStateImage);
			ControlsUtils.ChangeStateButtonToActive(btnList, this._listStateImage);
		}
		/// <summary>
		/// Refreshes the state button kind.
		/// </summary>
		private void RefreshStateButtonKind()
		{
			ControlsUtils.ChangeStateButtonToActive(btnAll, this._listStateImage);
			ControlsUtils.ChangeStateButtonToActive(btnDocument, this._listStateImage);
			ControlsUtils.ChangeStateButtonToActive(btnMovies, this._listStateImage);
		}
		#endregion

		/// <summary>
		/// Returns the deepest visible control under pos, or null. pos is in the container's
		/// coordinates and is shifted into each child's coordinates before recursing. For example,
		/// (50,40) over a child at Left 30, Top 10 becomes (20,30).
		/// </summary>
		public Control FindControlAtPoint(Control container, Point pos)
		{
			Control child=null;
			// Controls are checked in collection order, and the first visible hit wins.
			foreach(Control c in container.Controls) {
				if (c.Visible) {
				if (c.Bounds.Contains(pos)) {
					child = FindControlAtPoint(c, new Point(pos.X - c.Left, pos.Y - c.Top));
					if (child == null) {
						return c;
					}
					else {
						return child;
					}
				}
				}
			}
				return null;
			}
		/// <summary>
		/// Builds a new context menu for doc: delete or download first, then either a
		/// remove-from-custom-shelf entry or a send-to-custom-shelf entry.
		/// </summary>
		public void CreateMenu(DocumentResponse doc)
		{
			// The strip is added to components, so it is disposed with the form.
			if (_bookShelfMenu != null) _bookShelfMenu.Dispose();
			_bookShelfMenu = new ContextMenuStrip(components);
			// A downloaded item on a non-custom shelf offers Delete, but only outside guest mode.
			// A guest with a downloaded item gets no first entry.
			if (isDownLoaded(doc.State) && !SessionManager.IsGuest) {
				this._bookShelfMenu.Name = "bookShelfMenu";
				if ((this.tabControl.SelectedTab.Tag as ShelfInfo).shelf_type != (int)ShelfType.NormalShelfCustom) {
					this._toolStripMenuItem = new ToolStripMenuItem();
					this._toolStripMenuItem.Text = TextResourceUtils.GetResourceByResourceName("Delete");
					// The handler captures doc, so each menu deletes the document it was built
					// for.
					this._toolStripMenuItem.Click += delegate(object s, EventArgs e) {
						DownloadAll.Instance.DeleteDownload(doc, true);
					};
					this._bookShelfMenu.Items.Add(this._toolStripMenuItem);
				}
				this._bookShelfMenu.Show(Cursor.Position);
			} else if (!isDownLoaded(doc.State)) {
				this._bookShelfMenu.Name = "bookShelfMenu";
				this._toolStripMenuItem = new ToolStripMenuItem();
				this._toolStripMenuItem.Text = TextResourceUtils.GetResourceByResourceName("DownloadAll");
				this._toolStripMenuItem.Click += this._toolStripMenuItem_Click;
				this._bookShelfMenu.Items.Add(this._toolStripMenuItem);
			}

			// The current tab's Name must hold a numeric shelf id; a non-blank value that
			// int.Parse rejects throws here.
			if (!string.IsNullOrWhiteSpace(DownloadAll.Instance.currentTab.Name)
			    && DownloadAll.Instance.bookShelf.shelves.Where(s => s.id == int.Parse(DownloadAll.Instance.currentTab.Name)).Select(x => x.shelf_type).FirstOrDefault() == (int)ShelfType.NormalShelfCustom) {
				this._toolStripMenuItemForUserShelf = new ToolStripMenuItem();
				this._toolStripMenuItemForUserShelf.Text = TextResourceUtils.GetResourceByResourceName("UserShelfRemove");
				this._toolStripMenuItemForUserShelf.Tag = doc;
				this._toolStripMenuItemForUserShelf.Click += new EventHandler(RemoveDocFromUserShelf_Click);
				// The entry is skipped if the last item already has the same text.
				if (this._bookShelfMenu.Items.Count == 0 || this._bookShelfMenu.Items[this._bookShelfMenu.Items.Count - 1].Text != this._toolStripMenuItemForUserShelf.Text) {
					this._bookShelfMenu.Items.Add(this._toolStripMenuItemForUserShelf);
				}
			} else {
				// The send entry is offered only when at least one tab holds a custom shelf.
				var existCustomShelf = false;
				for (int i = 0; i < this.tabControl.TabPages.Count; i++) {
					if ((this.tabControl.TabPages[i].Tag as ShelfInfo).shelf_type == (int)ShelfType.NormalShelfCustom) {
						existCustomShelf = true;
						break;
					}
				}
				if (existCustomShelf) {
					this._toolStripMenuItemForCustomShelf = new ToolStripMenuItem();
					this._toolStripMenuItemForCustomShelf.Text = TextResourceUtils.GetResourceByResourceName("SendUserShelf");
					// ShowSendUserBookshelfMenu later copies this Tag into each submenu item, so
					// CreateMenu must run before the submenu is built.
					this._toolStripMenuItemForCustomShelf.Tag = doc;
					this._toolStripMenuItemForCustomShelf.Click += new EventHandler(mnuSendUserBookshelf_click);
					if (this._bookShelfMenu.Items.Count == 0 || this._bookShelfMenu.Items[this._bookShelfMenu.Items.Count - 1].Text != this._toolStripMenuItemForCustomShelf.Text) {
						this._bookShelfMenu.Items.Add(this._toolStripMenuItemForCustomShelf);
					}
				}
			}
			this._bookShelfMenu.Show(Cursor.Position);
		}
		
		private void mnuSendUserBookshelf_click(object sender, EventArgs e)
		{
			// The submenu is rebuilt on every open, so it always matches the current tabs. It
			// opens at the top-left of the item menu.
			ShowSendUserBookshelfMenu(this._font, BOOKSHELF_ITEM_MAX_LENGTH);
			mnuUserBookshelf.Show(this._bookShelfMenu, new Point(0, 0));
		}
		
		private void ShowSendUserBookshelfMenu(Font font, int maxLength)
		{
			// Clearing first drops items from earlier opens, so no shelf is listed twice.
			this.mnuUserBookshelf.Items.Clear();
			for (int i = 0; i < this.tabControl.TabPages.Count; i++) {
				ShelfInfo shelf = this.tabControl.TabPages[i].Tag as ShelfInfo;
				if (shelf.shelf_type == (int)ShelfType.NormalShelfCustom) {
					ToolStripMenuItem item = new ToolStripMenuItem();
					item.Click += new EventHandler(AddDocToUserShelf_Click);
					item.Text = this.tabControl.TabPages[i].Text;
					// AddDocToUserShelf_Click parses this Name back into the target shelf id.
					item.Name = shelf.id.ToString();
					item.Tag = this._toolStripMenuItemForCustomShelf.Tag;
					this.mnuUserBookshelf.Items.Add(item);
				}
			}
			
		}
		
		/// <summary>
		/// Removes the tagged document from the current custom shelf, then redraws the panel so it
		/// disappears from view.
		/// </summary>
		private void RemoveDocFromUserShelf_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			DocumentResponse doc = (DocumentResponse)item.Tag;
			RemoveDocument(new DocumentResponse[] {
			               	doc
			               });
			DrawToFlowPanel();
		}
		
		private void AddDocToUserShelf_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item_Tag = (ToolStripMenuItem)sender;
			
			DocumentResponse doc = (DocumentResponse)item_Tag.Tag;
			ShelfInfo selectedShelf = this.tabControl.SelectedTab.Tag as ShelfInfo;
			
			
			// Finds the target shelf in the catalog by the id stored in the clicked item's Name.
			var userShelf = DownloadAll.Instance.bookShelf.shelves.Where(x => x.id == int.Parse(item_Tag.Name)).FirstOrDefault();
			//check if the key exists in user shelf
			
			foreach (var docs in userShelf.docs) {
				// Each stored entry is turned back into a DocumentInfo through its string form. If
				// the key is already on the target shelf, the method returns without sending.
				var key = JParser.toObject<DocumentInfo>(docs.ToString(), true);
				if (key.key == doc.key) {
					return;
				}
			}
			var keys = new List<string>();
			
			keys.Add(doc.key);
			
			// The source shelf is whichever tab is selected when the item is clicked.
			int fromShelfId = selectedShelf.id;
			
			
			SendUserShelf(keys.ToArray<string>(), fromShelfId, userShelf);
		}
	}
}
