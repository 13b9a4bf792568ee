// Stand-in for Unity's immediate-mode GUI layout: labels drawn in OnGUI are kept for the frame, and
// EngineHost.PrintScreen lists them.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static void Label(string text) => EngineHost.s_GuiLabels.Add(text);
		public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
		public static void EndScrollView() { }
	}
}
