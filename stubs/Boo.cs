// A plain stand-in of Boo.Lang's RuntimeServices (the one member the scripts call), not Boo.Lang.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }
    }
}
