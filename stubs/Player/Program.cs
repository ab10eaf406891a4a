// The host's part (see README): does what the Unity player does, and no more.
namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
