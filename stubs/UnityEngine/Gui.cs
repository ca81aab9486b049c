// Stands in for the Unity engine: immediate-mode GUI, events and input. Controls react to the
// event of the pass in which they are called, and record themselves on the Repaint pass.
using System;

namespace UnityEngine {

	public enum EventType { MouseDown, KeyDown, Repaint }

	public enum KeyCode { None, Return }

	public class Event {
		public static Event current;
		public EventType type;
		public Vector2 mousePosition;
		public char character;
	}

	public class GUIContent {
		public string text, tooltip;
		public GUIContent(string text, string tooltip){ this.text = text; this.tooltip = tooltip; }
	}

	/// <summary>A control or image drawn on the last Repaint pass, as the example's show lists it.</summary>
	public class DrawnControl {
		public string text, tooltip, image;
		public Rect rect;
	}

	public static class GUI {
		public static GUISkin skin;
		public static bool enabled = true;
		public static string tooltip = "";
		internal static string nextControlName, focusedControl;

		/// <summary>Records the control and takes its tooltip when the mouse is over it; true on a click inside it.</summary>
		static bool Hit(Rect rect, string text, string tip){
			if(Event.current.type == EventType.Repaint) Engine.controls.Add(new DrawnControl { text = text, tooltip = tip, rect = rect });
			bool over = rect.Contains(Event.current.mousePosition);
			if(over && !string.IsNullOrEmpty(tip)) tooltip = tip;
			return over && enabled && Event.current.type == EventType.MouseDown;
		}

		public static bool Button(Rect position, GUIContent content){ return Hit(position, content.text, content.tooltip); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style){ return Hit(position, content.text, content.tooltip); }
		public static bool Button(Rect position, string text, GUIStyle style){ return Hit(position, text, null); }

		public static void Label(Rect position, string text){ Label(position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style){
			if(Event.current.type == EventType.Repaint) Engine.controls.Add(new DrawnControl { text = text, rect = position });
		}

		public static void DrawTexture(Rect position, Texture image){
			if(image == null) throw new ArgumentNullException("image");
			if(Event.current.type == EventType.Repaint) Engine.controls.Add(new DrawnControl { image = image.name, rect = position });
		}

		/// <summary>Returns the flipped value on a click inside it, else the value.</summary>
		public static bool Toggle(Rect position, bool value, string text){
			return Hit(position, text, null) ? !value : value;
		}

		/// <summary>Returns the clicked cell, else the selection passed in.</summary>
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style){
			int rows = (texts.Length + xCount - 1) / xCount;
			float w = position.width / xCount, h = position.height / rows;
			for(int i = 0; i < texts.Length; i++){
				if(Hit(new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h), texts[i], null)) selected = i;
			}
			return selected;
		}

		public static void SetNextControlName(string name){ nextControlName = name; }
		public static void FocusControl(string name){ focusedControl = name; }

		/// <summary>The focused field takes typed characters up to maxLength.</summary>
		public static string TextField(Rect position, string text, int maxLength){
			string name = nextControlName;
			nextControlName = null;
			Hit(position, text, null);
			Event e = Event.current;
			if(name != null && name == focusedControl && e.type == EventType.KeyDown && !char.IsControl(e.character) && text.Length < maxLength){
				text += e.character;
			}
			return text;
		}
	}

	public static class Input {
		/// <summary>Counted in pixels from the bottom left.</summary>
		public static Vector3 mousePosition { get { return new Vector3(Engine.mouse.x, Screen.height - Engine.mouse.y, 0); } }
		/// <summary>True in the frame the key is pressed.</summary>
		public static bool GetKeyDown(KeyCode key){ return Engine.keysDown.Contains(key); }
		public static float GetAxis(string axisName){
			float v;
			return Engine.axes.TryGetValue(axisName, out v) ? v : 0;
		}
	}
}
