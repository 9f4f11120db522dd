// Stand-in for the engine's renderer side: the immediate-mode GUI, which records what each OnGUI call draws
// and answers this frame's click or typed text; GUIText and GUITexture objects; blank named placeholders for
// textures, clips, styles and skins.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class GUIStyle
	{
		public string name { get; set; }
	}

	public class GUILayoutOption
	{
		internal float height;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Color color;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		/// <summary>Pixels from the bottom-left corner, offset by the object's position as a share of the screen.</summary>
		public Rect pixelInset;

		internal Rect ScreenRect => new Rect(pixelInset.x + transform.position.x * Screen.width, pixelInset.y + transform.position.y * Screen.height, pixelInset.width, pixelInset.height);

		public bool HitTest(Vector2 point) => ScreenRect.Contains(point);
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color backgroundColor;
		public static GUISkin skin;
		internal static List<string> drawn = new List<string>();
		internal static string focused, nextControlName;
		static float offsetX, offsetY;
		static List<Rect> windows = new List<Rect>(), lastWindows = new List<Rect>();
		static int windowDepth;

		internal static void Begin()
		{
			drawn = new List<string>();
			offsetX = offsetY = 0;
			lastWindows = windows;
			windows = new List<Rect>();
		}

		static string Name(Object o) => o ? o.name : "none";

		/// <summary>From the current window's coordinates to the screen's.</summary>
		static Rect Shift(Rect r) => new Rect(r.x + offsetX, r.y + offsetY, r.width, r.height);

		static Rect Draw(string kind, Rect r, string text)
		{
			r = Shift(r);
			drawn.Add(kind + " \"" + text?.Replace("\n", "\\n") + "\" " + r);
			return r;
		}

		/// <summary>The first control drawn over this frame's click takes it; windows drawn in the last frame lie on top.</summary>
		static bool Hit(Rect r)
		{
			if (Input.click is Vector2 p && r.Contains(p) && (windowDepth > 0 || !lastWindows.Exists(w => w.Contains(p))))
			{
				Input.click = null;
				return true;
			}
			return false;
		}

		public static void Label(Rect position, string text) => Draw("label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);
		public static void Box(Rect position, Texture image) => Draw("box", position, Name(image));
		public static void TextArea(Rect position, string text) => Draw("textarea", position, text);
		public static bool Button(Rect position, string text) => Hit(Draw("button", position, text));
		public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
		public static bool Button(Rect position, Texture image) => Hit(Draw("button", position, Name(image)));
		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image);

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => TextField(position, text, maxLength);

		public static string TextField(Rect position, string text, int maxLength)
		{
			Rect r = Shift(position);
			if (Input.typed is (Vector2 p, string typed) && r.Contains(p))
			{
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
				Input.typed = null;
			}
			Draw("textfield", position, text);
			return text;
		}

		/// <summary>A click inside the slider sets the value by its place along the slider.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect r = Shift(position);
			if (Input.click is Vector2 p && Hit(r)) value = leftValue + (p.x - r.x) / r.width * (rightValue - leftValue);
			Draw("slider", position, value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}

		public static void Window(int id, Rect clientRect, WindowFunction func, string text) => Window(clientRect, func, id, text);
		public static void Window(int id, Rect clientRect, WindowFunction func, Texture image) => Window(clientRect, func, id, Name(image));

		static void Window(Rect clientRect, WindowFunction func, int id, string title)
		{
			Rect r = Draw("window", clientRect, title);
			windows.Add(r);
			float x = offsetX, y = offsetY;
			offsetX = r.x;
			offsetY = r.y;
			windowDepth++;
			func(id);
			windowDepth--;
			offsetX = x;
			offsetY = y;
		}

		public static void SetNextControlName(string name) => nextControlName = name;
		public static void FocusControl(string name) => focused = name;
	}

	/// <summary>Stacks its buttons down the area by their Height.</summary>
	public static class GUILayout
	{
		static Rect area;
		static float used;

		public static void BeginArea(Rect screenRect)
		{
			area = screenRect;
			used = 0;
		}

		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static GUILayoutOption Height(float height) => new GUILayoutOption { height = height };

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			float height = options.Length > 0 ? options[0].height : 20;
			used += height;
			return GUI.Button(new Rect(area.x, area.y + used - height, area.width, height), text);
		}
	}
}
