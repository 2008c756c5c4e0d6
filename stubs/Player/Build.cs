// The player (stubs/Player), standing in for the Unity host: helpers that make the scenes' and prefabs' objects in
// code, as the scene files would load them. Art and sound are placeholder objects named by their field.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static class Build
    {
        public static GameObject Make(string name, GameObject parent, params Type[] components)
        {
            return Make(name, parent, 0, 0, components);
        }

        public static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            ((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static GameObject Off(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static T Get<T>(GameObject go)
        {
            return go.GetComponent<T>();
        }

        /// <summary>An object holding a Text; with a localization id, UITextExtension fills it.</summary>
        public static Text Label(GameObject parent, string name, string text, string locId = null)
        {
            Text t = Get<Text>(Make(name, parent, typeof(Text)));
            t.text = text;
            if (locId != null) t.gameObject.AddComponent<UITextExtension>().localizationID = locId;
            return t;
        }

        /// <summary>The EnglishLabel and ChineseLabel objects that a panel switches by language.</summary>
        public static void Labels(GameObject panel, out GameObject english, out GameObject chinese, string en, string zh)
        {
            english = Label(panel, "EnglishLabel", en).gameObject;
            chinese = Label(panel, "ChineseLabel", zh).gameObject;
        }

        public static GameObject Bind(GameObject go, GameObject target, string method, string arg = "")
        {
            if (go.GetComponent<Button>() == null) go.AddComponent<Button>();
            Click click = go.AddComponent<Click>();
            click.target = target;
            click.method = method;
            click.arg = arg;
            return go;
        }

        public static GameObject Btn(GameObject parent, string name, GameObject target, string method, string arg = "", string text = null, string locId = null)
        {
            GameObject b = Bind(Make(name, parent, typeof(Image)), target, method, arg);
            if (text != null || locId != null) Label(b, "Text", text ?? "", locId);
            return b;
        }

        /// <summary>Gives the object's Animation clips: "Show Hide>EndEvent ...", 0.4 s each.</summary>
        public static GameObject Clips(GameObject go, string spec)
        {
            Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
            foreach (string clip in spec.Split(' '))
            {
                string[] p = clip.Split('>');
                a.AddClip(p[0], 0.4f, p.Length > 1 ? p[1] : null);
            }
            return go;
        }

        /// <summary>A row of five stars in a "Stars" object; the first `shown` active.</summary>
        public static GameObject[] Stars(GameObject parent, int shown, params Type[] scripts)
        {
            GameObject row = Make("Stars", parent);
            return Enumerable.Range(0, 5).Select(i =>
            {
                GameObject star = Make("Star" + (i + 1), row, typeof(Image));
                if (i > 0 && scripts.Length > 0)
                {
                    star.AddComponent(scripts[i - 1]);
                    Clips(star, "Start" + (i + 1) + "Creat Start" + (i + 1) + "Hide>Close_Panel");
                }
                return i < shown ? star : Off(star);
            }).ToArray();
        }

        public static Sprite[] Sprites(params string[] names)
        {
            return names.Select(n => new Sprite(n)).ToArray();
        }

        public static Texture[] Textures(string prefix, int count)
        {
            return Enumerable.Range(0, count).Select(i => (Texture)new Texture2D(8, 8) { name = prefix + i }).ToArray();
        }

        /// <summary>Fills the script's empty Sprite, Texture, Font and AudioClip fields with placeholders named by the field.</summary>
        public static T Art<T>(T script) where T : Component
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(script) != null) continue;
                if (f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite(f.Name));
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
                else if (f.FieldType == typeof(Font)) f.SetValue(script, new Font(f.Name));
                else if (f.FieldType == typeof(Texture)) f.SetValue(script, new Texture2D(8, 8) { name = f.Name });
            }
            return script;
        }
    }
}
