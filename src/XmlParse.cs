/*
 * Reads an object of a given type from the TextAsset at a Resources path with XmlSerializer, and
 * writes an object back as XML to that path plus ".xml" inside Application.dataPath/Resources.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads an XML resource and writes it back under Application.dataPath/Resources.
/// </summary>
public class XmlParse
{
    string path;

    public XmlParse(string path)
    {
        this.path = path;
    }

    public T Load<T>()
    {
        // Resources paths leave out the extension that Save appends.
        TextAsset asset = Resources.Load<TextAsset>(path);
        using (var reader = new StringReader(asset.text))
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
    }

    public void Save(object obj)
    {
        using (var writer = new StreamWriter(Path.Combine(Application.dataPath, "Resources", path + ".xml")))
            new XmlSerializer(obj.GetType()).Serialize(writer, obj);
    }
}
