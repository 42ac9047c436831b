// Stand-in for the host engine's API (engine, sequence context, enums): the host program that loads
// this library is not rebuilt. Only the members src/ calls; paths point into stubs/install/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace NationalInstruments.TestStand.Interop.API
{
    public enum PropertyValueTypes { PropValType_Number, PropValType_String, PropValType_Boolean, PropValType_Container }
    public enum TypeConflictHandlerTypes { ConflictHandler_Error }
    public enum TypeCategories { TypeCategoryNone, TypeCategoryStep, TypeCategoryCustom, TypeCategoryNonStep }
    public enum TSError { TS_Err_NoError = 0, TS_Err_UnknownVariableOrProperty = -17500, TS_Err_ExpressionSyntax = -17501 }

    public enum TestStandPaths
    {
        TestStandPath_TestStand, TestStandPath_Bin, TestStandPath_ConfigDir, TestStandPath_SequenceFilesDir, TestStandPath_ComponentsDir,
        TestStandPaths_CommonComponentsDir
    }

    /// <summary>Named in a using alias of src/ValidateSchema.cs; nothing calls it.</summary>
    public class Parameter { }

    public interface IEngine
    {
        string GetResourceString(string section, string key, object defaultString, out object found);
    }

    public class StationOptions
    {
        public bool ShowHiddenProperties { get; set; }
    }

    public class SequenceContext
    {
        private readonly PropertyObject mContext;

        internal SequenceContext(PropertyObject context)
        {
            mContext = context;
        }

        public PropertyObject AsPropertyObject()
        {
            return mContext;
        }
    }

    public partial class Engine : IEngine
    {
        private readonly Dictionary<string, Dictionary<string, string>> mStrings = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, PropertyObject> mTypes = new Dictionary<string, PropertyObject>(StringComparer.OrdinalIgnoreCase);
        private int mModalSessions;

        /// <summary>The install folder: stubs/install beside the stand-in assembly, or the given one.</summary>
        public string InstallDirectory { get; private set; }

        public StationOptions StationOptions { get; } = new StationOptions();

        public bool Is64Bit { get { return Environment.Is64BitProcess; } }

        public Engine(string installDirectory = null)
        {
            InstallDirectory = installDirectory ?? Path.Combine(Path.GetDirectoryName(typeof(Engine).Assembly.Location), "install");
            LoadStrings(Path.Combine(InstallDirectory, "Strings.ini"));
            MirrorIconsUnderWindowsNames();
            foreach (KeyValuePair<string, List<string>> section in PropertyObject.ReadSections(Path.Combine(InstallDirectory, "DatabaseOptionsType.ini")))
            {
                PropertyObject type = PropertyObject.Parse(this, section.Key, section.Value);
                mTypes[section.Key] = type;
            }
        }

        /// <summary>
        /// Image.FromFile takes a Windows relative path such as Icons\Error.ico literally on Unix, so each
        /// icon of the install folder gets a copy under that name.
        /// </summary>
        private void MirrorIconsUnderWindowsNames()
        {
            string components = GetTestStandPath(TestStandPaths.TestStandPath_ComponentsDir);
            foreach (string icon in Directory.GetFiles(components, "*.ico", SearchOption.AllDirectories))
            {
                string windowsName = Path.Combine(components, icon.Substring(components.Length + 1).Replace(Path.DirectorySeparatorChar, '\\'));
                if (windowsName != icon && !File.Exists(windowsName))
                {
                    File.Copy(icon, windowsName);
                }
            }
        }

        private void LoadStrings(string path)
        {
            Dictionary<string, string> section = null;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.StartsWith("[", StringComparison.Ordinal))
                {
                    string name = line.Trim('[', ']', ' ');
                    if (!mStrings.TryGetValue(name, out section))
                    {
                        mStrings[name] = section = new Dictionary<string, string>();
                    }
                }
                else if (section != null && line.Contains("="))
                {
                    int equals = line.IndexOf('=');
                    section[line.Substring(0, equals).Trim()] = PropertyObject.Unquote(line.Substring(equals + 1).Trim());
                }
            }
        }

        /// <summary>The text of the key in the section; the default when it is missing (the key when no default is given).</summary>
        public string GetResourceString(string section, string key, object defaultString, out object found)
        {
            Dictionary<string, string> strings;
            string text;
            if (key != null && mStrings.TryGetValue(section, out strings) && strings.TryGetValue(key, out text))
            {
                found = true;
                return text;
            }
            found = false;
            return defaultString as string ?? key;
        }

        /// <summary>
        /// The options argument is ignored here, while the real engine applies its flags when it
        /// creates the object.
        /// </summary>
        public PropertyObject NewPropertyObject(PropertyValueTypes valueType, bool asArray, string typeName, int options)
        {
            if (asArray)
            {
                return PropertyObject.NewArray(this, "", valueType, typeName);
            }
            return string.IsNullOrEmpty(typeName) ? new PropertyObject(this, "", valueType) : NewInstance(typeName, "");
        }

        internal PropertyObject NewInstance(string typeName, string name)
        {
            PropertyObject type;
            if (!mTypes.TryGetValue(typeName, out type))
            {
                throw new COMException("Unknown type '" + typeName + "'.", (int)TSError.TS_Err_UnknownVariableOrProperty);
            }
            return type.Clone(name, 0);
        }

        public string[] GetTypeNames()
        {
            return mTypes.Keys.ToArray();
        }

        /// <summary>
        /// This returns a fresh copy named after the type instead of the engine's single stored
        /// definition, so edits to it change nothing else, unlike the real definition object.
        /// </summary>
        public PropertyObject GetTypeDefinition(string typeName)
        {
            return NewInstance(typeName, typeName);
        }

        /// <summary>An edit context whose Logging container holds the result properties of the "Logging" type.</summary>
        public SequenceContext NewEditContext(object sequenceFile, object sequence, out object reserved)
        {
            // The sequence file and sequence are ignored and the context holds only the Logging
            // container, whereas the real engine builds the context from the given file and
            // sequence.
            reserved = null;
            PropertyObject context = new PropertyObject(this, "", PropertyValueTypes.PropValType_Container);
            context.Add(NewInstance("Logging", "Logging"));
            return new SequenceContext(context);
        }

        /// <summary>
        /// This only counts sessions and always reports the user interface as previously enabled,
        /// while the real engine also disables its user interfaces while the dialog is open.
        /// </summary>
        public int NotifyStartOfModalDialogEx(SequenceContext context, out bool prevEnabledForUI)
        {
            prevEnabledForUI = true;
            return ++mModalSessions;
        }

        public void NotifyEndOfModalDialog(int modalSession)
        {
            if (modalSession != mModalSessions)
            {
                throw new InvalidOperationException("Modal session " + modalSession + " ended out of order.");
            }
            mModalSessions--;
        }

        public string GetTestStandPath(TestStandPaths path)
        {
            switch (path)
            {
                case TestStandPaths.TestStandPath_Bin:
                    return Path.GetDirectoryName(typeof(Engine).Assembly.Location);
                case TestStandPaths.TestStandPath_SequenceFilesDir:
                    return Path.Combine(InstallDirectory, "Examples");
                case TestStandPaths.TestStandPath_ComponentsDir:
                case TestStandPaths.TestStandPaths_CommonComponentsDir:
                    return Path.Combine(InstallDirectory, "Components");
                default:
                    return InstallDirectory;
            }
        }
    }
}
