using System.Xml;

namespace Jaldevo.App.Updater
{
    /// <summary>
    /// Reads attributes of the build-info nodes.
    /// </summary>
    public static class XmlNodeExtensions
    {
        public static string GetAttributeValue(this XmlNode node, string name) => node.Attributes?[name]?.Value;

        public static uint? GetUInt32AttributeValue(this XmlNode node, string name)
        {
            return uint.TryParse(node.GetAttributeValue(name), out var value) ? value : (uint?)null;
        }
    }
}
