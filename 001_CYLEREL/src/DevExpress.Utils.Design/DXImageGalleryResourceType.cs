namespace DevExpress.Utils.Design {
	public enum DXImageGalleryResourceType {
		Form,
		Project,
		DevExpress
	}
}
