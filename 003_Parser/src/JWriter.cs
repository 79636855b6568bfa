/*
 * Builds indented JSON piece by piece into a StringBuilder supplied by the caller, by forwarding
 * each call to a Newtonsoft JsonTextWriter over a StringWriter on that builder. Callers must issue
 * start, property, value and end calls in an order JsonTextWriter accepts, or it throws. getResult
 * finishes the text and returns it, while Abort ends writing and returns nothing. After either,
 * the writer is closed and later write calls fail.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using System.Text;

namespace Parser
{
    public class JWriter
    {
        private JsonWriter jw;

        private StringWriter sw;

        public JWriter(StringBuilder textWriter)
        {
            // The StringWriter writes into textWriter, so the caller's builder ends up holding the
            // same text that getResult returns.
            sw = new StringWriter(textWriter);
            jw = new JsonTextWriter(sw);
            // Indented formatting puts each property and array element on its own line, with
            // nested indentation.
            jw.Formatting = Formatting.Indented;
        }

        public void WriteStartArray()
        {
            jw.WriteStartArray();
        }

        public void WriteStartObject()
        {
            jw.WriteStartObject();
        }

        public void WriteEndObject()
        {
            jw.WriteEndObject();
        }

        public void WriteEndArray()
        {
            jw.WriteEndArray();
        }

        public void WritePropertyName(string name)
        {
            jw.WritePropertyName(name);
        }

        /// <summary>
        /// With escape false, the name is written as given without escaping quotes or control
        /// characters, so it must already be valid inside a JSON string.
        /// </summary>
        public void WritePropertyName(string name, bool escape)
        {
            jw.WritePropertyName(name, escape);
        }

        /// <summary>
        /// The nullable overloads write a JSON null when value has no value, and otherwise write
        /// what the matching non-nullable overload would.
        /// </summary>
        public void WriteValue(short? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(ushort? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(char? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(byte? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(sbyte? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(DateTime? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(bool? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(DateTimeOffset? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(Guid? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(TimeSpan? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(byte[] value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(Uri value)
        {
            jw.WriteValue(value);
        }

        /// <summary>
        /// The JSON form is chosen from the runtime type of value, and null is written as JSON
        /// null.
        /// </summary>
        public void WriteValue(object value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(decimal? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(double? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(DateTimeOffset value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(ulong? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(string value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(int value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(uint value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(long value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(ulong value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(float? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(double value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(bool value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(short value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(float value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(char value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(long? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(uint? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(int? value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(ushort value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(Guid value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(TimeSpan value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(decimal value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(sbyte value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(byte value)
        {
            jw.WriteValue(value);
        }

        public void WriteValue(DateTime value)
        {
            jw.WriteValue(value);
        }

        public void WriteWhitespace(string ws)
        {
            // Json.NET accepts only whitespace characters here and inserts them as they are
            // between tokens.
            jw.WriteWhitespace(ws);
        }

        public void Abort()
        {
            // Closing completes any open objects or arrays into the builder. Setting jw to null
            // then makes any later call on this instance, including getResult, throw a
            // NullReferenceException.
            jw.Close();
            jw = null;
        }

        public string getResult()
        {
            // Close writes closing brackets for anything still open. For example, after
            // WriteStartObject, WritePropertyName("a") and WriteValue(1), it appends the final },
            // so the result is a complete object. It also closes sw by default, yet sw.ToString
            // still returns the text.
            jw.Close();
            sw.Close();
            return sw.ToString();
        }
    }
}
