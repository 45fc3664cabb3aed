using System;
using System.Drawing;

namespace DevExpress.Utils.Design {
	/// <summary>
	/// An image entry that also keeps the resource type it was taken from.
	/// </summary>
	public class ProjectImageInfo : ImageInfo {
		public ProjectImageInfo(string name, Image image, Type resourceType) : base(name, image) {
			ResourceType = resourceType;
		}
		public Type ResourceType { get; private set; }
	}
}
