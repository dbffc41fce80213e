// Stand-in for the INIParser plug-in that Files uses for the save file: a real INI file, read and
// written through the ini-parser-netstandard package. A missing file or key gives the default; what
// is written reaches the disk when the parser is closed, merged into the file as it is then, so a
// parser that only read writes nothing and parsers opened inside one another keep each other's writes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IniParser;
using IniParser.Model;

public class INIParser
{
    string path;
    IniData data = new IniData();
    readonly List<(string section, string key, string value)> written = new List<(string, string, string)>();

    static IniData Load(string path) => File.Exists(path) ? new FileIniDataParser().ReadFile(path) : new IniData();

    public void Open(string path)
    {
        this.path = path;
        data = Load(path);
        written.Clear();
    }

    public void Close()
    {
        if (written.Count == 0) return;
        IniData current = Load(path);
        foreach (var entry in written) Put(current, entry.section, entry.key, entry.value);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        new FileIniDataParser().WriteFile(path, current);
        written.Clear();
    }

    static void Put(IniData target, string section, string key, string value)
    {
        target.Sections.AddSection(section);
        target[section][key] = value ?? string.Empty;
    }

    string Read(string section, string key) => data.Sections.ContainsSection(section) ? data[section][key] : null;

    public string ReadValue(string section, string key, string defaultValue) => Read(section, key) ?? defaultValue;

    public int ReadValue(string section, string key, int defaultValue) =>
        int.TryParse(Read(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;

    public bool ReadValue(string section, string key, bool defaultValue) => bool.TryParse(Read(section, key), out bool value) ? value : defaultValue;

    public void WriteValue(string section, string key, string value)
    {
        written.Add((section, key, value));
        Put(data, section, key, value);
    }

    public void WriteValue(string section, string key, int value) => WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));

    public void WriteValue(string section, string key, bool value) => WriteValue(section, key, value.ToString());

    public void WriteValue(string section, string key, float value) => WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));
}
