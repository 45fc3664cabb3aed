namespace DevExpress.Utils.Design {
	/// <summary>
	/// What a drag in the image editor does; None for new objects.
	/// </summary>
	public enum EditFormDragKind {
		None,
		SetAwareImage,
		UpdateAwareImage,
		RemoveAwareImage
	}
}
