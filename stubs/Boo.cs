// Stand-in for Boo's runtime (Boo.Lang.Runtime), which the Unity-converted FPSSC calls; not served by NuGet.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
