/// <summary>
/// The device description sent with Login, CreateAccount, InheritingAccount and SetOption.
/// </summary>
public class AGClientInfo
{
    public string device_model;
    public string operating_system;
    public string push_key;
    public int os_type;
}
