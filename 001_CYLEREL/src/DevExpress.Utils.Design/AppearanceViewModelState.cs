using System;

namespace DevExpress.Utils.Design {
	[Flags]
	public enum AppearanceViewModelState {
		None = 0,
		AllowAddToCollection = 1,
		AllowSave = 2,
		AllowDelete = 4
	}
}
