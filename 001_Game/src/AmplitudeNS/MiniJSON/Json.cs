/*
 * Converts JSON text into plain .NET objects and back. Deserialize hands the text to Parser, which
 * reads a StringReader one character at a time: NextToken skips whitespace and classifies the next
 * character, and ParseByToken dispatches to the object, array, string or number readers, which
 * recurse through it for nested values. Objects come back as Dictionary<string, object>, arrays as
 * List<object>, numbers without a dot as long, numbers with a dot as double, and true/false as
 * bool. Serializer walks such a graph the other way, appending JSON text to its builder field
 * through SerializeValue and its helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace AmplitudeNS.MiniJSON
{
    public static partial class Json
    {
        /// <summary>
        /// Returns null for null input without creating a parser; otherwise reads one top-level
        /// value, so any text after it is ignored, e.g. "1 2" yields 1L.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            return Parser.Parse(json);
        }

        /// <summary>
        /// Produces compact JSON with no whitespace between tokens, following the type rules in
        /// Serializer.SerializeValue.
        /// </summary>
        public static string Serialize(object obj)
        {
            return Serializer.Serialize(obj);
        }

        private sealed partial class Parser : IDisposable
        {
            /// <summary>
            /// Whitespace set of space, tab, newline and carriage return; EatWhitespace tests the
            /// same four characters.
            /// </summary>
            private const string WHITE_SPACE = " \t\n\r";
            /// <summary>
            /// Characters that end a bare word: the whitespace set, the structural characters and
            /// the double quote; IsWordBreak tests this same set.
            /// </summary>
            private const string WORD_BREAK = " \t\n\r{}[],:\"";
            /// <summary>
            /// Reader over the input text that every peek and read goes through; Dispose sets it to
            /// null, so a parser serves a single Parse call.
            /// </summary>
            private StringReader json;

            /// <summary>
            /// Convert.ToChar throws OverflowException when Peek returns -1 at end of input, so
            /// callers check Peek before using this.
            /// </summary>
            private char PeekChar
            {
                get
                {
                    return Convert.ToChar(this.json.Peek());
                }
            }

            private char NextChar
            {
                get
                {
                    return Convert.ToChar(this.json.Read());
                }
            }

            /// <summary>
            /// Reads until a word break or end of input and leaves the break unread, e.g. "12.5, 3"
            /// yields "12.5" with the comma still pending.
            /// </summary>
            private string NextWord
            {
                get
                {
                    var builder = new StringBuilder();
                    while (this.json.Peek() != -1 && !this.IsWordBreak(this.PeekChar))
                    {
                        builder.Append(this.NextChar);
                        if (this.json.Peek() == -1)
                            break;
                    }
                    return builder.ToString();
                }
            }

            /// <summary>
            /// Closing brackets and commas are consumed here, but opening brackets, quotes and
            /// colons are only peeked, so the method that handles each one reads that character
            /// itself. Bare words are consumed whole, e.g. "true" is already gone once TRUE is
            /// returned.
            /// </summary>
            private Parser.TOKEN NextToken
            {
                get
                {
                    this.EatWhitespace();
                    // ParseObject and ParseArray turn this end-of-input token into null for the
                    // whole unfinished structure.
                    if (this.json.Peek() == -1)
                        return Parser.TOKEN.NONE;
                    var peekChar = this.PeekChar;
                    switch (peekChar)
                    {
                        case '[':
                            return Parser.TOKEN.SQUARED_OPEN;
                        case ']':
                            this.json.Read();
                            return Parser.TOKEN.SQUARED_CLOSE;
                        case '{':
                            return Parser.TOKEN.CURLY_OPEN;
                        case '}':
                            this.json.Read();
                            return Parser.TOKEN.CURLY_CLOSE;
                        case ',':
                            this.json.Read();
                            return Parser.TOKEN.COMMA;
                        case '"':
                            return Parser.TOKEN.STRING;
                        case ':':
                            return Parser.TOKEN.COLON;
                        // A number is left for ParseNumber to read; any other bare word that is not
                        // false, true or null is consumed and reported as NUMBER.
                        case '-':
                        case >= '0' and <= '9':
                            return Parser.TOKEN.NUMBER;
                        default:
                            switch (this.NextWord)
                            {
                                case "false":
                                    return Parser.TOKEN.FALSE;
                                case "true":
                                    return Parser.TOKEN.TRUE;
                                case "null":
                                    return Parser.TOKEN.NULL;
                                default:
                                    return Parser.TOKEN.NUMBER;
                            }
                    }
                }
            }

            private enum TOKEN
            {
                /// <summary>
                /// Returned only when the reader is at end of input.
                /// </summary>
                NONE,
                CURLY_OPEN,
                CURLY_CLOSE,
                SQUARED_OPEN,
                SQUARED_CLOSE,
                COLON,
                COMMA,
                STRING,
                NUMBER,
                TRUE,
                FALSE,
                NULL
            }

            private Parser(string jsonString)
            {
                json = new StringReader(jsonString);
            }

            public static object Parse(string jsonString)
            {
                using (var instance = new Parser(jsonString))
                    return instance.ParseValue();
            }

            public void Dispose()
            {
                json.Dispose();
                json = null;
            }

            /// <summary>
            /// Returns null, discarding every pair read so far, when input ends before the closing
            /// brace or a key is not followed by a colon. Commas are skipped rather than required,
            /// so {"a":1 "b":2} also parses.
            /// </summary>
            private Dictionary<string, object> ParseObject()
            {
                var dictionary = new Dictionary<string, object>();
                // Consumes the opening brace that NextToken only peeked.
                this.json.Read();
                while (true)
                {
                    switch (this.NextToken)
                    {
                        case Parser.TOKEN.NONE:
                            return null;
                        case Parser.TOKEN.COMMA:
                            continue;
                        case Parser.TOKEN.CURLY_CLOSE:
                            return dictionary;
                        default:
                            // ParseString takes the first character as the opening quote and reads
                            // to the next quote, so an unquoted key makes the object null.
                            var key = this.ParseString();
                            if (key == null)
                                return null;
                            if (this.NextToken != Parser.TOKEN.COLON)
                                return null;
                            // Consumes the colon that NextToken only peeked, so ParseValue starts
                            // at the value itself.
                            this.json.Read();
                            // Indexer assignment rather than Add, so a repeated key overwrites
                            // instead of throwing, e.g. {"a":1,"a":2} gives a = 2.
                            dictionary[key] = this.ParseValue();
                            continue;
                    }
                }
            }

            /// <summary>
            /// Returns null if input ends before the closing bracket; commas are skipped, so [1,,2]
            /// gives [1, 2], and null literals are kept as null elements.
            /// </summary>
            private List<object> ParseArray()
            {
                var objList = new List<object>();
                // Consumes the opening bracket that NextToken only peeked.
                this.json.Read();
                var parsing = true;
                while (parsing)
                {
                    var nextToken = this.NextToken;
                    switch (nextToken)
                    {
                        case Parser.TOKEN.NONE:
                            return null;
                        case Parser.TOKEN.COMMA:
                            continue;
                        case Parser.TOKEN.SQUARED_CLOSE:
                            parsing = false;
                            break;
                        default:
                            // Passes the token already obtained instead of calling ParseValue,
                            // because NextToken has consumed bare words such as true or null, and
                            // asking for a new token would read past them.
                            var obj = this.ParseByToken(nextToken);
                            objList.Add(obj);
                            continue;
                    }
                }
                return objList;
            }

            /// <summary>
            /// Used for top-level values and object values, where no token has been read yet.
            /// </summary>
            private object ParseValue()
            {
                return this.ParseByToken(this.NextToken);
            }

            /// <summary>
            /// Tokens that cannot start a value (colon, comma, closing brackets) and NONE give
            /// null, the same result as a JSON null.
            /// </summary>
            private object ParseByToken(Parser.TOKEN token)
            {
                switch (token)
                {
                    case Parser.TOKEN.CURLY_OPEN:
                        return this.ParseObject();
                    case Parser.TOKEN.SQUARED_OPEN:
                        return this.ParseArray();
                    case Parser.TOKEN.STRING:
                        return this.ParseString();
                    case Parser.TOKEN.NUMBER:
                        return this.ParseNumber();
                    case Parser.TOKEN.TRUE:
                        return true;
                    case Parser.TOKEN.FALSE:
                        return false;
                    case Parser.TOKEN.NULL:
                        return null;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Expects the reader at the opening quote and stops after the closing quote, which it
            /// consumes; if input ends first, it returns the text read so far, e.g. "abc with no
            /// closing quote yields abc.
            /// </summary>
            private string ParseString()
            {
                var builder = new StringBuilder();
                // Skips the opening quote.
                this.json.Read();
                var parsing = true;
                while (parsing)
                {
                    if (this.json.Peek() == -1)
                        break;
                    var nextChar = this.NextChar;
                    // Only an unescaped quote ends the string; an escaped one reaches the default
                    // case below, e.g. "a\"b" gives a"b.
                    if (nextChar != '"')
                    {
                        if (nextChar != '\\')
                        {
                            builder.Append(nextChar);
                        }
                        else
                        {
                            var ch = this.NextChar;
                            switch (ch)
                            {
                                case 't':
                                    builder.Append('\t');
                                    break;
                                case 'r':
                                    builder.Append('\r');
                                    break;
                                case 'u':
                                    var hex = new char[4];
                                    for (var index = 0; index < 4; ++index)
                                        hex[index] = this.NextChar;
                                    // Convert.ToInt32 with base 16 throws FormatException on
                                    // non-hex characters, and the exception leaves Deserialize.
                                    builder.Append((char)Convert.ToInt32(new string(hex), 16));
                                    break;
                                case '/':
                                    builder.Append('/');
                                    break;
                                case 'b':
                                    builder.Append('\b');
                                    break;
                                case 'f':
                                    builder.Append('\f');
                                    break;
                                case 'n':
                                    builder.Append('\n');
                                    break;
                                case '\\':
                                    builder.Append('\\');
                                    break;
                                // Covers \" and any unknown escape, which keeps the escaped
                                // character itself, e.g. \q gives q.
                                default:
                                    builder.Append(ch);
                                    break;
                            }
                        }
                    }
                    else
                        break;
                }
                return builder.ToString();
            }

            /// <summary>
            /// Words with no dot become long and others double, e.g. "42" gives 42L and "12.5"
            /// gives 12.5. For an unknown bare word such as abc, NextToken has already consumed it,
            /// so this reads an empty word and yields 0L.
            /// </summary>
            private object ParseNumber()
            {
                var nextWord = this.NextWord;
                if (nextWord.IndexOf('.') == -1)
                {
                    long longResult;
                    // On failure TryParse leaves 0 in the out value, which is returned, e.g.
                    // "99999999999999999999" overflows long and yields 0L.
                    long.TryParse(nextWord, NumberStyles.Any, CultureInfo.InvariantCulture, out longResult);
                    return longResult;
                }
                double doubleResult;
                double.TryParse(nextWord, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleResult);
                return doubleResult;
            }

            /// <summary>
            /// Only space, tab, newline and carriage return count as whitespace.
            /// </summary>
            private void EatWhitespace()
            {
                // The Peek checks stop the loop at end of input, before PeekChar can convert -1.
                while (this.json.Peek() != -1 && " \t\n\r".IndexOf(this.PeekChar) != -1)
                {
                    this.json.Read();
                    if (this.json.Peek() == -1)
                        break;
                }
            }

            /// <summary>
            /// Used by NextWord; the quote is included so a word stops before a string begins.
            /// </summary>
            private bool IsWordBreak(char c)
            {
                return " \t\n\r{}[],:\"".IndexOf(c) != -1;
            }
        }

        private sealed partial class Serializer
        {
            /// <summary>
            /// Target of every Serialize* call; Serialize returns its text once SerializeValue has
            /// finished.
            /// </summary>
            private StringBuilder builder;

            /// <summary>
            /// Each call builds a new Serializer, so no output is shared between calls.
            /// </summary>
            public static string Serialize(object obj)
            {
                var serializer = new Serializer();
                serializer.SerializeValue(obj);
                return serializer.builder.ToString();
            }

            /// <summary>
            /// The order of checks decides the output: a char becomes a one-character string rather
            /// than a number, and a type that is both IList and IDictionary is written as an array.
            /// Arrays such as int[] implement IList and become JSON arrays.
            /// </summary>
            private void SerializeValue(object value)
            {
                if (value == null)
                {
                    this.builder.Append("null");
                }
                else
                {
                    // The as-cast yields null for anything that is not a string, so it both tests
                    // and converts.
                    var str = value as string;
                    if (str != null)
                        SerializeString(str);
                    else if (value is bool)
                        builder.Append(((bool)value) ? "true" : "false");
                    else if (value is IList)
                        this.SerializeArray(value as IList);
                    else if (value is IDictionary)
                        this.SerializeObject(value as IDictionary);
                    else if (value is char)
                        this.SerializeString(new string((char)value, 1));
                    else
                        this.SerializeOther(value);
                }
            }

            /// <summary>
            /// Keys are written through ToString as quoted strings, e.g. an int key 7 becomes "7";
            /// pairs follow the dictionary's enumeration order.
            /// </summary>
            private void SerializeObject(IDictionary obj)
            {
                bool first = true;
                this.builder.Append('{');
                foreach (object key in obj.Keys)
                {
                    if (!first)
                        this.builder.Append(',');
                    this.SerializeString(key.ToString());
                    this.builder.Append(':');
                    this.SerializeValue(obj[key]);
                    first = false;
                }
                this.builder.Append('}');
            }

            /// <summary>
            /// Elements are separated by commas with no spaces; an empty list gives [].
            /// </summary>
            private void SerializeArray(IList anArray)
            {
                this.builder.Append('[');
                var first = true;
                foreach (var item in anArray)
                {
                    if (!first)
                        this.builder.Append(',');
                    this.SerializeValue(item);
                    first = false;
                }
                this.builder.Append(']');
            }

            private void SerializeString(string str)
            {
                this.builder.Append('"');
                var charArray = str.ToCharArray();
                for (var index = 0; index < charArray.Length; ++index)
                {
                    var ch = charArray[index];
                    switch (ch)
                    {
                        case '\b':
                            this.builder.Append("\\b");
                            break;
                        case '\t':
                            this.builder.Append("\\t");
                            break;
                        case '\n':
                            this.builder.Append("\\n");
                            break;
                        case '\f':
                            this.builder.Append("\\f");
                            break;
                        case '\r':
                            this.builder.Append("\\r");
                            break;
                        default:
                            switch (ch)
                            {
                                case '"':
                                    this.builder.Append("\\\"");
                                    continue;
                                case '\\':
                                    this.builder.Append("\\\\");
                                    continue;
                                default:
                                    // 32 to 126 is printable ASCII, which is written unchanged.
                                    int num = ch;
                                    if (num >= 32 && num <= 126)
                                    {
                                        this.builder.Append(ch);
                                        continue;
                                    }
                                    this.builder.Append("\\u");
                                    this.builder.Append(num.ToString("x4"));
                                    continue;
                            }
                    }
                }
                this.builder.Append('"');
            }

            /// <summary>
            /// The listed numeric types are written unquoted with the invariant culture, so 1.5f
            /// gives 1.5 whatever the device locale. Every other type, including byte, decimal and
            /// enums, is written as its quoted ToString text.
            /// </summary>
            private void SerializeOther(object value)
            {
                switch (value)
                {
                    case float _:
                    case IntPtr _:
                    case double _:
                    case UIntPtr _:
                    case int _:
                    case uint _:
                    case long _:
                    case sbyte _:
                    case ulong _:
                    case short _:
                    case ushort _:
                    {
                        builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                        return;
                    }
                    default:
                    {
                        SerializeString(value.ToString());
                        return;
                    }
                }
            }
        }
    }
}
