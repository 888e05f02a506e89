// Stand-in for the Unity engine's immediate-mode GUI, which can't be had here: buttons take the
// frame's click, and what is drawn is recorded so that the Player can print the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>A button or label drawn in the last frame, with its screen rect.</summary>
		public record Drawn(string kind, string text, Rect rect);

		public static readonly List<Drawn> drawn = new List<Drawn>();

		public static GUISkin skin = new GUISkin();

		private static Vector3? click;
		private static Vector3 offset;
		private static readonly Stack<Vector3> groups = new Stack<Vector3>();

		internal static void BeginFrame(Vector3? frameClick)
		{
			click = frameClick;
			drawn.Clear();
			groups.Clear();
			offset = Vector3.zero;
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, skin.button);
		}

		public static bool Button(Rect position, Texture2D image)
		{
			return Press(Record("button", "[" + (image == null ? "" : image.name) + "]", position));
		}

		/// <summary>
		/// True for the first button drawn this frame that holds the click, which is then used up. An
		/// empty caption is printed as the style's background.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (text == string.Empty && style.normal.background != null)
				text = "[" + style.normal.background.name + "]";
			return Press(Record("button", text, position));
		}

		public static void Label(Rect position, string text)
		{
			Record("label", text, position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", text, position);
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector3(offset.x + position.x, offset.y + position.y, 0);
		}

		public static void EndGroup()
		{
			offset = groups.Pop();
		}

		private static Rect Record(string kind, string text, Rect position)
		{
			var rect = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			drawn.Add(new Drawn(kind, text, rect));
			return rect;
		}

		private static bool Press(Rect rect)
		{
			if (click == null)
				return false;
			var point = click.Value;
			if (point.x < rect.x || point.y < rect.y || point.x >= rect.x + rect.width || point.y >= rect.y + rect.height)
				return false;
			click = null;
			return true;
		}
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			padding = new RectOffset { top = other.padding.top };
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class RectOffset
	{
		public int top;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public Font font;
	}

	public class Font : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class Material : Object
	{
		public Color color;
	}

	/// <summary>A text on the screen, outside OnGUI (the HUD).</summary>
	public class GUIText : Behaviour
	{
		public string text;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
	}

	public enum TextAnchor
	{
		MiddleLeft,
		MiddleRight
	}
}
