// Stand-in for the anti-cheat library's protected int, which can't be had here: it keeps the plain value
// and hides nothing.
namespace AntiCheat
{
    public struct ProtectedInt
    {
        private int value;

        public int GetDecrypted()
        {
            return value;
        }

        public static implicit operator ProtectedInt(int value)
        {
            return new ProtectedInt { value = value };
        }
    }
}
