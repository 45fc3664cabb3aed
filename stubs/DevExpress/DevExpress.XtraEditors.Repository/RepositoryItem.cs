// Stands in for DevExpress.XtraEditors.Repository.RepositoryItem (DevExpress.XtraEditors): an editor's settings, appearance and display text.
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItem : Component {
		AppearanceObject appearance;
		bool allowFocused = true;
		public BaseEdit OwnerEdit { get; internal set; }
		public AppearanceObject Appearance {
			get { return appearance ?? (appearance = CreateAppearanceCore("Appearance")); }
		}
		public virtual bool AllowFocused {
			get { return allowFocused; }
			set { allowFocused = value; }
		}
		public event EventHandler<QueryDisplayTextEventArgs> QueryDisplayText;
		protected virtual AppearanceObject CreateAppearanceCore(string appearanceName) {
			return new AppearanceObject();
		}
		public bool IsNullValue(object value) {
			return value == null || value is DBNull;
		}
		public virtual string GetDisplayText(FormatInfo format, object editValue) {
			string text = format != null ? format.GetDisplayText(editValue) : Convert.ToString(editValue, CultureInfo.CurrentCulture);
			var e = new QueryDisplayTextEventArgs(editValue, text);
			PreQueryDisplayText(e);
			return e.DisplayText;
		}
		protected virtual void PreQueryDisplayText(QueryDisplayTextEventArgs e) {
			if(QueryDisplayText != null)
				QueryDisplayText(this, e);
		}
	}
}
