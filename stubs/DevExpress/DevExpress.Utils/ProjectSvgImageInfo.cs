// Stands in for DevExpress.Utils.ProjectSvgImageInfo (DevExpress.Utils): an image of an SvgImageCollection kept in a project resource.
using System;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils {
	public class ProjectSvgImageInfo : SvgImageInfo {
		public ProjectSvgImageInfo(string name, SvgBitmap bitmap, Type resourceType) : base(name, bitmap) {
			ResourceType = resourceType;
		}
		public string ResourceName { get; set; }
		public Type ResourceType { get; private set; }
	}
}
