// Stands in for DevExpress.Utils.ISupportsHighDPI (DevExpress.Utils): an image source that has versions for several DPIs.
using System.Collections.Generic;

namespace DevExpress.Utils {
	public interface ISupportsHighDPI {
		IEnumerable<int> GetSupportedDPIList();
	}
}
