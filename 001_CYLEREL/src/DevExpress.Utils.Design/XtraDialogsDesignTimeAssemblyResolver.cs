using System.ComponentModel;
using System.Reflection;

namespace DevExpress.Utils.Design {
	public static class XtraDialogsDesignTimeAssemblyResolver {
		const string XtraDialogsAssembly = "DevExpress.XtraDialogs.v18.1, Version=18.1.18.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a";
		public static bool IsSkinnableDialogStyleActivated(object value) {
			return value != null && value.GetType().IsEnum && value.ToString() == "Skin";
		}
		public static void AddReferences(ISite site) {
			if(DTEUtils.GetProject(site, false) != null)
				DTEHelper.AddAssemblyToReferences(new AssemblyName(XtraDialogsAssembly), true);
		}
	}
}
