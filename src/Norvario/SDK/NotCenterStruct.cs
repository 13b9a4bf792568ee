/*
 * Namespaced copy of the global target-and-callback pair, with identical fields.
 */
namespace Norvario.SDK
{
    public struct NotCenterStruct
    {
        public object regTaget;
        public System.Action<object> action;
    }
}
