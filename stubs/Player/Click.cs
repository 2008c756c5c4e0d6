// The player (stubs/Player), standing in for the Unity host: a Button's onClick binding as the scene file holds it
// (target object, method, argument). `tap` fires it; `send` calls the same way.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public class Click : MonoBehaviour
    {
        public GameObject target;
        public string method;
        public string arg;

        public void Fire()
        {
            Send(target, method, arg);
        }

        /// <summary>
        /// "Component.Method" calls that script's method alone, as an onClick binding names it; a GameObject's own
        /// method (SetActive) is called on the object; else SendMessage. The argument is a string, converted to the
        /// parameter's type.
        /// </summary>
        public static void Send(GameObject go, string method, string arg)
        {
            int dot = method.IndexOf('.');
            if (dot > 0)
            {
                Component script = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == method.Substring(0, dot));
                MethodInfo m = script == null ? null : script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method.Substring(dot + 1) && x.GetParameters().Length <= 1);
                if (m == null)
                {
                    Debug.LogError("No method " + method + " on " + go.name);
                    return;
                }
                ParameterInfo[] ps = m.GetParameters();
                object value = ps.Length == 0 || arg == null || ps[0].ParameterType == typeof(string) ? arg
                    : Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture);
                try
                {
                    m.Invoke(script, ps.Length == 0 ? null : new[] { value });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError("Exception: " + e.InnerException);
                }
                return;
            }
            MethodInfo own = typeof(GameObject).GetMethod(method, new[] { typeof(bool) });
            if (own != null && !string.IsNullOrEmpty(arg)) own.Invoke(go, new object[] { bool.Parse(arg) });
            else if (string.IsNullOrEmpty(arg)) go.SendMessage(method);
            else go.SendMessage(method, arg);
        }
    }
}
