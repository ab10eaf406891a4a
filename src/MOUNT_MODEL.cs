/// <summary>
/// Holds four unsigned 16-bit model values in an array created per instance.
/// </summary>
public class MOUNT_MODEL {
	public ushort[] model = new ushort[4];
}
