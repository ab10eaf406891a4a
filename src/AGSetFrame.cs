/// <summary>
/// A tank: the serials of the parts set on it.
/// </summary>
public class AGSetFrame
{
    public int user_set_id;
    public string set_name;
    public int set_user_chassis;
    public int set_user_engine;
    public int set_user_engine_w;
    public int set_user_c_unit;
    public int set_user_c_unit_w;
    public int set_chassis_hole_id_1;
    public int set_chassis_hole_id_2;
    public int set_chassis_hole_id_3;
    public int set_chassis_hole_id_4;
    public int set_chassis_hole_id_5;
    public int set_chassis_hole_id_6;
}
