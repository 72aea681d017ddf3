/*
 * Keeps a local folder of config files in step with a server list of file hashes, tracks an editor
 * state with enter and leave events, and fetches a per-version gift config. CheckUpdate downloads
 * md5.json and deletes local files the server no longer lists. It then compares the server hashes
 * with the local md5.json table and downloads each file whose hash differs. The local table is
 * rewritten after each deletion pass and after each successful download. Both downloaders build
 * their server address only when the same PlayerPrefs flag is 1. Results go back through
 * callbacks, with messages collected in a static string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using UnityEngine;
namespace GiftTools
{
    /// <summary>
    /// Single shared instance, created on first access through Instance.
    /// </summary>
    public class ConfigUpdateMgr
    {
        private static ConfigUpdateMgr s_instance;
        public static ConfigUpdateMgr Instance
        {
            get
            {
                if(s_instance == null)
                {
                    s_instance = new ConfigUpdateMgr();
                }
                return s_instance;
            }
        }
        
        /// <summary>
        /// Ends in a slash, so file names are appended by plain concatenation.
        /// </summary>
        static string LocalConfigsPath { get { return Application.persistentDataPath + "/Configs/"; } }
        /// <summary>
        /// Static and appended to during a check, so it holds every message from the most recent
        /// CheckUpdate, which resets it at the start.
        /// </summary>
        public static string Message { get; protected set; }
        public static readonly string Key_Local = "Key_Local";
        /// <summary>
        /// Only a stored flag of exactly 1 gives a server folder; any other value gives an empty
        /// prefix.
        /// </summary>
        static string url
        {
            get
            {
                var val = PlayerPrefs.GetInt(Key_Local, 0);
                if(val == 1)
                    return PlayerPrefs.GetString(FileDownloadMgr.Key_ServerRoot, "ftp://203.0.113.10/") + "GiftTool/";
                return string.Empty;
            }
        }
        /// <summary>
        /// Calls OnFinish(true) when nothing needs updating and OnFinish(false) when the hash list
        /// times out or fails. Otherwise the call is passed on to DownLoadFiles, which reports once
        /// every file download has returned.
        /// </summary>
        public void CheckUpdate(Action<bool> OnFinish)
        {
            Message = string.Empty;
            EditorState.Instance.ChangeState(State.Loadding);
            FileDownloadMgr.Download(
                url + "md5.json",
                (res, www) =>
                {
                    switch (res)
                    {
                        case DownloadResult.Success:
                            var hashtable = (Hashtable)MiniJSON.jsonDecode(www.text);
                            //解析Json，找出需要更新的文件
                            DeleteInvalidFiles(hashtable);
                            var files = GetNewFiles(hashtable);
                            if (files == null || files.Count == 0)
                            {
                                Message += "未检测到更新文件";
                                OnFinish(true);
                            }
                            else
                                DownLoadFiles(files, OnFinish);
                            break;
                        case DownloadResult.TimeOut:
                            Message += "检测超时";
                            OnFinish(false);
                            break;
                        case DownloadResult.Error:
                            Message += www.error;
                            OnFinish(false);
                            break;
                    }
                },
                10f
            );
        }

        /// <summary>
        /// Returns the file names recorded in the local md5.json; Hashtable order is not defined,
        /// so the list order is not either.
        /// </summary>
        public List<string> GetVersionList()
        {
            var local = GetLocalMD5s();
            List<string> list = new List<string>();
            foreach (var key in local.Keys)
            {
                list.Add((string)key);
            }
            return list;
        }
        /// <summary>
        /// For example, server {a.json: X, b.json: Y} against local {a.json: X} yields only b.json
        /// with hash Y. Names that resolve outside the config folder are left out.
        /// </summary>
        Dictionary<string, string> GetNewFiles(Hashtable json)
        {
            var local = GetLocalMD5s();
            var files = new Dictionary<string, string>();
            foreach (var key in json.Keys)
            {
                string file = (string)key;
                string md5 = (string)json[key];
                if (ResolveConfigPath(file) == null)
                    continue;
                // A Hashtable returns null for a missing key and Equals(null) is false, so files
                // absent from the local table are always downloaded.
                if (md5.Equals(local[file]))
                    continue;
                files[file] = md5;
            }
            return files;
        }
        /// <summary>
        /// Removes every local entry the server no longer lists, deletes its file when the path
        /// resolves, and saves the pruned table once at the end.
        /// </summary>
        void DeleteInvalidFiles(Hashtable serverJson)
        {
            var localJson = GetLocalMD5s();
            var invalidFiles = GetInvalidFileList(serverJson, localJson);
            if (invalidFiles == null || invalidFiles.Count == 0)
                return;
            foreach (var file in invalidFiles)
            {
                // The entry leaves the table even when its path cannot be resolved and no file is
                // deleted.
                localJson.Remove(file);
                var path = ResolveConfigPath(file);
                if (path == null)
                    continue;
                File.Delete(path);
                Debugger.Log("删除无效文件: " + file);
            }
            SaveToFile(LocalConfigsPath + "md5.json", MiniJsonExtensions.toJson(localJson));
        }
        /// <summary>
        /// Returns null when the local table is empty; otherwise returns a list, which may be
        /// empty, of the local names missing from the server table.
        /// </summary>
        List<string> GetInvalidFileList(Hashtable serverJson, Hashtable localJson)
        {
            if (localJson == null || localJson.Count == 0)
                return null;
            var result = new List<string>();
            foreach (var key in localJson.Keys)
            {
                if (!serverJson.ContainsKey(key))
                {
                    result.Add((string)key);
                }
            }
            return result;
        }
        //下载文件
        void DownLoadFiles(Dictionary<string, string> files, Action<bool> OnFinish)
        {
            // Serves as the pending set: each callback removes its own file, and the callback that
            // empties it reports the result.
            var downFiles = new List<string>(files.Keys);
            var fileMd5table = GetLocalMD5s();
            // Shared by all the callbacks through the closure, so one failure makes the final
            // report false.
            var error = false;
            foreach (var kv in files)
            {
                var file = kv.Key;
                var md5 = kv.Value;
                FileDownloadMgr.Download(
                    url + file,
                    (res, www) =>
                    {
                        // Removed before the switch so that every outcome, success or not, counts
                        // toward completion.
                        downFiles.Remove(file);
                        switch (res)
                        {
                            case DownloadResult.Success:
                                SaveToFile(LocalConfigsPath + file, www.text);
                                fileMd5table[file] = md5;
                                // Rewritten after each success, so files that arrived are kept
                                // with their hashes even if a later download fails.
                                SaveToFile(LocalConfigsPath + "md5.json", MiniJsonExtensions.toJson(fileMd5table));
                                Message += file + " 下载成功\n";
                                break;
                            case DownloadResult.Error:
                                Message += string.Format("下载文件《{0}》失败!错误信息：{1} \n", file, www.error);
                                if (!error)
                                    error = true;
                                break;
                            case DownloadResult.TimeOut:
                                if (!error)
                                    error = true;
                                Message += string.Format("下载文件《{0}》超时 \n", file);
                                break;
                        }
                        // With three files, the third callback to arrive sees zero pending and
                        // calls OnFinish(!error) once.
                        if (downFiles.Count == 0)
                        {
                            OnFinish(!error);
                        }
                    },
                    5f
                );
            }
        }

        /// <summary>
        /// Returns an empty table when md5.json is missing, empty, or does not decode to a
        /// Hashtable.
        /// </summary>
        Hashtable GetLocalMD5s()
        {
            var file = new FileInfo(LocalConfigsPath + "md5.json");
            if (!file.Exists)
                return new Hashtable();
            var json = File.ReadAllText(file.FullName);
            if (string.IsNullOrEmpty(json))
                return new Hashtable();
            var hashtable = (Hashtable)MiniJSON.jsonDecode(json);
            if (hashtable == null) hashtable = new Hashtable();
            return hashtable;
        }
        /// <summary>
        /// Returns the full path only if it stays under the config folder. For example, "a/b.json"
        /// resolves inside it, while "../x.json" resolves to the parent and gives null; an empty
        /// name also gives null.
        /// </summary>
        private static string ResolveConfigPath(string file)
        {
            if (string.IsNullOrEmpty(file))
                return null;
            var basePath = Path.GetFullPath(LocalConfigsPath);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, file));
            return fullPath.StartsWith(basePath, StringComparison.Ordinal) ? fullPath : null;
        }
        /// <summary>
        /// Creates the target's folder first, so nested names like "sub/x.json" can be written.
        /// </summary>
        static void SaveToFile(string path, string text)
        {
            var dir = Path.GetDirectoryName(path);
            var d = new DirectoryInfo(dir);
            if (!d.Exists)
                d.Create();

            File.WriteAllText(path, text);
        }
    }

    /// <summary>
    /// Shared state holder that runs the leave handlers registered for the old state and the enter
    /// handlers for the new one. It starts at the State enum's default value.
    /// </summary>
    public class EditorState
    {
        private static EditorState s_instance;
        private State mstate;
        public EventDictionary<State> eventsIn = EventDictionary<State>.Create();
        public EventDictionary<State> eventsOut = EventDictionary<State>.Create();

        public static EditorState Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new EditorState();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Does nothing when the state is unchanged. Otherwise the leave handlers run while the old
        /// value is still current, and the enter handlers run after the switch.
        /// </summary>
        public void ChangeState(State state)
        {
            if (this.mstate != state)
            {
                Debugger.Log(string.Format("change state from {0} to {1}!", this.mstate, state));
                this.OnOut(this.mstate);
                this.mstate = state;
                this.OnIn(state);
            }
        }

        private void OnOut(State state)
        {
            this.eventsOut.Execute(state);
        }

        private void OnIn(State state)
        {
            this.eventsIn.Execute(state);
        }
    }
    
    /// <summary>
    /// Starts one download in its constructor and reports a numeric result code with the text.
    /// </summary>
    public class GiftDownloader
    {
        static string serverUrl
        {
            get
            {
                // Reads the same "Key_Local" flag as ConfigUpdateMgr.url, using the literal string
                // instead of the constant.
                var flag = PlayerPrefs.GetInt("Key_Local", 0);
                if (flag == 1)
                    return PlayerPrefs.GetString(FileDownloadMgr.Key_ServerRoot, "ftp://203.0.113.10/") + "Huluwa/";
                return string.Empty;
            }
        }
        /// <summary>
        /// Requests &lt;server&gt;/&lt;version&gt;/Dynamic/giftConfig.json. Code 0 carries the
        /// downloaded text, 1 means the error text contains "550", and 2 means any other error or a
        /// timeout; codes 1 and 2 pass an empty string.
        /// </summary>
        public GiftDownloader(string version, Action<int, string> onResult)
        {
            var url = serverUrl + version + "/Dynamic/giftConfig.json";
            Debugger.Log("下载礼包配置 ： " + url);
            FileDownloadMgr.Download(
                url,
                (res, www) =>
                {
                    switch (res)
                    {
                        case DownloadResult.Success:
                            onResult(0, www.text);
                            break;
                        case DownloadResult.Error:
                            if (www.error.Contains("550"))
                                onResult(1, string.Empty);
                            else
                                onResult(2, string.Empty);
                            break;
                        case DownloadResult.TimeOut:
                            onResult(2, string.Empty);
                            break;
                    }
                },
                3f
            );
        }
    }
}
