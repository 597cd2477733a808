/// <summary>
/// Gallery image formats: PNG is 0 and JPEG is 1, by declaration order.
/// </summary>
public enum IOSGalleryLoadImageFormat
{
	PNG,
	JPEG
}
