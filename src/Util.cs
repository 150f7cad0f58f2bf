/*
 * Static helpers for the game's scripts: a lazy lookup of a named scene object and its component,
 * number conversion from loosely typed values, JSON to and from Hashtable and ArrayList trees
 * through MiniJSON, null-checked delegate calls, a scene-wide message and prefab loading from
 * Resources. Parse and the To* converters fit together: Parse leaves whole numbers as int, or as
 * long when they do not fit, and fractions as double, and ToInt, ToLong and ToFloat read any of
 * these back through ToDecimal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public static class Util
{
    /// <summary>
    /// Finds an object by name on first use and keeps it and its component.
    /// </summary>
    public class GameObjectAccessor<T> where T : Component
    {
        private string _name;
        private GameObject _obj;
        private T _mono;

        public GameObjectAccessor(string name)
        {
            _name = name;
        }

        public GameObject obj
        {
            get
            {
                // Unity's overloaded == treats a destroyed object as null, so after the object is
                // destroyed the next access searches again; GameObject.Find sees only active
                // objects, and a miss is retried on every access.
                if (_obj == null) _obj = GameObject.Find(_name);
                return _obj;
            }
        }

        public T mono
        {
            get
            {
                // If the object lacks a T, GetComponent is called again on every access.
                if (_mono == null && obj != null) _mono = obj.GetComponent<T>();
                return _mono;
            }
        }
    }

    public static class Math
    {
        // 0 at t = 0 and t = 1, 1 at t = 0.5.
        public static float Parabola(float t)
        {
            // Example: t = 0.25 gives 4 * 0.25 * 0.75 = 0.75.
            return 4f * t * (1f - t);
        }
    }

    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static int ToInt(object obj)
    {
        // The cast truncates toward zero (2.7 gives 2, -2.7 gives -2), and a value outside the int
        // range, such as "3000000000", throws OverflowException and gives 0 instead of wrapping.
        try { return (int)ToDecimal(obj); } catch (OverflowException) { return 0; }
    }

    public static long ToLong(object obj)
    {
        try { return (long)ToDecimal(obj); } catch (OverflowException) { return 0; }
    }

    public static float ToFloat(object obj)
    {
        // No catch is needed here, because every decimal value lies within the range of float.
        return (float)ToDecimal(obj);
    }

    // Strings are read invariant; boxed numbers and enums convert; null or bad text gives 0.
    private static decimal ToDecimal(object obj)
    {
        if (obj == null) return 0;
        if (obj is string)
        {
            decimal d;
            // NumberStyles.Float accepts surrounding spaces, a sign, a decimal point and an
            // exponent, but no thousands separator: "1e3" gives 1000, while "1,000" gives 0.
            return decimal.TryParse((string)obj, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
        try
        {
            // An enum goes through its Int64 value, and a bool gives 1 or 0. A type that does not
            // convert, or a double that is NaN or too large for decimal, throws and lands in the
            // catch below.
            return Convert.ToDecimal(obj is Enum ? Convert.ToInt64(obj) : obj, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    // max is exclusive.
    public static int Rand(int min, int max)
    {
        // Example: Rand(0, 3) gives 0, 1 or 2. When min equals max, Unity returns min.
        return UnityEngine.Random.Range(min, max);
    }

    public static string Stringify(object obj)
    {
        return Json.Serialize(obj);
    }

    /// <summary>
    /// JSON text to Hashtable (objects), ArrayList (arrays) and int for whole numbers that fit.
    /// </summary>
    public static object Parse(string text)
    {
        return to_collections(Json.Deserialize(text));
    }

    private static object to_collections(object value)
    {
        if (value is Dictionary<string, object>)
        {
            Hashtable table = new Hashtable();
            foreach (var pair in (Dictionary<string, object>)value) table[pair.Key] = to_collections(pair.Value);
            return table;
        }
        if (value is List<object>)
        {
            ArrayList list = new ArrayList();
            foreach (object item in (List<object>)value) list.Add(to_collections(item));
            return list;
        }
        // Example: 5 becomes int 5, 3000000000 stays long, and 1.5 stays double.
        if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
        return value;
    }

    public static void CallAction(Action action)
    {
        if (action != null) action();
    }

    public static void CallActionWithParam<T>(Action<T> action, T param)
    {
        if (action != null) action(param);
    }

    /// <summary>
    /// Sends the message to every active root object and all of its children.
    /// </summary>
    public static void SendBroadcastMessage(string name)
    {
        // Only parentless transforms start a broadcast, because a broadcast from a root already
        // reaches its children; this way no object gets the message twice. DontRequireReceiver
        // stops objects that lack the method from causing an error.
        foreach (Transform t in GameObject.FindObjectsOfType<Transform>())
        {
            if (t.parent == null) t.gameObject.BroadcastMessage(name, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static GameObject InstantiateGameObject(string path)
    {
        // A path with no asset makes Resources.Load return null, and Instantiate then throws. An
        // asset that is not a GameObject fails the cast.
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
    }

    public static T CreateObject<T>(string path) where T : Component
    {
        // If the prefab has no T, the call returns null, but the new instance stays in the scene.
        return InstantiateGameObject(path).GetComponent<T>();
    }

    public static float ConvertKMHToMS(float kmh)
    {
        // Example: 36 km/h gives 10 m/s.
        return kmh / 3.6f;
    }

    public static long UnixTime()
    {
        return TimeManager.unixTime;
    }
}
