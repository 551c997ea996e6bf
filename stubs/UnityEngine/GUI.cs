// Part of the stand-in for the Unity engine: immediate-mode GUI (GUI, GUIStyle, GUISkin, GUIUtility, GUILayout) recording what it draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        internal GUIStyle(string name, int fontSize) { this.name = name; this.fontSize = fontSize; }
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle("label", 0), button = new GUIStyle("button", 0) { alignment = TextAnchor.MiddleCenter },
            box = new GUIStyle("box", 0) { alignment = TextAnchor.UpperCenter }, textField = new GUIStyle("textfield", 0), textArea = new GUIStyle("textarea", 0);
        public GUIStyle[] customStyles = new GUIStyle[0];
        internal static readonly GUISkin Default = new GUISkin();

        public GUIStyle FindStyle(string styleName)
        {
            // Only these five built-in styles are searched before the custom ones. Unity's skin
            // also has others, such as toggle, window and the scroll bar styles, which give null
            // here.
            foreach (GUIStyle s in new[] { label, button, box, textField, textArea })
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            foreach (GUIStyle s in customStyles)
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }
        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s = FindStyle(styleName);
            if (s != null) return s;
            Debug.Log("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return new GUIStyle();
        }

        // A GUISkin resource file: one custom style a line, "name|fontSize".
        internal static GUISkin FromText(string text)
        {
            List<GUIStyle> styles = new List<GUIStyle>();
            foreach (string line in text.Split('\n'))
            {
                string[] f = line.Trim().Split('|');
                if (f[0].Length == 0) continue;
                int size;
                styles.Add(new GUIStyle(f[0], f.Length > 1 && int.TryParse(f[1].Trim(), out size) ? size : 0));
            }
            return new GUISkin { customStyles = styles.ToArray() };
        }
    }

    public static class GUI
    {
        static Matrix4x4 mat = Matrix4x4.identity;
        static GUISkin currentSkin;
        static string nextName;
        // Offset of the current group / scroll view, applied before the matrix (Unity's GUIClip).
        internal static Vector2 clipOffset;
        static readonly Stack<Vector2> clips = new Stack<Vector2>();

        public static Matrix4x4 matrix { get { return mat; } set { mat = value; } }
        public static Color color = Color.white;
        public static GUISkin skin { get { return currentSkin ?? GUISkin.Default; } set { currentSkin = value; } }

        internal static void ResetState()
        {
            mat = Matrix4x4.identity; color = Color.white; currentSkin = null; nextName = null;
            clipOffset = Vector2.zero; clips.Clear();
        }

        internal static void PushClip(Vector2 offset) { clips.Push(clipOffset); clipOffset = clipOffset + offset; }
        internal static void PopClip() { if (clips.Count > 0) clipOffset = clips.Pop(); }

        // The rect on screen (top-left origin): bounding box of its corners through the matrix.
        static Rect ToScreen(Rect r)
        {
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (Vector2 c in new[] { new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMin), new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMax) })
            {
                Vector2 p = GUIUtility.GUIToScreenPoint(c);
                x0 = Math.Min(x0, p.x); y0 = Math.Min(y0, p.y); x1 = Math.Max(x1, p.x); y1 = Math.Max(y1, p.y);
            }
            return new Rect(x0, y0, x1 - x0, y1 - y0);
        }

        // Whether a pointer position (screen coordinates, bottom-left origin) falls inside a GUI rect.
        static bool Hit(Rect r, Vector2 screenPos)
        {
            return r.Contains(GUIUtility.ScreenToGUIPoint(new Vector2(screenPos.x, Screen.height - screenPos.y)));
        }

        static Rect Control(string kind, Rect position, string text, Texture tex)
        {
            Rect sr = ToScreen(position);
            EngineHost.AddDraw(kind, sr, text, tex);
            return sr;
        }

        public static void SetNextControlName(string name) { nextName = name; }
        public static void FocusControl(string name) { EngineHost.focusName = name; EngineHost.focusRect = null; }

        public static void Label(Rect position, string text) { Label(position, text, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { nextName = null; Control("Label", position, text, style.normal.background); }
        public static void Box(Rect position, string text, GUIStyle style) { nextName = null; Control("Box", position, text, style.normal.background); }

        public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
        public static bool Button(Rect position, GUIContent content) { return Button(position, content.text, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            nextName = null;
            Control("Button", position, text, style.normal.background);
            // Every button whose rect holds both the press point and the release point returns
            // true, so buttons that overlap all fire on one tap. In Unity the first control to
            // take the press holds it, and only that control fires.
            return EngineHost.mouseUp && Hit(position, EngineHost.mousePos) && Hit(position, EngineHost.downPos);
        }

        public static string TextField(Rect position, string text, GUIStyle style) { return TextControl("TextField", position, text, style); }
        public static string TextArea(Rect position, string text, GUIStyle style) { return TextControl("TextArea", position, text, style); }

        static string TextControl(string kind, Rect position, string text, GUIStyle style)
        {
            string name = nextName;
            nextName = null;
            Rect sr = ToScreen(position);
            if (EngineHost.mouseDown && Hit(position, EngineHost.downPos)) { EngineHost.focusName = name; EngineHost.focusRect = sr; }
            bool focused = EngineHost.focusName != null ? EngineHost.focusName == name : EngineHost.focusRect == sr;
            // Typed text is only added at the end. There is no cursor, deletion or selection as in
            // Unity's text field.
            if (focused && EngineHost.typed.Length > 0) { text += EngineHost.typed; EngineHost.typed = ""; }
            EngineHost.AddDraw(kind, sr, text, style.normal.background);
            return text;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null) { Debug.Log("null texture passed to GUI.DrawTexture"); return; }
            Control("Texture", position, null, image);
        }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            if (image == null) { Debug.Log("null texture passed to GUI.DrawTextureWithTexCoords"); return; }
            EngineHost.AddDraw("Texture", ToScreen(position), null, image, texCoords);
        }

        // No scroll bars are drawn; the position is clamped to the content as Unity's scroll bars do.
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(viewRect.width - position.width, 0));
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(viewRect.height - position.height, 0));
            // Only an offset is pushed. Content outside position is still recorded as drawn, while
            // Unity clips it to the view rect. No mouse wheel moves the position here either.
            PushClip(new Vector2(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y));
            return scrollPosition;
        }
        public static void EndScrollView() { PopClip(); }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Only an offset is pushed. Unity's BeginArea also clips drawing to screenRect and starts
        /// an automatic layout group; neither happens here.
        /// </summary>
        public static void BeginArea(Rect screenRect) { GUI.PushClip(new Vector2(screenRect.x, screenRect.y)); }
        public static void EndArea() { GUI.PopClip(); }
    }

    public static class GUIUtility
    {
        public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
        {
            Vector3 p = GUI.matrix.MultiplyPoint(new Vector3(guiPoint.x + GUI.clipOffset.x, guiPoint.y + GUI.clipOffset.y, 0));
            return new Vector2(p.x, p.y);
        }
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
        {
            Vector3 p = GUI.matrix.inverse.MultiplyPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
            return new Vector2(p.x - GUI.clipOffset.x, p.y - GUI.clipOffset.y);
        }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Matrix4x4 m = GUI.matrix;
            GUI.matrix = Matrix4x4.identity;
            Vector2 p = GUIToScreenPoint(pivotPoint);
            Matrix4x4 rot = Matrix4x4.TRS(new Vector3(p.x, p.y, 0), Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0), Quaternion.identity, Vector3.one);
            GUI.matrix = rot * m;
        }
    }
}
