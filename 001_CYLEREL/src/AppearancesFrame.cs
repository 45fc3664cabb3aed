/*
 * A designer frame that lists the appearances collected from the editing component by dotted
 * property path, then previews and edits the ones selected. Appearances is built on first read;
 * InitAppearanceList shows its names and selects the first. Each selection maps the chosen names
 * back to appearance objects, which go to the property grid and the preview.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Frames;
using DevExpress.XtraTab;
using DevExpress.Utils.Extensions;
using System.Linq;

namespace DevExpress.Utils.Design {
	public partial class AppearancesFrame : AppearancesDesignerSimple {
		BaseAppearanceCollection appearancesCore;
		public AppearancesFrame() {
			this.SuspendLayout();
			splMain.SplitPosition = 300;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ResumeLayout();
		}
		protected override BaseAppearanceCollection Appearances {
			get {
				// Built from EditingComponent once and kept for the frame's lifetime.
				if(appearancesCore == null)
					appearancesCore = AppearancesCollection.PopulateFrom(EditingComponent);
				return appearancesCore;
			}
		}
		protected override void InitAppearanceList(BaseAppearanceCollection appCollection) {
			AppearancesCollection appearances = appCollection as AppearancesCollection;
			lbcAppearances.BeginUpdate();
			lbcAppearances.Items.Clear();
			if(appCollection != null)
			foreach (string name in appearances.AppearanceNames) {
				lbcAppearances.Items.Add(name);
			}
			if(lbcAppearances.Items.Count > 0)
			lbcAppearances.SelectedIndex = 0;
			lbcAppearances.EndUpdate();
		}
		protected override void SetSelectedObject() {
			base.SetSelectedObject();
			Preview.SetAppearance(SelectedObjects);
		}
		protected override object[] SelectedObjects {
			get {
				List<object> result = new List<object>();
				// Each selected item's text is a collection name, so the result follows the order
				// of the selected indices.
				foreach (int i in lbcAppearances.SelectedIndices) {
					string name = lbcAppearances.Items[i].ToString();
					result.Add(Appearances.GetAppearance(name));
				}
				return result.ToArray();
			}
		}
		protected override XtraTabControl CreateTab() {
			return FramesUtils.CreateTabProperty(this, new Control[] { pgMain }, new string[] { "Properties" });
		}
	}
}
