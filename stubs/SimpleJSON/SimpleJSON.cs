// A small stand-in for the SimpleJSON library, written for this project: only the members that
// the scripts call (JSON.Parse, JSONNode indexers, Count, Childs, AsInt/AsFloat/AsBool, the
// string conversion, ToString and the null comparison). Parsing is handed on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>Parses JSON text into a tree of nodes. Malformed text throws.</summary>
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(NormalizeLiterals(aJSON), Options))
            {
                return new JSONNode(doc.RootElement.Clone());
            }
        }

        // BoardSetup.ToJSON writes C# bools as True/False. SimpleJSON reads such bare words;
        // System.Text.Json does not, so bare true/false/null outside strings are lower-cased.
        // A leading byte order mark is dropped.
        private static string NormalizeLiterals(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("aJSON");
            }
            StringBuilder sb = new StringBuilder(text.Length);
            bool inString = false;
            int i = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (inString)
                {
                    sb.Append(c);
                    if (c == '\\' && i + 1 < text.Length)
                    {
                        sb.Append(text[i + 1]);
                        i += 2;
                        continue;
                    }
                    if (c == '"')
                    {
                        inString = false;
                    }
                    i++;
                }
                else if (c == '"')
                {
                    inString = true;
                    sb.Append(c);
                    i++;
                }
                else if (char.IsLetter(c))
                {
                    int start = i;
                    while (i < text.Length && char.IsLetter(text[i]))
                    {
                        i++;
                    }
                    string word = text.Substring(start, i - start);
                    string lower = word.ToLowerInvariant();
                    sb.Append(lower == "true" || lower == "false" || lower == "null" ? lower : word);
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// One value of a parsed JSON tree. A key or index that is not there gives a "missing" node,
    /// which equals null, converts to a null string, and reads as 0 / 0f / false.
    /// </summary>
    public class JSONNode
    {
        // ValueKind Undefined (the default) marks a missing node.
        private readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        private static JSONNode Missing()
        {
            return new JSONNode(default(JsonElement));
        }

        // Missing key / index, or a JSON null.
        private bool IsNullLike
        {
            get { return element.ValueKind == JsonValueKind.Undefined || element.ValueKind == JsonValueKind.Null; }
        }

        private bool IsScalar
        {
            get
            {
                JsonValueKind k = element.ValueKind;
                return k == JsonValueKind.String || k == JsonValueKind.Number
                    || k == JsonValueKind.True || k == JsonValueKind.False;
            }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (aKey != null && element.ValueKind == JsonValueKind.Object
                    && element.TryGetProperty(aKey, out child))
                {
                    return new JSONNode(child);
                }
                return Missing();
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.GetArrayLength())
                {
                    return new JSONNode(element[aIndex]);
                }
                return Missing();
            }
        }

        /// <summary>
        /// Text of the value: a string without quotes, a number as written, "true"/"false";
        /// "" for an object or array; null for a missing node or a JSON null.
        /// </summary>
        private string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number: return element.GetRawText();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    case JsonValueKind.Object:
                    case JsonValueKind.Array: return string.Empty;
                    default: return null;
                }
            }
        }

        /// <summary>Number of elements of an array or members of an object; 0 otherwise.</summary>
        public int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array)
                {
                    return element.GetArrayLength();
                }
                if (element.ValueKind == JsonValueKind.Object)
                {
                    int n = 0;
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        n++;
                    }
                    return n;
                }
                return 0;
            }
        }

        /// <summary>Elements of an array, or member values of an object, in order.</summary>
        public IEnumerable<JSONNode> Childs
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement e in element.EnumerateArray())
                    {
                        yield return new JSONNode(e);
                    }
                }
                else if (element.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        yield return new JSONNode(p.Value);
                    }
                }
            }
        }

        /// <summary>The value (a number or a string holding one) as an int; 0 if it is not one.</summary>
        public int AsInt
        {
            get
            {
                string v = Value;
                int i;
                if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                {
                    return i;
                }
                double d;
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return (int)d;
                }
                return 0;
            }
        }

        /// <summary>The value (a number or a string holding one) as a float; 0 if it is not one.</summary>
        public float AsFloat
        {
            get
            {
                float f;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
            }
        }

        /// <summary>
        /// true/false (any case, also inside a string); a number is true when not 0; any other
        /// non-empty string is true, as in SimpleJSON; missing, null, object and array give false.
        /// </summary>
        public bool AsBool
        {
            get
            {
                string v = Value;
                bool b;
                if (bool.TryParse(v, out b))
                {
                    return b;
                }
                double d;
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d != 0;
                }
                return !string.IsNullOrEmpty(v);
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        /// <summary>
        /// node == null is true for a missing node or a JSON null. node == "text" compares the value
        /// of a string, number or bool node. Otherwise nodes compare by reference.
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, null) || a.IsNullLike)
            {
                JSONNode bn = b as JSONNode;
                return b == null || (!ReferenceEquals(bn, null) && bn.IsNullLike);
            }
            if (b == null)
            {
                return false;
            }
            string s = b as string;
            if (s != null)
            {
                return a.IsScalar && a.Value == s;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// JSON text of the node: a string keeps its quotes (with SimpleJSON's escapes), a number
        /// is written as in the source, a missing node gives "".
        /// </summary>
        public override string ToString()
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Undefined: return string.Empty;
                case JsonValueKind.String: return "\"" + Escape(element.GetString()) + "\"";
                case JsonValueKind.True: return "true";
                case JsonValueKind.False: return "false";
                case JsonValueKind.Null: return "null";
                default: return element.GetRawText();
            }
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
