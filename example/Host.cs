using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The typed commands: the player's screen and fingers. Each command runs at least one frame.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Where a release that no UI takes goes, set by the scene (the picture's PieceSelect).
        /// </summary>
        public static Action FallThrough;

        // A finger moves at most this many screen pixels a frame.
        const float DragStepPixels = 20f;

        // A touch that moves this many screen pixels from its press is a drag, not a click (NGUI's touch threshold).
        const float ClickThresholdPixels = 40f;

        /// <summary>
        /// Runs one command; false on quit.
        /// </summary>
        public static bool Run(string command)
        {
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f).ToArray();
            switch (words[0])
            {
                case "show":
                    Show();
                    Engine.Frame();
                    break;
                case "click":
                    Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                    break;
                case "tap":
                    Drag(numbers.Take(2).ToArray());
                    break;
                case "drag":
                    Drag(numbers);
                    break;
                case "scroll":
                    Input.Scroll(numbers[0]);
                    Engine.Frame();
                    break;
                case "key":
                    if (words[1] == "escape") Input.Key(KeyCode.Escape);
                    Engine.Frame();
                    break;
                case "wait":
                    Engine.Run(Math.Max(numbers[0], Engine.FrameTime));
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>
        /// The NGUI click on the n-th active object of that name.
        /// </summary>
        public static void Click(string name, int n = 1)
        {
            var target = Engine.Objects.Where(go => go.name == name && go.activeInHierarchy).Skip(n - 1).FirstOrDefault();
            if (target == null) Console.WriteLine("no active object " + name);
            else target.SendMessage("OnClick");
            Engine.Frame();
        }

        /// <summary>
        /// Press at the first world point, move through the others, release at the last; the
        /// finger's screen positions are fixed when it goes down. Only a click reaches FallThrough.
        /// </summary>
        public static void Drag(params float[] xy)
        {
            var points = Enumerable.Range(0, xy.Length / 2).Select(i => Camera.main.WorldToScreenPoint(new Vector3(xy[2 * i], xy[2 * i + 1]))).ToList();
            Input.Press(points[0]);
            Engine.Frame();
            for (int i = 1; i < points.Count; i++)
            {
                int steps = Math.Max(1, (int)Math.Ceiling((points[i] - points[i - 1]).magnitude / DragStepPixels));
                for (int s = 1; s <= steps; s++)
                {
                    Input.Move(Vector3.Lerp(points[i - 1], points[i], (float)s / steps));
                    Engine.Frame();
                }
            }
            Input.Release(points[points.Count - 1]);
            if (points.All(p => (p - points[0]).magnitude < ClickThresholdPixels)) FallThrough?.Invoke();
            Engine.Frame();
        }

        /// <summary>
        /// Each active object with something to see: labels, sprites, textures, text meshes, sprite
        /// renderers and buttons, with its world position.
        /// </summary>
        public static void Show()
        {
            foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy).ToList())
            {
                var parts = go.GetComponentsForShow();
                if (parts.Length == 0) continue;
                var p = go.transform.position;
                Console.WriteLine($"{go.name} {string.Join(" ", parts)} at ({p.x:0.###}, {p.y:0.###})");
            }
        }

        static string[] GetComponentsForShow(this GameObject go)
        {
            var label = go.GetComponent<UILabel>();
            var sprite = go.GetComponent<UISprite>();
            var texture = go.GetComponent<UITexture>();
            var mesh = go.GetComponent<TextMesh>();
            var renderer = go.GetComponent<SpriteRenderer>();
            return new[]
            {
                label != null && label.enabled ? $"label \"{label.text}\" {label.color}" : null,
                sprite != null && sprite.enabled ? $"sprite {sprite.spriteName} {sprite.color}" : null,
                texture != null && texture.enabled ? $"texture {texture.mainTexture?.name} {texture.width}x{texture.height}" : null,
                mesh != null ? $"text \"{mesh.text}\" {mesh.color}" : null,
                renderer != null && renderer.enabled ? $"renderer {renderer.sprite?.name} {renderer.color}{(renderer.material.IsKeywordEnabled("BLANK") ? " covered" : "")}" : null,
                go.GetComponent<UIButton>() != null ? "button" : null,
            }.Where(s => s != null).ToArray();
        }
    }
}
