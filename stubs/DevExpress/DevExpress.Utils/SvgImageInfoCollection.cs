// Stands in for DevExpress.Utils.SvgImageInfoCollection (DevExpress.Utils): the images of an SvgImageCollection.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Utils {
	public class SvgImageInfoCollection : Collection<SvgImageInfo> {
		public void AddRange(IEnumerable<SvgImageInfo> infos) {
			foreach(var info in infos)
				Add(info);
		}
	}
}
