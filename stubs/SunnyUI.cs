// Stand-in for Sunny.UI's BaseConfig<T> (Sunny.UI is not served here): Current is read from
// <T>.json beside the program when there is one, else it is a new T.
using Newtonsoft.Json;
using System;
using System.IO;

namespace Sunny.UI
{
    public static class BaseConfig<T> where T : new()
    {
        public static T Current
        {
            get
            {
                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".json");
                return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : new T();
            }
        }
    }
}
