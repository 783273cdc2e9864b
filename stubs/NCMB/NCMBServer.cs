// Stand-in for the server behind the NCMB SDK: the records of each class, kept in ncmb.json in the data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

namespace NCMB
{
    public static class NCMBServer
    {
        // Only tests set this: requests then fail as with an unreachable server.
        public static bool Unreachable;

        static string loadedPath;
        static Dictionary<string, List<Dictionary<string, object>>> classes;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "ncmb.json"); }
        }

        internal static List<Dictionary<string, object>> Records(string className)
        {
            if (loadedPath != FilePath)
            {
                loadedPath = FilePath;
                classes = new Dictionary<string, List<Dictionary<string, object>>>();
                if (File.Exists(loadedPath))
                    foreach (var c in (Dictionary<string, object>)FromJson(JsonMapper.ToObject(File.ReadAllText(loadedPath))))
                        classes[c.Key] = ((ArrayList)c.Value).Cast<Dictionary<string, object>>().ToList();
            }
            if (!classes.ContainsKey(className)) classes[className] = new List<Dictionary<string, object>>();
            return classes[className];
        }

        // Stores the fields as the server would (arrays become ArrayList); a record with an objectId is updated.
        internal static void Save(string className, Dictionary<string, object> fields)
        {
            if (Unreachable) return;
            var records = Records(className);
            if (!fields.ContainsKey("objectId")) fields["objectId"] = Guid.NewGuid().ToString("N");
            var record = (Dictionary<string, object>)FromJson(JsonMapper.ToObject(JsonMapper.ToJson(fields)));
            int i = records.FindIndex(r => Equals(r["objectId"], fields["objectId"]));
            if (i < 0) records.Add(record); else records[i] = record;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            File.WriteAllText(loadedPath, JsonMapper.ToJson(classes));
        }

        static object FromJson(JsonData d)
        {
            if (d == null) return null;
            if (d.IsArray)
            {
                var list = new ArrayList();
                for (int i = 0; i < d.Count; i++) list.Add(FromJson(d[i]));
                return list;
            }
            if (d.IsObject)
            {
                var dict = new Dictionary<string, object>();
                foreach (string key in d.Keys) dict[key] = FromJson(d[key]);
                return dict;
            }
            if (d.IsInt) return (int)d;
            if (d.IsLong) return (long)d;
            if (d.IsDouble) return (double)d;
            if (d.IsBoolean) return (bool)d;
            return (string)d;
        }
    }
}
