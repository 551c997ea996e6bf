// Part of the stand-in for the Unity engine: host-injected input (pointer, buttons, axes, keys, typing) and the OnGUI draw list.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public class DrawItem
        {
            public string Kind;     // Label, Button, Box, TextField, TextArea, Texture
            public Rect Rect;       // screen coordinates after GUI.matrix, top-left origin
            public string Text;
            public string Texture;  // texture name
            public Rect? TexCoords; // the part of the texture drawn, in UV, for DrawTextureWithTexCoords
        }

        // Injected between frames.
        static bool ptrHeld, ptrPressed, ptrReleased;
        static Vector2 ptrPos, pressPos;
        static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsPressed = new HashSet<string>(), buttonsReleased = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static string typed = "";

        // This frame's state, read by Input and GUI.
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static Vector2 mousePos, downPos;
        internal static Touch[] frameTouches = new Touch[0];
        internal static HashSet<string> frameButtons = new HashSet<string>(), frameButtonsDown = new HashSet<string>(), frameButtonsUp = new HashSet<string>();
        static Vector2 lastTouchPos;

        // GUI keyboard focus: by control name if it has one, else by its screen rect.
        internal static string focusName;
        internal static Rect? focusRect;

        static List<DrawItem> draws = new List<DrawItem>(), building = new List<DrawItem>();
        public static List<DrawItem> Draws { get { return draws; } }

        public static void PointerDown(float x, float y)
        {
            if (!ptrHeld) { ptrPressed = true; pressPos = new Vector2(x, y); }
            ptrHeld = true;
            ptrPos = new Vector2(x, y);
        }
        public static void PointerUp() { if (ptrHeld) ptrReleased = true; ptrHeld = false; }

        public static void SetButton(string name, bool down)
        {
            if (down && buttonsHeld.Add(name)) buttonsPressed.Add(name);
            if (!down && buttonsHeld.Remove(name)) buttonsReleased.Add(name);
        }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetKey(KeyCode key, bool down) { if (down) keysHeld.Add(key); else keysHeld.Remove(key); }
        public static void TypeText(string text) { typed += text; }

        // A tap is a one-finger touch and mouse button 0 at once; a press and release between two frames give both edges in one frame.
        internal static void InputBeginFrame()
        {
            mouseDown = ptrPressed; mouseUp = ptrReleased; mouseHeld = ptrHeld;
            if (ptrPressed) downPos = pressPos;
            mousePos = ptrPos;
            ptrPressed = ptrReleased = false;
            if (mouseDown || mouseHeld || mouseUp)
            {
                TouchPhase ph = mouseUp ? TouchPhase.Ended : mouseDown ? TouchPhase.Began : (ptrPos.x != lastTouchPos.x || ptrPos.y != lastTouchPos.y) ? TouchPhase.Moved : TouchPhase.Stationary;
                frameTouches = new Touch[] { new Touch { fingerId = 0, position = ptrPos, phase = ph } };
            }
            else frameTouches = new Touch[0];
            lastTouchPos = ptrPos;
            frameButtons = new HashSet<string>(buttonsHeld);
            frameButtonsDown = new HashSet<string>(buttonsPressed); buttonsPressed.Clear();
            frameButtonsUp = new HashSet<string>(buttonsReleased); buttonsReleased.Clear();
        }

        // Text typed while no field had focus is lost; the finished frame's draw list is published.
        internal static void InputEndFrame()
        {
            typed = "";
            draws = building;
        }

        internal static void GuiBeginFrame()
        {
            building = new List<DrawItem>();
            GUI.ResetState();
        }

        internal static void AddDraw(string kind, Rect screenRect, string text, Texture tex, Rect? texCoords = null)
        {
            building.Add(new DrawItem { Kind = kind, Rect = screenRect, Text = text, Texture = tex == null ? null : tex.name, TexCoords = texCoords });
        }

        internal static void InputReset()
        {
            ptrHeld = ptrPressed = ptrReleased = mouseHeld = mouseDown = mouseUp = false;
            ptrPos = pressPos = mousePos = downPos = lastTouchPos = Vector2.zero;
            buttonsHeld.Clear(); buttonsPressed.Clear(); buttonsReleased.Clear(); axes.Clear(); keysHeld.Clear();
            frameButtons.Clear(); frameButtonsDown.Clear(); frameButtonsUp.Clear();
            frameTouches = new Touch[0];
            typed = ""; focusName = null; focusRect = null;
            draws = new List<DrawItem>(); building = new List<DrawItem>();
            GUI.ResetState();
        }
    }
}
