// Stand-in for the Unity engine: the immediate-mode GUI as text. Each OnGUI pass records what it
// draws, one control a line; a button returns true in the pass where the host queued a click on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin;
		// What the last pass drew, buttons in brackets.
		public static List<string> drawn = new List<string>();
		// The click the host queued: a button's text with white space folded, and its place among
		// the buttons of that text (1 first). Cleared when the button takes it.
		public static string click;
		public static int clickIndex = 1;
		// A value the host queued for the scrollbar.
		public static float? slide;
		static Dictionary<string, int> buttonsSeen = new Dictionary<string, int>();

		public static void BeginPass()
		{
			drawn.Clear();
			buttonsSeen.Clear();
		}

		static string Fold(string text) => string.Join(" ", (text ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

		internal static bool Press(string text)
		{
			string label = Fold(text);
			drawn.Add("[" + label + "]");
			buttonsSeen[label] = buttonsSeen.GetValueOrDefault(label) + 1;
			if (click != label || clickIndex != buttonsSeen[label]) return false;
			click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text, GUIStyle style) => Press(text);

		public static void Box(Rect position, string text, GUIStyle style)
		{
			string label = Fold(text);
			if (label != "") drawn.Add(label);
		}

		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			if (slide != null) value = slide.Value;
			slide = null;
			drawn.Add("slider " + value);
			return value;
		}
	}

	// The host runs one GUI pass a frame, and it is the repaint.
	public enum EventType { Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	// Layout only places controls on the screen, so it does nothing here.
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static GUILayoutOption Width(float width) => null;
		public static GUILayoutOption Height(float height) => null;
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Box(new Rect(), text, style);
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Press(text);
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) => GUI.Press(image.name);
	}

	public class GUILayoutOption { }

	public class GUIStyle
	{
		public Font font;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public bool wordWrap;
		public TextAnchor alignment;
		public RectOffset border;
		public float fixedWidth, fixedHeight;
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUISkin : Object
	{
		public GUIStyle verticalScrollbarThumb = new GUIStyle();
	}

	public class Font : Object { }

	public enum TextAnchor { MiddleLeft = 3, MiddleCenter = 4 }
}
