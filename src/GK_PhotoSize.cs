/// <summary>
/// Two photo sizes: small is 0 and normal is 1, by declaration order.
/// </summary>
public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
