/*
 * Converts between JSON text and .NET objects through Newtonsoft.Json, showing failures in a
 * message box instead of letting them escape. The toObject overloads run deserialization in a
 * started Task and block until it ends, so callers still wait for the value, and a failure becomes
 * a default or null return. Serilize writes indented JSON to a stream, and SerializeObject returns
 * compact text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Parser
{
    public class JParser
    {
        /// <summary>
        /// Sets result true only once deserialization finishes and false with default(T) on any
        /// exception, so callers should check result: JSON text null also yields default(T), but
        /// with result true.
        /// </summary>
        public static T toObject<T>(string jsonString, ref bool result, bool showException = true) where T : new()
        {
            try
            {
                T retu = default(T);
                Task t = new Task(() =>
                {
                    retu = JsonConvert.DeserializeObject<T>(jsonString);
                });
                t.Start();
                // GetResult rethrows the task's own exception rather than an AggregateException,
                // so the message box shows the JsonConvert error text.
                t.GetAwaiter().GetResult();
                result = true;
                return retu;
            }
            catch (Exception s)
            {
                if (showException)
                {
                    MessageBox.Show(s.Message);
                }
                result = false;
                return default(T);
            }
        }


        public static T toObject<T>(string jsonString, bool showException = true) where T : new()
        {
            try
            {
                T retu = default(T);
                Task t = new Task(() =>
                {
                    retu = JsonConvert.DeserializeObject<T>(jsonString);
                });
                t.Start();
                t.GetAwaiter().GetResult();
                return retu;
            }
            catch (Exception ex)
            {
                if (showException)
                {
                    MessageBox.Show(ex.Message);
                }
                return default(T);
            }
        }

        public static object toObject(String value, Type type)
        {
            try
            {
                Object retu = null;
                Task t = new Task(() =>
                {
                    retu = JsonConvert.DeserializeObject(value, type);
                });
                t.Start();
                t.GetAwaiter().GetResult();
                return retu;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }


        public static void Serilize(StreamWriter sw, object value)
        {
            // Disposing the JsonTextWriter also closes sw by default, so the caller cannot keep
            // writing to it afterwards.
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                writer.Formatting = Formatting.Indented;
                var serializer = new JsonSerializer();
                serializer.Serialize(writer, value);
            }
        }

        public static String SerializeObject(object value)
        {
            try
            {
                return JsonConvert.SerializeObject(value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return String.Empty;
            }
        }

        public static List<T> ConvertJObjectToObject<T>(List<Object> lst)
        {
            // Only the first item's type is checked. For a list of two JObject items like {"a":1},
            // each is turned back into text and deserialized as T. A later item that is not a
            // JObject makes the cast throw, and the whole call returns null, as it does for a null
            // or empty list.
            if (lst != null && lst.Count > 0 && TypeOfJObject(lst[0].GetType()))
            {
                try
                {
                    List<T> returnlist = new List<T>();
                    foreach (var item in lst)
                    {
                        returnlist.Add(JsonConvert.DeserializeObject<T>(((JObject)item).ToString()));
                    }
                    return returnlist;
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        public static bool TypeOfJObject(Type type) 
        {
            return type == typeof(JObject);
        }
    }
}
