/// <summary>
/// Declares two static integers on bt_cam, both zero at start and shared by every instance.
/// </summary>
public class bt_cam : mm4 {
    public static int cam_lot1_push = 0;
    public static int cam_lot2_push = 0;
}
