// Stand-in for Unity's immediate-mode GUI: labels and boxes drawn in OnGUI are kept for the frame, and
// EngineHost.PrintScreen lists them; buttons are never pressed (no pointer reaches OnGUI).
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static void Label(Rect position, string text) => EngineHost.s_GuiLabels.Add(text);
		public static void Box(Rect position, string text) => EngineHost.s_GuiLabels.Add(text);
		public static bool Button(Rect position, string text) => false;
	}

	public static class GUILayout
	{
		public static void Label(string text) => EngineHost.s_GuiLabels.Add(text);
		public static bool Button(string text) => false;
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
		public static void EndScrollView() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
	}
}
