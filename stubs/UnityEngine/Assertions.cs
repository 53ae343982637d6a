// Stand-in for UnityEngine.Assertions: the namespace the scripts import; Assert throws on a failed check.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition) throw new System.Exception("Assertion failed. " + message);
        }
    }
}
