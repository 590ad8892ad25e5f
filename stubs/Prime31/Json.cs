// Stand-in for Prime31's JSON helper: a small JSON reader and writer.
// jsonDecode gives mutable Dictionary<string,object> / List<object>, strings, long (whole numbers),
// double (other numbers), bool and null; it returns null when the text is not valid JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Prime31
{
	public static class Json
	{
		public static object jsonDecode(string json) {
			if(json == null) {
				return null;
			}
			Reader reader = new Reader(json);
			try {
				object value = reader.ReadValue();
				reader.SkipSpace();
				return reader.AtEnd ? value : null;
			}
			catch(FormatException) {
				return null;
			}
		}

		public static string jsonEncode(object json) {
			StringBuilder sb = new StringBuilder();
			Write(sb, json);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object value) {
			if(value == null) {
				sb.Append("null");
			}
			else if(value is string || value is char) {
				WriteString(sb, value.ToString());
			}
			else if(value is bool) {
				sb.Append((bool)value ? "true" : "false");
			}
			else if(value is IDictionary) {
				IDictionary dict = (IDictionary)value;
				sb.Append('{');
				bool first = true;
				foreach(DictionaryEntry entry in dict) {
					if(!first) {
						sb.Append(',');
					}
					first = false;
					WriteString(sb, entry.Key.ToString());
					sb.Append(':');
					Write(sb, entry.Value);
				}
				sb.Append('}');
			}
			else if(value is IList) {
				sb.Append('[');
				bool first = true;
				foreach(object item in (IList)value) {
					if(!first) {
						sb.Append(',');
					}
					first = false;
					Write(sb, item);
				}
				sb.Append(']');
			}
			else if(value is IConvertible && IsNumber(value)) {
				sb.Append(((IConvertible)value).ToString(CultureInfo.InvariantCulture));
			}
			else {
				WriteString(sb, value.ToString());
			}
		}

		static bool IsNumber(object value) {
			return value is int || value is long || value is short || value is byte || value is sbyte
				|| value is uint || value is ulong || value is ushort
				|| value is float || value is double || value is decimal;
		}

		static void WriteString(StringBuilder sb, string s) {
			sb.Append('"');
			foreach(char c in s) {
				switch(c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if(c < ' ') {
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else {
						sb.Append(c);
					}
					break;
				}
			}
			sb.Append('"');
		}

		// Reads one JSON value at a time; throws FormatException on bad input.
		class Reader
		{
			readonly string text;
			int pos;

			public Reader(string text) {
				this.text = text;
			}

			public bool AtEnd {
				get { return pos >= text.Length; }
			}

			public void SkipSpace() {
				while(pos < text.Length && char.IsWhiteSpace(text[pos])) {
					pos++;
				}
			}

			char Peek() {
				SkipSpace();
				if(AtEnd) {
					throw new FormatException("unexpected end of JSON");
				}
				return text[pos];
			}

			void Expect(char c) {
				if(Peek() != c) {
					throw new FormatException("expected '" + c + "' at " + pos);
				}
				pos++;
			}

			public object ReadValue() {
				char c = Peek();
				if(c == '{') {
					return ReadObject();
				}
				if(c == '[') {
					return ReadArray();
				}
				if(c == '"') {
					return ReadString();
				}
				if(c == '-' || (c >= '0' && c <= '9')) {
					return ReadNumber();
				}
				if(ReadWord("true")) {
					return true;
				}
				if(ReadWord("false")) {
					return false;
				}
				if(ReadWord("null")) {
					return null;
				}
				throw new FormatException("unexpected '" + c + "' at " + pos);
			}

			bool ReadWord(string word) {
				if(string.CompareOrdinal(text, pos, word, 0, word.Length) == 0) {
					pos += word.Length;
					return true;
				}
				return false;
			}

			Dictionary<string, object> ReadObject() {
				Dictionary<string, object> dict = new Dictionary<string, object>();
				Expect('{');
				if(Peek() == '}') {
					pos++;
					return dict;
				}
				while(true) {
					if(Peek() != '"') {
						throw new FormatException("expected a key at " + pos);
					}
					string key = ReadString();
					Expect(':');
					dict[key] = ReadValue();
					char c = Peek();
					pos++;
					if(c == '}') {
						return dict;
					}
					if(c != ',') {
						throw new FormatException("expected ',' or '}' at " + (pos - 1));
					}
				}
			}

			List<object> ReadArray() {
				List<object> list = new List<object>();
				Expect('[');
				if(Peek() == ']') {
					pos++;
					return list;
				}
				while(true) {
					list.Add(ReadValue());
					char c = Peek();
					pos++;
					if(c == ']') {
						return list;
					}
					if(c != ',') {
						throw new FormatException("expected ',' or ']' at " + (pos - 1));
					}
				}
			}

			string ReadString() {
				Expect('"');
				StringBuilder sb = new StringBuilder();
				while(true) {
					if(AtEnd) {
						throw new FormatException("unterminated string");
					}
					char c = text[pos++];
					if(c == '"') {
						return sb.ToString();
					}
					if(c != '\\') {
						sb.Append(c);
						continue;
					}
					if(AtEnd) {
						throw new FormatException("unterminated string");
					}
					char e = text[pos++];
					switch(e) {
					case '"': sb.Append('"'); break;
					case '\\': sb.Append('\\'); break;
					case '/': sb.Append('/'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						if(pos + 4 > text.Length) {
							throw new FormatException("bad \\u escape");
						}
						sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						pos += 4;
						break;
					default:
						throw new FormatException("bad escape '\\" + e + "'");
					}
				}
			}

			object ReadNumber() {
				int start = pos;
				bool whole = true;
				while(pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0) {
					if(text[pos] == '.' || text[pos] == 'e' || text[pos] == 'E') {
						whole = false;
					}
					pos++;
				}
				string number = text.Substring(start, pos - start);
				long l;
				if(whole && long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) {
					return l;
				}
				double d;
				if(double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
					return d;
				}
				throw new FormatException("bad number '" + number + "'");
			}
		}
	}
}
