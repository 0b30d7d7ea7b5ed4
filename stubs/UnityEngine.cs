// Stand-in for the Unity engine (UnityEngine): only the members that the scripts call, and the
// engine's own frame loop (EngineLoop). No rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;

    public static Object FindObjectOfType(Type type)
    {
        // Components of inactive objects and disabled components are searched too in this stub,
        // unlike Unity, whose FindObjectOfType skips inactive objects.
        return GameObject.scene.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }
}

public class GameObject : Object {
    // The objects of the loaded scene.
    public static List<GameObject> scene = new List<GameObject>();
    public List<Component> components = new List<Component>();
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
    }

    public void SetActive(bool value) { activeSelf = value; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
}

public class Component : Object {
    public GameObject gameObject;

    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {

    // Runs the coroutine to its first yield; the loop resumes it once a frame after that.
    public void StartCoroutine(string methodName)
    {
        IEnumerator routine = (IEnumerator)Call(methodName);
        if (routine.MoveNext())
            EngineLoop.coroutines.Add(routine);
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        EngineLoop.invokes.Add(new EngineLoop.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
    }

    internal object Call(string methodName)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return method == null ? null : method.Invoke(this, null);
    }
}

// The engine's loop: RunFrame runs one frame of 1/60 s, UnloadScene drops the scene's objects.
public static class EngineLoop {
    internal class Invoke { public MonoBehaviour target; public string method; public float due, rate; }

    internal static List<IEnumerator> coroutines = new List<IEnumerator>();
    internal static List<Invoke> invokes = new List<Invoke>();
    static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    public static void RunFrame()
    {
        Time.deltaTime = Time.timeScale / 60f;
        Time.time += Time.deltaTime;
        IEnumerator[] waiting = coroutines.ToArray();
        // Start and Update also run on scripts of inactive objects and on disabled scripts in this
        // stub, unlike Unity, which calls neither there.
        List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour behaviour in behaviours)
            if (started.Add(behaviour))
                behaviour.Call("Start");
        foreach (MonoBehaviour behaviour in behaviours)
            behaviour.Call("Update");
        foreach (Invoke invoke in invokes.ToArray())
            for (; invoke.due <= Time.time; invoke.due += invoke.rate)
                invoke.target.Call(invoke.method);
        foreach (IEnumerator routine in waiting)
            if (!routine.MoveNext())
                coroutines.Remove(routine);
    }

    public static void UnloadScene()
    {
        GameObject.scene.Clear();
        coroutines.Clear();
        invokes.Clear();
        started.Clear();
    }
}

public class Camera : Behaviour {
    /// <summary>
    /// Any Camera component counts here, and the first one in the scene wins, unlike Unity, whose
    /// Camera.main needs an enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
}

public class AudioClip : Object {
    public float length;
}

public class AudioSource : Behaviour {
    public AudioClip clip;
    float playsUntil;

    public bool isPlaying { get { return Time.time < playsUntil; } }

    public void Play()
    {
        playsUntil = Time.time + clip.length;
        Debug.Log("AudioSource plays " + clip.name);
    }
}

// In memory; kept across a scene reload.
public static class PlayerPrefs {
    static Dictionary<string, object> prefs = new Dictionary<string, object>();

    public static bool HasKey(string key) { return prefs.ContainsKey(key); }
    public static void DeleteAll() { prefs.Clear(); }
    public static void SetFloat(string key, float value) { prefs[key] = value; }
    public static void SetInt(string key, int value) { prefs[key] = value; }
    public static void SetString(string key, string value) { prefs[key] = value; }
    public static float GetFloat(string key) { return Get(key, 0f); }
    public static int GetInt(string key) { return Get(key, 0); }
    public static string GetString(string key) { return Get(key, ""); }

    static T Get<T>(string key, T otherwise)
    {
        return prefs.TryGetValue(key, out object value) && value is T found ? found : otherwise;
    }
}

public static class Mathf {
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
}

public static class Random {
    static System.Random random = new System.Random();

    public static int Range(int min, int max) { return random.Next(min, max); }
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
}

public static class Time {
    public static float timeScale = 1f, fixedDeltaTime = 0.02f, deltaTime, time;
}

public static class Handheld {
    public static void Vibrate() { Console.WriteLine("Handheld vibrates"); }
}

public static class Application {
    public static void OpenURL(string url) { Console.WriteLine("Application opens " + url); }
}

// new WWW(url) makes a real HTTP GET and waits for the answer.
public class WWW {
    static HttpClient client = new HttpClient();
    public string text, error;

    public WWW(string url)
    {
        try {
            HttpResponseMessage response = client.GetAsync(url).Result;
            text = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
                error = (int)response.StatusCode + " " + response.ReasonPhrase;
        }
        catch (Exception e) {
            error = e.GetBaseException().Message;
        }
    }

    public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
}
