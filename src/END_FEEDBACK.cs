/// <summary>
/// Wraps one boolean, given at construction, in an object.
/// </summary>
public class END_FEEDBACK
{
    public bool val;

    public END_FEEDBACK(bool setVal)
    {
        val = setVal;
    }
}
