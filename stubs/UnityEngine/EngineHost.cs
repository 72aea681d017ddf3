// Stand-in for the Unity player loop, driven by the host (example and tests): reset, prefabs, frame steps, keys, quit.
namespace UnityEngine
{
    public static class EngineHost
    {
        // Clears the scene (no messages), prefabs, coroutines, keys and time; reloads PlayerPrefs from the new path.
        public static void Reset(string persistentDataPath, string streamingAssetsPath)
        {
            Scene.Reset();
            Input.Reset();
            Time.Reset();
            Application.persistentDataPath = persistentDataPath;
            Application.streamingAssetsPath = streamingAssetsPath;
            Application.quitCalled = false;
            LightmapSettings.lightmaps = new LightmapData[0];
            PlayerPrefs.Load();
            Random.InitState(0);
        }

        // A prefab asset: it and anything put under it never get messages; Instantiate of it makes live scene objects.
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name) { assetFlag = true };
            Scene.objects.Remove(go);
            return go;
        }

        public static void RegisterPrefab(string path, Object prefab) { Scene.prefabs[path] = prefab; }

        // One frame: Start of new scripts, FixedUpdate, Update, Invoke and coroutines, animation, LateUpdate,
        // end-of-frame coroutines, then pending destroys.
        public static void Step(float deltaTime = 0.02f)
        {
            Scene.ProcessDestroys();
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            Scene.RunStarts();
            Time.inFixedUpdate = true;
            Scene.Broadcast("FixedUpdate");
            Time.inFixedUpdate = false;
            Scene.Broadcast("Update");
            Coroutines.RunInvokes();
            Coroutines.Run(false);
            Scene.Tick(Time.deltaTime);
            Scene.Broadcast("LateUpdate");
            Coroutines.Run(true);
            Scene.ProcessDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (double t = 0; t < seconds - 1e-6; t += deltaTime) Step(deltaTime);
        }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        public static void Seed(int seed) { Random.InitState(seed); }

        public static void ApplicationQuit()
        {
            foreach (var b in Scene.behaviours.ToArray())
                if (b.IsAlive && b.gameObject.activeInHierarchy) Scene.Send(b, "OnApplicationQuit");
        }

        public static bool QuitCalled { get { return Application.quitCalled; } }
    }
}
