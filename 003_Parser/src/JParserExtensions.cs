namespace Parser
{
    public static class JParserExtensions
    {
        public static T toObject<T>(this string jsonString, bool showException = true) where T : new() => JParser.toObject<T>(jsonString, showException);

        public static string SerializeObject(this object value) => JParser.SerializeObject(value);
    }
}
