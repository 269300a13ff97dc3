// Stand-in for the SimpleJSON Unity plug-in: parses JSON text into a node tree (JSONNode,
// JSONObject, JSONArray), reads nodes by key and converts them to text, numbers and bools.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal enum Kind { Missing, Null, Bool, Number, String, Array, Object }
        internal Kind kind;
        internal string text;
        internal double num;

        internal JSONNode(Kind k, string s = null, double n = 0) { kind = k; text = s; num = n; }

        // A key the node doesn't hold reads as a missing node: Value "", number 0, bool false.
        public virtual JSONNode this[string key]
        {
            get { return new JSONNode(Kind.Missing); }
            set { }
        }

        public JSONObject AsObject { get { return this as JSONObject; } }

        public virtual string Value
        {
            get
            {
                switch (kind)
                {
                    case Kind.Null: return "null";
                    case Kind.Bool: return num != 0 ? "true" : "false";
                    case Kind.Number: return num.ToString("R", CultureInfo.InvariantCulture);
                    case Kind.String: return text;
                    default: return "";
                }
            }
        }

        /// <summary>
        /// AsDouble and AsBool are private here, so only the explicit int and float casts and the
        /// implicit bool reach them. SimpleJSON exposes AsDouble, AsBool, AsInt and AsFloat as
        /// public properties.
        /// </summary>
        double AsDouble
        {
            get
            {
                if (kind == Kind.Number || kind == Kind.Bool) return num;
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
        }

        bool AsBool
        {
            get
            {
                switch (kind)
                {
                    case Kind.Missing: case Kind.Null: return false;
                    case Kind.Bool: case Kind.Number: return num != 0;
                    case Kind.String: bool b; return bool.TryParse(text, out b) ? b : text.Length > 0;
                    default: return true;
                }
            }
        }

        public static explicit operator int(JSONNode n) { return n == null ? 0 : (int)n.AsDouble; }
        public static explicit operator float(JSONNode n) { return n == null ? 0 : (float)n.AsDouble; }
        public static implicit operator bool(JSONNode n) { return n != null && n.AsBool; }
        public static implicit operator JSONNode(int v) { return new JSONNode(Kind.Number, null, v); }
        public static implicit operator JSONNode(float v) { return new JSONNode(Kind.Number, null, v); }
        public static implicit operator JSONNode(double v) { return new JSONNode(Kind.Number, null, v); }
        public static implicit operator JSONNode(bool v) { return new JSONNode(Kind.Bool, null, v ? 1 : 0); }
        public static implicit operator JSONNode(string v) { return v == null ? new JSONNode(Kind.Null) : new JSONNode(Kind.String, v); }

        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }

        internal virtual void Write(StringBuilder sb)
        {
            if (kind == Kind.String) Quote(sb, text);
            else sb.Append(kind == Kind.Missing ? "null" : Value);
        }

        internal static void Quote(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    public class JSONObject : JSONNode
    {
        readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public JSONObject() : base(Kind.Object) { }

        public override JSONNode this[string key]
        {
            // A key that is absent gives a Missing node, and a JSON null gives a Null node.
            // Neither compares equal to null here, because no == operator is defined. In
            // SimpleJSON, the lazy creator returned for an absent key and JSONNull both compare
            // equal to null.
            get { JSONNode n; return items.TryGetValue(key, out n) ? n : new JSONNode(Kind.Missing); }
            set { items[key] = value ?? new JSONNode(Kind.Null); }
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in items)
            {
                if (!first) sb.Append(',');
                first = false;
                Quote(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> items = new List<JSONNode>();

        public JSONArray() : base(Kind.Array) { }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                items[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    public static class JSON
    {
        // Null or blank text gives null; malformed text throws FormatException.
        public static JSONNode Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            int i = 0;
            JSONNode n = ReadValue(json, ref i);
            SkipWs(json, ref i);
            if (i < json.Length) Fail(i);
            return n;
        }

        static void Fail(int i) { throw new FormatException("JSON Parse: unexpected text at " + i); }

        static void SkipWs(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static void Expect(string s, ref int i, char c) { SkipWs(s, ref i); if (i >= s.Length || s[i] != c) Fail(i); i++; }

        static JSONNode ReadValue(string s, ref int i)
        {
            SkipWs(s, ref i);
            if (i >= s.Length) Fail(i);
            char c = s[i];
            if (c == '{')
            {
                var o = new JSONObject();
                i++;
                SkipWs(s, ref i);
                if (i < s.Length && s[i] == '}') { i++; return o; }
                while (true)
                {
                    SkipWs(s, ref i);
                    if (i >= s.Length || s[i] != '"') Fail(i);
                    string key = ReadString(s, ref i);
                    Expect(s, ref i, ':');
                    o[key] = ReadValue(s, ref i);
                    SkipWs(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    Expect(s, ref i, '}');
                    return o;
                }
            }
            if (c == '[')
            {
                var a = new JSONArray();
                i++;
                SkipWs(s, ref i);
                if (i < s.Length && s[i] == ']') { i++; return a; }
                while (true)
                {
                    a.items.Add(ReadValue(s, ref i));
                    SkipWs(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    Expect(s, ref i, ']');
                    return a;
                }
            }
            if (c == '"') return new JSONNode(JSONNode.Kind.String, ReadString(s, ref i));
            if (Word(s, ref i, "true")) return true;
            if (Word(s, ref i, "false")) return false;
            if (Word(s, ref i, "null")) return new JSONNode(JSONNode.Kind.Null);
            int start = i;
            while (i < s.Length && "+-.eE0123456789".IndexOf(s[i]) >= 0) i++;
            double d;
            if (!double.TryParse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) Fail(start);
            return d;
        }

        static bool Word(string s, ref int i, string w)
        {
            if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0) return false;
            i += w.Length;
            return true;
        }

        static string ReadString(string s, ref int i)
        {
            var sb = new StringBuilder();
            i++;
            while (true)
            {
                if (i >= s.Length) Fail(i);
                char c = s[i++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (i >= s.Length) Fail(i);
                c = s[i++];
                switch (c)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 > s.Length) Fail(i);
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
                        i += 4;
                        break;
                    default: sb.Append(c); break;
                }
            }
        }
    }
}
