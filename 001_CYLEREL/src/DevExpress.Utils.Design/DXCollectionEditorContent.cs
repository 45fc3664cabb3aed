using System;
using DevExpress.Utils.Design.Internal;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	public class DXCollectionEditorContent : UserControl {
		readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true, HideSelection = false, MultiSelect = false, SmallImageList = new ImageList() };
		readonly Button addButton = new Button { Text = "Add", Width = 80 };
		readonly Button removeButton = new Button { Text = "Remove", Width = 80 };
		readonly ContextMenuStrip addMenu = new ContextMenuStrip();
		readonly DXCollectionPropertyGrid propertyGrid = new DXCollectionPropertyGrid { Dock = DockStyle.Fill };
		readonly CollectionHelper collectionHelper;
		DXCollectionEditorBase editor;
		IDXCollectionEditorPreviewControl previewControl;
		ItemTypeInfo[] itemTypes = new ItemTypeInfo[0];
		Type addType;
		bool loaded;
		public DXCollectionEditorContent() {
			collectionHelper = new CollectionHelper(listView);
			listView.Columns.Add("Item", 220);
			var listPanel = new Panel { Dock = DockStyle.Left, Width = 240 };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
			buttons.Controls.Add(addButton);
			buttons.Controls.Add(removeButton);
			listPanel.Controls.Add(listView);
			listPanel.Controls.Add(buttons);
			Controls.Add(propertyGrid);
			Controls.Add(listPanel);
			addButton.Click += (s, e) => {
				if(itemTypes.Length > 1 && !AllowAddButtonSimpleStyle())
					addMenu.Show(addButton, new Point(0, addButton.Height));
				else
					OnAddButtonClicked();
			};
			removeButton.Click += (s, e) => OnRemoveButtonClicked();
			listView.SelectedIndexChanged += (s, e) => OnSelectionChanged();
			propertyGrid.PropertyValueChanged += (s, e) => {
				foreach(ListViewItem item in listView.Items)
					item.Text = editor.GetItemText(item.Tag);
				if(previewControl != null)
					previewControl.OnItemChanged(new PropertyItemChangedEventArgs(propertyGrid.SelectedObject));
			};
		}
		public virtual bool CanAdd { get { return true; } }
		public DXCollectionPropertyGrid PropertyGrid { get { return propertyGrid; } }
		public CollectionHelper InternalCollectionHelper { get { return collectionHelper; } }
		internal void Init(DXCollectionEditorBase editor, IEnumerable<object> items, ItemTypeInfo[] types) {
			this.editor = editor;
			previewControl = editor.GetUISettings().PreviewControl;
			if(previewControl != null) {
				previewControl.Control.Dock = DockStyle.Right;
				previewControl.Control.Width = 160;
				Controls.Add(previewControl.Control);
			}
			foreach(object item in items)
				listView.Items.Add(new ListViewItem(editor.GetItemText(item)) { Tag = item });
			InitMultiColumListViewImageList(types);
			InitializeDropDownButton(types);
			UpdateUIElementsState();
		}
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			if(!loaded) {
				loaded = true;
				OnFirstLoad();
			}
		}
		protected virtual void OnFirstLoad() { }
		protected virtual bool AllowAddButtonSimpleStyle() {
			return itemTypes.Length <= 1;
		}
		protected void InitMultiColumListViewImageList(ItemTypeInfo[] types) {
			listView.SmallImageList.Images.Clear();
			foreach(ItemTypeInfo info in types ?? new ItemTypeInfo[0])
				if(info.Image != null) listView.SmallImageList.Images.Add(info.Type.FullName, info.Image);
		}
		protected void InitializeDropDownButton(ItemTypeInfo[] types) {
			itemTypes = types ?? new ItemTypeInfo[0];
			addMenu.Items.Clear();
			foreach(ItemTypeInfo info in itemTypes) {
				ItemTypeInfo typeInfo = info;
				addMenu.Items.Add(info.DisplayName ?? info.Type.Name, info.Image, (s, e) => {
					addType = typeInfo.Type;
					OnAddButtonClicked();
				});
			}
		}
		protected void UpdateUIElementsState() {
			addButton.Enabled = CanAdd && itemTypes.Length > 0;
			removeButton.Enabled = listView.SelectedItems.Count > 0;
		}
		protected virtual void OnAddButtonClicked() {
			Type type = addType ?? itemTypes.Select(x => x.Type).FirstOrDefault();
			addType = null;
			if(type == null)
				return;
			var created = editor.CreateItems(type);
			if(created == null)
				return;
			ListViewItem last = null;
			foreach(object item in created) {
				if(item == null) continue;
				if(previewControl != null) previewControl.OnCollectionChanging(new CollectionChangingEventArgs(item));
				last = listView.Items.Add(new ListViewItem(editor.GetItemText(item)) { Tag = item });
				if(previewControl != null) previewControl.OnCollectionChanged(new CollectionChangedEventArgs(item));
			}
			if(last != null)
				last.Selected = true;
			UpdateUIElementsState();
		}
		protected virtual void OnRemoveButtonClicked() {
			foreach(ListViewItem item in listView.SelectedItems) {
				if(previewControl != null) previewControl.OnCollectionChanging(new CollectionChangingEventArgs(item.Tag));
				listView.Items.Remove(item);
				if(previewControl != null) previewControl.OnCollectionChanged(new CollectionChangedEventArgs(item.Tag));
			}
			UpdateUIElementsState();
		}
		void OnSelectionChanged() {
			object selected = listView.SelectedItems.Count > 0 ? listView.SelectedItems[0].Tag : null;
			propertyGrid.SelectedObject = selected;
			if(previewControl != null)
				previewControl.OnSelectedItemChanged(new SelectedItemChangedEventArgs(selected));
			UpdateUIElementsState();
		}
		public class CollectionHelper {
			readonly ListView listView;
			public CollectionHelper(ListView listView) {
				this.listView = listView;
			}
			public IEnumerable<ListViewItem> Collection { get { return listView.Items.Cast<ListViewItem>(); } }
		}
	}
}
