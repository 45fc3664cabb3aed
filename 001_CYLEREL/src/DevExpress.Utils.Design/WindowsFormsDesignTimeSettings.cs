using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	internal static class WindowsFormsDesignTimeSettings {
		public static void ApplyDesignSettings(Control control, IServiceProvider host) {
			var uiService = host == null ? null : host.GetService(typeof(IUIService)) as IUIService;
			if(uiService == null)
				return;
			var font = uiService.Styles["DialogFont"] as Font;
			if(font != null)
				control.Font = font;
		}
	}
}
