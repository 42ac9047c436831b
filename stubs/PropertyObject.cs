// Stand-in for the host engine's property objects: a real tree of named subproperties (numbers,
// strings, booleans, string lists, containers, arrays of a named type) that reads and writes a plain
// text format of this stand-in's own: "[Section]" lines, then one "path = Kind value" line a node.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace NationalInstruments.TestStand.Interop.API
{
    public class ArrayDimensions
    {
        private readonly PropertyObject mArray;

        internal ArrayDimensions(PropertyObject array)
        {
            mArray = array;
        }

        /// <summary>Sizes the array from bounds written as "[lower]" and "[upper]"; "[]" as upper means empty.</summary>
        public void SetBoundsByStrings(string lower, string upper)
        {
            string upperBound = upper.Trim('[', ']', ' ');
            // The lower bound enters only the count, since elements are always named from [0]:
            // "[1]" and "[3]" give three elements named [0] to [2], whereas TestStand keeps the
            // lower bound as given.
            int count = upperBound.Length == 0 ? 0 : int.Parse(upperBound, CultureInfo.InvariantCulture) - int.Parse(lower.Trim('[', ']', ' '), CultureInfo.InvariantCulture) + 1;
            mArray.SetNumElements(count, 0);
        }
    }

    public class PropertyObjectType
    {
        internal PropertyObjectType(PropertyObject owner)
        {
            ArrayDimensions = new ArrayDimensions(owner);
        }

        public ArrayDimensions ArrayDimensions { get; private set; }
    }

    public class PropertyObject
    {
        private const string ArrayKind = "Array";
        private const string StringsKind = "Strings";

        private readonly Engine mEngine;
        private PropertyValueTypes mValueType;
        private bool mIsArray;
        private string mTypeName;
        private object mValue;
        private List<PropertyObject> mChildren = new List<PropertyObject>();
        private int mFlags;

        public string Name { get; private set; }
        public TypeCategories TypeCategory { get; private set; }
        public PropertyObjectType Type { get { return new PropertyObjectType(this); } }

        internal PropertyObject(Engine engine, string name, PropertyValueTypes valueType)
        {
            mEngine = engine;
            Name = name;
            mValueType = valueType;
            mValue = valueType == PropertyValueTypes.PropValType_Number ? (object)0.0 : valueType == PropertyValueTypes.PropValType_Boolean ? (object)false : "";
        }

        internal static PropertyObject NewArray(Engine engine, string name, PropertyValueTypes valueType, string elementType)
        {
            PropertyObject array = new PropertyObject(engine, name, valueType);
            array.mIsArray = true;
            array.mTypeName = elementType;
            return array;
        }

        internal void Add(PropertyObject child)
        {
            mChildren.Add(child);
        }

        #region Lookup

        private PropertyObject Child(string name)
        {
            return mChildren.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Follows a dotted path with [n] offsets; throws when a name is not there.</summary>
        private PropertyObject Find(string path)
        {
            PropertyObject current = this;
            foreach (string segment in SplitPath(path))
            {
                PropertyObject next = segment.StartsWith("[", StringComparison.Ordinal)
                    ? current.mChildren.ElementAtOrDefault(int.Parse(segment.Trim('[', ']'), CultureInfo.InvariantCulture))
                    : current.Child(segment);
                if (next == null)
                {
                    throw new COMException("Unknown variable or property name '" + path + "'.", (int)TSError.TS_Err_UnknownVariableOrProperty);
                }
                current = next;
            }
            return current;
        }

        private static IEnumerable<string> SplitPath(string path)
        {
            foreach (string part in (path ?? "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int bracket = part.IndexOf('[');
                if (bracket != 0)
                {
                    yield return bracket < 0 ? part : part.Substring(0, bracket);
                }
                for (; bracket >= 0; bracket = part.IndexOf('[', bracket + 1))
                {
                    yield return part.Substring(bracket, part.IndexOf(']', bracket) - bracket + 1);
                }
            }
        }

        /// <summary>Finds the leaf, adding it to its existing parent when missing, as a set does.</summary>
        private PropertyObject FindOrAdd(string path, PropertyValueTypes valueType)
        {
            int dot = path.LastIndexOf('.');
            PropertyObject parent = dot < 0 ? this : Find(path.Substring(0, dot));
            string name = path.Substring(dot + 1);
            PropertyObject leaf = parent.Child(name);
            if (leaf == null)
            {
                leaf = new PropertyObject(mEngine, name, valueType);
                parent.Add(leaf);
            }
            return leaf;
        }

        #endregion

        #region Values

        /// <summary>
        /// The options argument is ignored by every Get, Set and lookup method of this stub, while
        /// TestStand reads PropOption flags from it.
        /// </summary>
        public string GetValString(string lookupString, int options)
        {
            return Convert.ToString(Find(lookupString).mValue, CultureInfo.InvariantCulture);
        }

        public double GetValNumber(string lookupString, int options)
        {
            return Convert.ToDouble(Find(lookupString).mValue, CultureInfo.InvariantCulture);
        }

        public bool GetValBoolean(string lookupString, int options)
        {
            return Convert.ToBoolean(Find(lookupString).mValue, CultureInfo.InvariantCulture);
        }

        /// <summary>A string list comes back as a new string[].</summary>
        public object GetValVariant(string lookupString, int options)
        {
            object value = Find(lookupString).mValue;
            string[] strings = value as string[];
            return strings != null ? (object)(string[])strings.Clone() : value;
        }

        /// <summary>
        /// A missing leaf is added whatever the options say, while TestStand adds one only with
        /// PropOption_InsertIfMissing and otherwise reports an unknown property; here the parent
        /// must already exist, or Find throws.
        /// </summary>
        public void SetValString(string lookupString, int options, string value)
        {
            FindOrAdd(lookupString, PropertyValueTypes.PropValType_String).mValue = value ?? "";
        }

        public void SetValNumber(string lookupString, int options, double value)
        {
            FindOrAdd(lookupString, PropertyValueTypes.PropValType_Number).mValue = value;
        }

        public void SetValBoolean(string lookupString, int options, bool value)
        {
            FindOrAdd(lookupString, PropertyValueTypes.PropValType_Boolean).mValue = value;
        }

        public void SetValVariant(string lookupString, int options, object value)
        {
            string[] strings = value as string[];
            FindOrAdd(lookupString, PropertyValueTypes.PropValType_String).mValue = strings != null ? (object)(string[])strings.Clone() : value;
        }

        #endregion

        #region Structure

        public PropertyObject GetPropertyObject(string lookupString, int options)
        {
            return Find(lookupString);
        }

        public int GetNumElements()
        {
            return mChildren.Count;
        }

        /// <summary>Drops trailing elements or adds new ones of the array's element type.</summary>
        public void SetNumElements(int numElements, int options)
        {
            if (numElements < mChildren.Count)
            {
                mChildren.RemoveRange(numElements, mChildren.Count - numElements);
            }
            while (mChildren.Count < numElements)
            {
                string name = "[" + mChildren.Count + "]";
                mChildren.Add(string.IsNullOrEmpty(mTypeName) ? new PropertyObject(mEngine, name, mValueType) : mEngine.NewInstance(mTypeName, name));
            }
        }

        public PropertyObject GetPropertyObjectByOffset(int arrayOffset, int options)
        {
            return mChildren[arrayOffset];
        }

        public int GetNumSubProperties(string lookupString)
        {
            return Find(lookupString).mChildren.Count;
        }

        public PropertyObject GetNthSubProperty(string lookupString, int index, int options)
        {
            return Find(lookupString).mChildren[index];
        }

        public int GetFlags(string lookupString, int options)
        {
            return Find(lookupString).mFlags;
        }

        /// <summary>A deep copy; an empty name keeps this object's name.</summary>
        public PropertyObject Clone(string name, int options)
        {
            PropertyObject clone = (PropertyObject)MemberwiseClone();
            clone.Name = string.IsNullOrEmpty(name) ? Name : name;
            string[] strings = mValue as string[];
            clone.mValue = strings != null ? strings.Clone() : mValue;
            clone.mChildren = mChildren.Select(c => c.Clone("", 0)).ToList();
            return clone;
        }

        /// <summary>Checks the expression's syntax against this context; throws COMException with the error code.</summary>
        public void EvaluateEx(string expression, int options)
        {
            string message;
            int start, end;
            // Nothing is evaluated and no result comes back, whereas TestStand's EvaluateEx
            // evaluates the expression and returns its value as a PropertyObject.
            TSError error = ExpressionChecker.Check(expression, this, out message, out start, out end);
            if (error != TSError.TS_Err_NoError)
            {
                throw new COMException(message, (int)error);
            }
        }

        internal bool HasPath(string path)
        {
            try
            {
                Find(path);
                return true;
            }
            catch (COMException)
            {
                return false;
            }
        }

        #endregion

        #region File

        /// <summary>Writes this object as the named section of the file, keeping the file's other sections.</summary>
        public void Write(string pathString, string objectName, int options)
        {
            string path = LocalPath(pathString);
            List<KeyValuePair<string, List<string>>> sections = File.Exists(path) ? ReadSections(path) : new List<KeyValuePair<string, List<string>>>();
            List<string> lines = new List<string>();
            AppendLines(".", lines);
            sections.RemoveAll(s => s.Key == objectName);
            sections.Add(new KeyValuePair<string, List<string>>(objectName, lines));
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, List<string>> section in sections)
            {
                text.AppendLine("[" + section.Key + "]");
                section.Value.ForEach(line => text.AppendLine(line));
            }
            File.WriteAllText(path, text.ToString());
        }

        /// <summary>Replaces this object with the named section of the file; throws when the section is missing or of another shape.</summary>
        public void ReadEx(string pathString, string objectName, int options, TypeConflictHandlerTypes handlerType)
        {
            KeyValuePair<string, List<string>> section = ReadSections(LocalPath(pathString)).FirstOrDefault(s => s.Key == objectName);
            if (section.Key == null)
            {
                throw new COMException("'" + objectName + "' was not found in the file '" + pathString + "'.", (int)TSError.TS_Err_UnknownVariableOrProperty);
            }
            PropertyObject read = Parse(mEngine, Name, section.Value);
            // handlerType is ignored, so no type conflict is resolved the way TestStand resolves
            // one; any difference in array-ness or value type throws, and type names are taken
            // over from the file as read.
            if (read.mIsArray != mIsArray || read.mValueType != mValueType)
            {
                throw new COMException("'" + objectName + "' in the file '" + pathString + "' does not match the object's type.");
            }
            mTypeName = read.mTypeName;
            mValue = read.mValue;
            mChildren = read.mChildren;
        }

        private static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        internal static List<KeyValuePair<string, List<string>>> ReadSections(string path)
        {
            List<KeyValuePair<string, List<string>>> sections = new List<KeyValuePair<string, List<string>>>();
            foreach (string line in File.ReadAllLines(LocalPath(path)))
            {
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    sections.Add(new KeyValuePair<string, List<string>>(line.Substring(1, line.Length - 2), new List<string>()));
                }
                else if (line.Trim().Length > 0 && !line.StartsWith("#", StringComparison.Ordinal) && sections.Count > 0)
                {
                    sections[sections.Count - 1].Value.Add(line.Trim());
                }
            }
            return sections;
        }

        private void AppendLines(string path, List<string> lines)
        {
            string kind;
            if (mIsArray)
            {
                kind = ArrayKind + " " + (mTypeName ?? "-") + " " + mChildren.Count;
            }
            else if (mValueType == PropertyValueTypes.PropValType_Container)
            {
                kind = "Container " + (mTypeName ?? "-");
            }
            else if (mValue is string[])
            {
                kind = StringsKind + string.Concat(((string[])mValue).Select(s => " " + Quote(s)));
            }
            else
            {
                kind = mValueType.ToString().Substring("PropValType_".Length) + " " +
                       (mValue is string ? Quote((string)mValue) : Convert.ToString(mValue, CultureInfo.InvariantCulture));
            }
            lines.Add(path + " = " + kind + (TypeCategory != TypeCategories.TypeCategoryNone ? " @" + TypeCategory.ToString().Substring("TypeCategory".Length) : "") +
                      (mFlags != 0 ? " @" + mFlags : ""));
            foreach (PropertyObject child in mChildren)
            {
                string childPath = path == "." ? child.Name : (mIsArray ? path + child.Name : path + "." + child.Name);
                child.AppendLines(childPath, lines);
            }
        }

        /// <summary>Builds an object from a section's lines; "." is the object itself, and each node's parent comes before it.</summary>
        internal static PropertyObject Parse(Engine engine, string name, List<string> lines)
        {
            PropertyObject root = null;
            foreach (string line in lines)
            {
                int equals = line.IndexOf(" = ", StringComparison.Ordinal);
                string path = line.Substring(0, equals);
                List<string> words = SplitWords(line.Substring(equals + 3));
                if (path == ".")
                {
                    root = FromWords(engine, name, words);
                    continue;
                }
                int split = Math.Max(path.LastIndexOf('.'), path.EndsWith("]", StringComparison.Ordinal) ? path.LastIndexOf('[') : -1);
                string parentPath = split <= 0 ? "" : path.Substring(0, split);
                string childName = path.Substring(split < 0 ? 0 : (path[split] == '.' ? split + 1 : split));
                root.Find(parentPath).Add(FromWords(engine, childName, words));
            }
            return root;
        }

        private static PropertyObject FromWords(Engine engine, string name, List<string> words)
        {
            PropertyObject property;
            string typeName = words.Count > 1 && words[1] != "-" ? words[1] : null;
            switch (words[0])
            {
                case ArrayKind:
                    property = NewArray(engine, name, PropertyValueTypes.PropValType_Container, typeName);
                    break;
                case "Container":
                    property = new PropertyObject(engine, name, PropertyValueTypes.PropValType_Container) { mTypeName = typeName };
                    break;
                case StringsKind:
                    property = new PropertyObject(engine, name, PropertyValueTypes.PropValType_String);
                    property.mValue = words.Skip(1).TakeWhile(w => !w.StartsWith("@", StringComparison.Ordinal)).Select(Unquote).ToArray();
                    break;
                default:
                    PropertyValueTypes valueType = (PropertyValueTypes)Enum.Parse(typeof(PropertyValueTypes), "PropValType_" + words[0]);
                    property = new PropertyObject(engine, name, valueType);
                    property.mValue = valueType == PropertyValueTypes.PropValType_Number ? double.Parse(words[1], CultureInfo.InvariantCulture)
                                    : valueType == PropertyValueTypes.PropValType_Boolean ? (object)bool.Parse(words[1]) : Unquote(words[1]);
                    break;
            }
            foreach (string attribute in words.Where(w => w.StartsWith("@", StringComparison.Ordinal)))
            {
                int flags;
                if (int.TryParse(attribute.Substring(1), out flags))
                {
                    property.mFlags = flags;
                }
                else
                {
                    property.TypeCategory = (TypeCategories)Enum.Parse(typeof(TypeCategories), "TypeCategory" + attribute.Substring(1));
                }
            }
            return property;
        }

        /// <summary>Splits on spaces outside double quotes.</summary>
        private static List<string> SplitWords(string text)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == ' ' && !quoted)
                {
                    if (word.Length > 0)
                    {
                        words.Add(word.ToString());
                        word.Clear();
                    }
                    continue;
                }
                if (c == '\\' && quoted && i + 1 < text.Length)
                {
                    word.Append(c);
                    c = text[++i];
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                word.Append(c);
            }
            if (word.Length > 0)
            {
                words.Add(word.ToString());
            }
            return words;
        }

        internal static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }

        internal static string Unquote(string text)
        {
            if (text.Length < 2 || text[0] != '"')
            {
                return text;
            }
            StringBuilder plain = new StringBuilder();
            for (int i = 1; i < text.Length - 1; i++)
            {
                char c = text[i];
                if (c == '\\')
                {
                    c = text[++i];
                    c = c == 'r' ? '\r' : c == 'n' ? '\n' : c;
                }
                plain.Append(c);
            }
            return plain.ToString();
        }

        #endregion
    }
}
