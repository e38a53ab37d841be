// The start: does the part of the host (the engine's player) that loads this code.
namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
